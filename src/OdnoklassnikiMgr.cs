using System;
using Odnoklassniki;
using UnityEngine;

/// <summary>
/// Signs the player in with Odnoklassniki; the game's server knows the player by the
/// Odnoklassniki user id.
/// </summary>
public class OdnoklassnikiMgr : Singleton<OdnoklassnikiMgr>
{
    public bool IsLoggedIn
    {
        get { return OK.IsLoggedIn; }
    }

    public string UserId
    {
        get { return OK.UserId; }
    }

    /// <summary>
    /// Answers onResult(isLoggedIn, isInternetActive) once the sign-in is done; with no
    /// connection it answers at once.
    /// </summary>
    public void Login(string requester, Action<bool, bool> onResult)
    {
        Debug.Log("OdnoklassnikiMgr.Login requester=" + requester);
        if (!Service.Inet())
        {
            onResult(false, false);
            return;
        }
        OK.Auth((bool success) =>
        {
            onResult(success, Service.Inet());
        });
    }
}
