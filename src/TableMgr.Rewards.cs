using System.Collections.Generic;

public partial class TableMgr
{
    public static void AddPlayerSoftCount(SoftType soft, int count)
    {
        PlayerSoftData data = instance.playersoftarr.Find(el => el.soft == soft);
        if (data == null)
        {
            data = new PlayerSoftData { soft = soft };
            instance.playersoftarr.Add(data);
        }
        data.count += count;
    }

    public static void AddPlayerAmuletCount(AmuletType amulet, int count)
    {
        PlayerAmuletData data = instance.amuletarr.Find(el => el.amulet == amulet);
        if (data == null)
        {
            data = new PlayerAmuletData { amulet = amulet };
            instance.amuletarr.Add(data);
        }
        data.count += count;
    }

    /// <summary>
    /// Grants the day's reward and moves the calendar on to the next day, back to the first after
    /// the last.
    /// </summary>
    public static void AddDailyBonusReward(DailyBonusInfo info)
    {
        AddReward(info);
        int days = instance.dailybonusarr.FindAll(el => el.day > 0).Count;
        instance.player.dailybonusday = (instance.player.dailybonusday + 1) % days;
        SaveData();
    }

    /// <summary>
    /// Grants the currencies, amulets and bonuses of a reward.
    /// </summary>
    static void AddReward(DailyBonusInfo info)
    {
        instance.player.money += info.rewardhard;
        AddPlayerSoftCount(SoftType.soft1, info.rewardsoft1);
        AddPlayerSoftCount(SoftType.soft2, info.rewardsoft2);
        foreach (RewardAmulet amulet in info.GetRewardAmulet())
        {
            AddPlayerAmuletCount(amulet.amulet, amulet.count);
        }
        foreach (RewardBonus bonus in info.GetRewardBonus())
        {
            AddPlayerBonusCount(bonus.bonus, bonus.count, true);
        }
    }

    /// <summary>
    /// The reward of that step of the win-streak ladder, or null when there is no such step.
    /// </summary>
    public static RewardPlayer GetWinStreakReward(int number)
    {
        WinStreakInfo info = instance.winstreakarr.Find(el => el.number == number);
        return info == null ? null : new RewardPlayer { type = info.reward, count = info.count };
    }

    public static bool IsWinStreakGotRewardExists(int number)
    {
        return instance.winstreakgotrewardarr.Exists(el => el.number == number);
    }

    public static RewardPlayer GetWinStreakGotReward(int number)
    {
        return instance.winstreakgotrewardarr.Find(el => el.number == number).reward;
    }

    /// <summary>
    /// The moves the current streak adds to the next level.
    /// </summary>
    public static int GetWinStreakAddMoveCount()
    {
        WinStreakInfo info = instance.winstreakarr.Find(el => el.number == instance.player.winstreakcount);
        return info == null ? 0 : info.moves;
    }
}
