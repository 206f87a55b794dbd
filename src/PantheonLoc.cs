using UnityEngine;

/// <summary>
/// The pantheon location: shows the pantheon's decoration.
/// </summary>
public class PantheonLoc : BaseObject
{
    void Start()
    {
        WindowsMgr.CreateLocationGO("PantheonDecore", transform);
    }

    /// <summary>
    /// Sets the game's clock by the server's (TableMgr keeps it).
    /// </summary>
    public void GetTimeFromServer()
    {
        TableMgr.LoadTimeFromServer();
    }
}
