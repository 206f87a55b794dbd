/// <summary>
/// Loads what the game starts with: the tables, then the saved player, or a new one on a first
/// start.
/// </summary>
public static class LoadMgr
{
    public static void Init()
    {
        Service.Init();
        TableMgr.LoadInfoData();
        if (!TableMgr.LoadPlayerFromFile())
        {
            TableMgr.InitDefaultPlayer();
        }
    }
}
