[System.Serializable]
public class WinStreakGotReward
{
}
