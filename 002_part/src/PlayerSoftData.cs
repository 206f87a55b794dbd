[System.Serializable]
public class PlayerSoftData
{
}
