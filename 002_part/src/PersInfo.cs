[System.Serializable]
public class PersInfo
{
    public int id;
    public PersType pers;
}
