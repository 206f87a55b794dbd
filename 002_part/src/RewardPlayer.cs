[System.Serializable]
public class RewardPlayer
{
    public int count;
}
