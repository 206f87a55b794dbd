using System;
using System.IO;
using UnityEngine;

public partial class TableMgr
{
    void Awake()
    {
        Application.logMessageReceived += OnLogMessage;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= OnLogMessage;
    }

    /// <summary>
    /// Keeps what the game logs, for the developer panels' console.
    /// </summary>
    void OnLogMessage(string condition, string stackTrace, LogType type)
    {
        if (loglist != null)
        {
            loglist.Add(new LogInfo { condition = condition });
        }
    }

    /// <summary>
    /// The player's record of the event, made when the player has none.
    /// </summary>
    public static ActiveEventData GetActiveEvent(int id)
    {
        ActiveEventData data = instance.activeeventarr.Find(el => el.id == id);
        if (data == null)
        {
            data = new ActiveEventData { id = id };
            instance.activeeventarr.Add(data);
        }
        return data;
    }

    /// <summary>
    /// Makes the special offer the current sale.
    /// </summary>
    public static void CheatOpenSO(SpecialOfferInfo so)
    {
        if (so != null)
        {
            instance.cursaleinfo.Clear();
            instance.cursaleinfo.Add(new SaleQueue { pack = so.pack });
        }
    }

    /// <summary>
    /// Every booster becomes available, with none in stock when the player had none.
    /// </summary>
    public static void CheatUnlockAllBuster()
    {
        foreach (PlayerBonus bonus in Enum.GetValues(typeof(PlayerBonus)))
        {
            if (bonus != PlayerBonus.none)
            {
                AddPlayerBonusCount(bonus, 0, false);
            }
        }
    }

    /// <summary>
    /// Brings every pers the player does not have.
    /// </summary>
    public static void AddCheatPersCard()
    {
        foreach (PersInfo info in instance.persarr)
        {
            if (!IsPersEnabled(info.pers))
            {
                AddPersCard(info.pers, 1);
            }
        }
    }

    /// <summary>
    /// Deletes the saves on this device and starts again with a new player, owning nothing.
    /// </summary>
    public static void WipeLocalData()
    {
        if (Service.IsWebApp)
        {
            PlayerPrefs.SetString(instance.dataprefsname, string.Empty);
            PlayerPrefs.Save();
        }
        else
        {
            foreach (string file in new[] { instance.datafilename, instance.datafilenamebak, instance.datafilenamebakonstart })
            {
                File.Delete(Path.Combine(instance.pathConfig, file));
            }
        }
        instance.ApplySave(JsonUtility.ToJson(new SaveInfo { player = new PlayerData() }));
        InitDefaultPlayer();
    }

    public static bool IsActivePlayerPantheon(BuildType build)
    {
        return instance.playerpantheonarr.Exists(el => el.type == build);
    }

    public static void AddPlayerPantheonBuild(BuildType build)
    {
        instance.playerpantheonarr.Add(new PlayerPantheonInfo { type = build });
    }
}
