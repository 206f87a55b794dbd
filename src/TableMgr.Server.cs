using System;
using System.Collections;
using Plugins.NativePlugin;
using UnityEngine;
using UnityEngine.Networking;

public partial class TableMgr
{
    /// <summary>
    /// The server's answer: its time, and for "load" the player's save as JSON ("" for none).
    /// </summary>
    [Serializable]
    private class ServerAnswer
    {
        public int time;
        public string data;
    }

    /// <summary>
    /// Asks the game's server for the signed-in player's progress. Progress there that has gone
    /// further than the local one replaces it (datafromserver); otherwise the local one stays
    /// (localdata). With no connection, no answer or nobody signed in: noserverconnect.
    /// </summary>
    public static void LoadDataFromServer(MBCallback<ServerResult> callback)
    {
        WWWForm form = GetPlayerForm();
        if (form == null || !Service.Inet())
        {
            callback.Call(ServerResult.noserverconnect);
            return;
        }
        instance.StartCoroutine(instance.RequestServer("load", form, (ServerAnswer answer) =>
        {
            if (answer == null)
            {
                callback.Call(ServerResult.noserverconnect);
                return;
            }
            instance.serversynctime = answer.time;
            SaveInfo save = null;
            try
            {
                save = string.IsNullOrEmpty(answer.data) ? null : JsonUtility.FromJson<SaveInfo>(answer.data);
            }
            catch (ArgumentException ex)
            {
                Debug.LogError("========>can't read server player =>error: " + ex.Message);
            }
            if (save != null && save.player != null && GetLastLevel(save.levelarr) > GetLastLevel() && instance.ApplySave(answer.data))
            {
                Debug.Log("player loaded from server");
                SaveData();
                callback.Call(ServerResult.datafromserver);
            }
            else
            {
                callback.Call(ServerResult.localdata);
            }
        }));
    }

    /// <summary>
    /// Takes the server's time as the game's clock.
    /// </summary>
    public static void LoadTimeFromServer()
    {
        instance.StartCoroutine(instance.RequestServer("time", new WWWForm(), (ServerAnswer answer) =>
        {
            if (answer != null)
            {
                instance.serversynctime = answer.time;
                Debug.Log("server time [" + answer.time + "]");
            }
        }));
    }

    /// <summary>
    /// Gives the server the signed-in player's save (JSON), for the player's other devices to
    /// load. Nothing is sent with no connection or nobody signed in.
    /// </summary>
    static void SendDataToServer(string playerjson)
    {
        WWWForm form = GetPlayerForm();
        if (form != null && Service.Inet())
        {
            form.AddField("data", playerjson);
            instance.StartCoroutine(instance.RequestServer("save", form, (ServerAnswer answer) =>
            {
                Debug.Log("player sent to server [" + (answer != null) + "]");
            }));
        }
    }

    /// <summary>
    /// Makes the server forget the signed-in player's progress.
    /// </summary>
    public static void WipeServerData()
    {
        WWWForm form = GetPlayerForm();
        if (form != null)
        {
            instance.StartCoroutine(instance.RequestServer("wipe", form, (ServerAnswer answer) =>
            {
                Debug.Log("server data wiped [" + (answer != null) + "]");
            }));
        }
    }

    public static void ReloadLocation(bool showchangescreen = false)
    {
        Main.ReloadGameLocation(showchangescreen);
    }

    /// <summary>
    /// The network the player is signed in with and the player's id there; null when none.
    /// </summary>
    static WWWForm GetPlayerForm()
    {
        SocialPlatform platform = SocialPlatform.none;
        string userid = null;
        if (Singleton<FacebookMgr>.Instance.IsLoggedIn)
        {
            platform = SocialPlatform.FB;
            userid = Singleton<FacebookMgr>.Instance.UserId;
        }
        else if (Singleton<VkontakteMgr>.Instance.IsLoggedIn)
        {
            platform = SocialPlatform.VK;
            userid = Singleton<VkontakteMgr>.Instance.UserId;
        }
        else if (Singleton<OdnoklassnikiMgr>.Instance.IsLoggedIn)
        {
            platform = SocialPlatform.OK;
            userid = Singleton<OdnoklassnikiMgr>.Instance.UserId;
        }
        if (string.IsNullOrEmpty(userid))
        {
            return null;
        }
        WWWForm form = new WWWForm();
        form.AddField("platform", platform.ToString());
        form.AddField("userid", userid);
        return form;
    }

    /// <summary>
    /// Posts the form to the server's method; onAnswer gets null when there is no answer.
    /// </summary>
    IEnumerator RequestServer(string method, WWWForm form, Action<ServerAnswer> onAnswer)
    {
        UnityWebRequest request = UnityWebRequest.Post(NativePluginSettings.BaseUrl + "/" + method, form);
        yield return request.Send();
        ServerAnswer answer = null;
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError("========>server [" + request.url + "] =>error: " + request.error);
        }
        else
        {
            try
            {
                answer = JsonUtility.FromJson<ServerAnswer>(request.downloadHandler.text);
            }
            catch (ArgumentException ex)
            {
                Debug.LogError("========>server [" + request.url + "] =>error: " + ex.Message);
            }
        }
        onAnswer(answer);
    }
}
