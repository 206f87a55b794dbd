/// <summary>
/// Shows the pers the player has just got.
/// </summary>
public class PersNew : BaseWindow
{
    public PersType pers;

    protected override void Init()
    {
        bodytr.Find("Avatar").GetComponent<AvatarPers>().SetPers(TableMgr.instance.persarr.Find(el => el.pers == pers));
    }
}
