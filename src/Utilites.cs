using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Utilites
{
    /// <summary>
    /// The folder of the save files.
    /// </summary>
    public static string GetPathConfig()
    {
        return Path.Combine(Application.persistentDataPath, "Players");
    }

    /// <summary>
    /// Sets the scroll view's wrap content up with poolItems items for dataCount entries and
    /// starts it at the first one; onInit gets each item with the real index it shows.
    /// </summary>
    public static void InitWrapContent(UIScrollView sv, int poolItems, int dataCount, UIWrapContent.OnInitializeItem onInit, UIWidget.Pivot pivot, bool vertical = true, bool cullContent = true, bool resetPosition = true)
    {
        UIWrapContent wrap = sv.transform.Find("Grid").GetComponent<UIWrapContent>();
        Transform grid = wrap.transform;
        while (grid.childCount < poolItems)
        {
            Transform item = UnityEngine.Object.Instantiate(grid.GetChild(0).gameObject, grid).transform;
            item.name = "Item" + grid.childCount;
        }
        sv.movement = vertical ? UIScrollView.Movement.Vertical : UIScrollView.Movement.Horizontal;
        wrap.cullContent = cullContent;
        // Equal ends would mean no limit. The indices never pass 0 on the start's side (above 0
        // in a vertical list, below it in a horizontal one), so that end is set a step out and a
        // single entry is a limit too.
        wrap.minIndex = vertical ? 1 - dataCount : -1;
        wrap.maxIndex = vertical ? 1 : dataCount - 1;
        wrap.onInitializeItem = onInit;
        if (resetPosition)
        {
            sv.ResetPosition();
        }
        wrap.SortBasedOnScrollMovement();
    }

    public static void InitWrapContent(UIScrollView sv, int poolItems, IList data, UIWrapContent.OnInitializeItem onInit, UIWidget.Pivot pivot, bool vertical = true, bool cullContent = true, bool resetPosition = true)
    {
        InitWrapContent(sv, poolItems, data.Count, onInit, pivot, vertical, cullContent, resetPosition);
    }

    /// <summary>
    /// Seconds since 1970 in UTC.
    /// </summary>
    public static int ToUnix(DateTime time)
    {
        return (int)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    public static string GetBonusDesc(PlayerBonus bonus)
    {
        return Localization.Get("bonus_" + bonus + "_des");
    }

    public static string GetQuestionPath()
    {
        return "Textures/question";
    }

    public static string GetMoneyPath()
    {
        return "Textures/hard";
    }

    public static string GetSoftPath(SoftType soft)
    {
        return "Textures/" + soft;
    }

    public static string GetAmuletPath(AmuletType amulet)
    {
        return "Textures/Amulets/" + amulet;
    }

    public static string GetBonusPath(PlayerBonus bonus)
    {
        return "Textures/Bonus/" + bonus;
    }

    public static string GetPers128Path(PersType pers)
    {
        return "Textures/Pers128/" + pers;
    }

    public static string GetPersDesc(PersType pers)
    {
        return Localization.Get("pers_" + pers + "_des");
    }

    public static string GetPantheonBuildPath(BuildType build)
    {
        return "Textures/Pantheon/" + build;
    }

    public static string GetPantheonBuildDesc(BuildType build)
    {
        return Localization.Get(build + "_des");
    }

    /// <summary>
    /// The amulets of a reward written as "name:count;name:count".
    /// </summary>
    public static List<RewardAmulet> GetRewardAmulet(string rewards)
    {
        return ParseRewards<AmuletType, RewardAmulet>(rewards, (amulet, count) => new RewardAmulet { amulet = amulet, count = count });
    }

    public static List<RewardBonus> GetRewardBonus(string rewards)
    {
        return ParseRewards<PlayerBonus, RewardBonus>(rewards, (bonus, count) => new RewardBonus { bonus = bonus, count = count });
    }

    static List<TReward> ParseRewards<TType, TReward>(string rewards, Func<TType, int, TReward> make)
    {
        List<TReward> list = new List<TReward>();
        if (!string.IsNullOrEmpty(rewards))
        {
            foreach (string reward in rewards.Split(';'))
            {
                string[] parts = reward.Split(':');
                list.Add(make((TType)Enum.Parse(typeof(TType), parts[0]), int.Parse(parts[1])));
            }
        }
        return list;
    }
}
