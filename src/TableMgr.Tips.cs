using UnityEngine;

public partial class TableMgr
{
    /// <summary>
    /// Reports a step of the first cutscene to the analytics, once a session.
    /// </summary>
    public static void SendDTDTips(int step)
    {
        if (!instance.disdtdtipsarr.Contains(step))
        {
            instance.disdtdtipsarr.Add(step);
            Debug.Log("SendDTDTips: " + step);
        }
    }
}
