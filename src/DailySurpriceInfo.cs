/// <summary>
/// A chest's contents: the rewards of a daily bonus, and maybe a pers card.
/// </summary>
[System.Serializable]
public class DailySurpriceInfo : DailyBonusInfo
{
    public PersType pers;
}
