[System.Serializable]
public class ContentInfo
{
}
