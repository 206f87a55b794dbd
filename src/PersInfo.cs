[System.Serializable]
public class PersInfo
{
    public int id;
    public PersType pers;

    public string Get128Path()
    {
        return Utilites.GetPers128Path(pers);
    }

    /// <summary>
    /// The picture of the pers's face with that look.
    /// </summary>
    public string GetMimicPath(MimicType mimic)
    {
        return "Textures/Mimic/" + pers + "/" + mimic;
    }
}
