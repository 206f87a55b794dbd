[System.Serializable]
public class AmuletInfo
{
    public AmuletType type;
    public int view;
    public string descr;
    public int count;
}
