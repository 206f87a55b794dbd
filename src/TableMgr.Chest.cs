using UnityEngine;

public partial class TableMgr
{
    /// <summary>
    /// What the free chest holds: the rows of Tables/LevelLoseInfo in turn, by the player's open
    /// count.
    /// </summary>
    public static DailySurpriceInfo GetGotcha1Info()
    {
        return instance.levellosesurpricearr[instance.player.countopengotcha1 % instance.levellosesurpricearr.Count];
    }

    /// <summary>
    /// Grants the free chest and starts its cooldown; after the last row the count starts again in
    /// a new cycle.
    /// </summary>
    public static void AddGotcha1(DailySurpriceInfo info)
    {
        AddReward(info);
        if (info.pers != PersType.none)
        {
            AddPersCard(info.pers, 1);
        }
        instance.player.countopengotcha1++;
        if (instance.player.countopengotcha1 >= instance.levellosesurpricearr.Count)
        {
            instance.player.countopengotcha1 = 0;
            instance.player.cycleopengotcha1++;
        }
        instance.player.timeopengotcha1 = Utilites.ToUnix(System.DateTime.Now);
    }

    /// <summary>
    /// What the premium chest holds: a row with a pers card, at random.
    /// </summary>
    public static DailySurpriceInfo GetGotcha2Info()
    {
        var rows = instance.levellosesurpricearr.FindAll(el => el.pers != PersType.none);
        return rows[Random.Range(0, rows.Count)];
    }

    /// <summary>
    /// Grants the premium chest; the pers's record when it held a pers card, else null.
    /// </summary>
    public static PlayerPersData AddGotcha2(DailySurpriceInfo info)
    {
        AddReward(info);
        if (info.pers == PersType.none)
        {
            return null;
        }
        AddPersCard(info.pers, 1);
        return GetPersData(info.pers);
    }

    /// <summary>
    /// The free chest's cooldown in seconds.
    /// </summary>
    public static int GetOpenSurpriceTimePeriod()
    {
        return GetConst("opensurpricetime");
    }

    /// <summary>
    /// The player's record of the pers; one with no cards when the player does not have it.
    /// </summary>
    public static PlayerPersData GetPersData(PersType pers)
    {
        return instance.playerpersarr.Find(el => el.pers == pers) ?? new PlayerPersData { pers = pers };
    }

    public static bool IsPersEnabled(PersType pers)
    {
        return instance.playerpersarr.Exists(el => el.pers == pers);
    }
}
