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
}
