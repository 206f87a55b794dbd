using System;
using Plugins.NativePlugin;
using UnityEngine;

/// <summary>
/// Signs the player in with VK through the native plugin: the plugin starts the VK SDK, and
/// without a session asks the player to authorise the game. The game's server knows the player
/// by the VK user id.
/// </summary>
public class VkontakteMgr : Singleton<VkontakteMgr>
{
    private Action<bool, bool> loginHandler;

    public bool IsLoggedIn
    {
        get { return UnityBridge.IsLoggedInVk(); }
    }

    public string UserId
    {
        get { return IsLoggedIn ? JsonUtility.FromJson<NativePlugin.AccessToken>(UnityBridge.GetAccessTokenVk()).user_id : null; }
    }

    /// <summary>
    /// Answers onResult(isLoggedIn, isInternetActive) when the plugin reports the session or a
    /// refused authorisation; with no connection it answers at once.
    /// </summary>
    public void Login(string requester, Action<bool, bool> onResult)
    {
        Debug.Log("VkontakteMgr.Login requester=" + requester);
        if (!Service.Inet())
        {
            onResult(false, false);
            return;
        }
        loginHandler = onResult;
        UnityBridge.onVkInitialized += OnVkInitialized;
        UnityBridge.onVkAuthorizeFailed += OnVkAuthorizeFailed;
        UnityBridge.InitVk(NativePluginSettings.VkId, NativePluginSettings.VkScope);
    }

    void OnVkInitialized(string result)
    {
        UnityBridge.onVkInitialized -= OnVkInitialized;
        if (UnityBridge.IsLoggedInVk())
        {
            LoginDone(true);
        }
        else
        {
            UnityBridge.AuthorizeVk();
        }
    }

    void OnVkAuthorizeFailed()
    {
        Debug.Log("VkontakteMgr: authorisation refused");
        LoginDone(false);
    }

    void LoginDone(bool isLoggedIn)
    {
        UnityBridge.onVkInitialized -= OnVkInitialized;
        UnityBridge.onVkAuthorizeFailed -= OnVkAuthorizeFailed;
        Action<bool, bool> handler = loginHandler;
        loginHandler = null;
        if (handler != null)
        {
            handler(isLoggedIn, Service.Inet());
        }
    }
}
