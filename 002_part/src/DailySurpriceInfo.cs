[System.Serializable]
public class DailySurpriceInfo
{
    public PersType pers;
    public int rewardhard;
    public int rewardsoft1;
    public int rewardsoft2;
    public string rewardamulet;
    public string rewardbonus;
}
