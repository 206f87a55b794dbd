/*
 * Clears the stored lost-purchase token, if one is present, when the window initialises.
 */
using UnityEngine;

public class LostTransaction : BaseWindow
{
	
    protected override void Init()
    {
        UILabel coinlb = bodytr.FindChild("LabelCoins").GetComponent<UILabel>();
        if (!string.IsNullOrEmpty(TableMgr.instance.lostPurchase.token))
        {
            TableMgr.instance.lostPurchase.token = string.Empty;
        }
    }

}
