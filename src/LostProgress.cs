/*
 * Shows players from a shared purchaser list in rows of three inside a wrapping scroll view; Init
 * takes and empties the list, and the wrap callback fills each row.
 */
using System.Collections.Generic;
using UnityEngine;

public class LostProgress : BaseWindow
{
    List<RewardPlayer> purchaserlist;
    int listcount;

    protected override void Init()
    {
        // Copying before Clear keeps this window's entries while emptying the shared list, so they
        // are not shown again elsewhere.
        purchaserlist = new List<RewardPlayer>(TableMgr.instance.purchaserlist);
        TableMgr.instance.purchaserlist.Clear();
        // Rows of three, rounded up: 7 entries give ceil(2.33) = 3 rows.
        listcount = Mathf.CeilToInt(purchaserlist.Count / 3f);
        Debug.Log("====>purchaserlist=" + purchaserlist.Count + " listcount=" + listcount);
        if (listcount > 0)
        {
            InitWrap();
        }
    }

    private void InitWrap()
    {
        bodytr.FindChild ("Avatar/Label").GetComponent<UILabel>().text = string.Format(Localization.Get("store_lostprogress"), TableMgr.GetLastLevel());
        var scrollview = bodytr.FindChild("Scroll View").GetComponent<UIScrollView>();
        Utilites.InitWrapContent(scrollview, 5, listcount, OnInitializeAchivItem, UIWidget.Pivot.Top);

    }

    private void OnInitializeAchivItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Wrap indices are folded into 0..listcount-1: realIndex 4 with 3 rows shows row 1.
        int index = Mathf.Abs(realIndex) % listcount;
        if (index < 0)
            return;

        Transform tr = go.transform;
        Transform avatr;
        int j = 0;
        // With 7 entries, row 2 covers i = 6, 7, 8, so only its first slot stays visible.
        for (int i = index * 3; i < index * 3 + 3; i++)
        {
            avatr = tr.GetChild(j);
            if (i < purchaserlist.Count)
            {
                NGUITools.SetActive(avatr.gameObject, true);
                int count = purchaserlist[i].count;
                avatr.FindChild("Texture").GetComponent<LoadTextureFromSA>().SetPath(purchaserlist[i].GetSAPath());
                UILabel coinlb = avatr.FindChild("LabelCoins").GetComponent<UILabel>();
                // A single purchase leaves the amount label blank.
                if (count > 1)
                {
                    coinlb.text = string.Format("{0}", count);
                }
                else
                {
                    coinlb.text = string.Empty;
                }
            }
            else
            {
                NGUITools.SetActive(avatr.gameObject, false);
            }
            j++;
        }
    }


}
