[System.Serializable]
public class WinStreakInfo
{
    public int number;
}
