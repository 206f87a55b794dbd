using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Signs the player in with Facebook; the game's server knows the player by the Facebook user id.
/// </summary>
public class FacebookMgr : Singleton<FacebookMgr>
{
    public bool IsLoggedIn
    {
        get { return FB.IsLoggedIn; }
    }

    public string UserId
    {
        get { return FB.IsLoggedIn ? AccessToken.CurrentAccessToken.UserId : null; }
    }

    /// <summary>
    /// Answers onResult(isLoggedIn, isInternetActive) once the login dialog is done; with no
    /// connection it answers at once.
    /// </summary>
    public void Login(string requester, Action<bool, bool> onResult)
    {
        Debug.Log("FacebookMgr.Login requester=" + requester);
        if (!Service.Inet())
        {
            onResult(false, false);
            return;
        }
        FB.LogInWithReadPermissions(new List<string> { "public_profile" }, (LoginResult result) =>
        {
            if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
            {
                Debug.Log("FacebookMgr.Login failed: cancelled=" + result.Cancelled + " error=" + result.Error);
            }
            onResult(FB.IsLoggedIn, Service.Inet());
        });
    }
}
