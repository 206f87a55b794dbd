/*
 * Shows win-streak rewards in a horizontally wrapped scroll list and marks entries below, at and
 * above the player's current streak. Init reads the streak count and the table entries with a
 * positive number. It fills the list through OnInitializeItem as the wrap callback and scrolls
 * toward the current entry. It also shows the extra-move bonus state and attaches drag handlers
 * after a delay. The OK button runs PlayNext, which schedules the next game on WindowsMgr and
 * closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WinStreak : BaseWindow
{
    UIScrollView scroll;
    UIWrapContent grid;
    UILabel labelDesc;

    List<WinStreakInfo> wlist;

    int wnum;
    string winlabelstr;

    Color actcolortop;
    Color actcolorbottom;

    protected override void Init()
    {
        // Parsed once here so every OnInitializeItem call reuses the highlight colours of the
        // current entry.
        actcolortop = NGUIText.ParseColor("57C600FF");
        actcolorbottom = NGUIText.ParseColor("2D9E00FF");

        wnum = TableMgr.instance.player.winstreakcount;
        // Entries numbered 0 or below are dropped, and every index used later, including findex
        // and index in OnInitializeItem, refers to this filtered list.
        wlist = TableMgr.instance.winstreakarr.FindAll((el) => { return el.number > 0; });
        // findex is the position in wlist. It is -1 when no entry matches wnum, and
        // ScrollWrapHorizontal then returns early because -1 is below 3.
        int findex = wlist.FindIndex((el) => { return el.number == wnum; });
        // OnInitializeItem reads wlist, wnum and winlabelstr, so all three are assigned before the
        // wrap content is set up with it as callback.
        winlabelstr = Localization.Get("reward");

        labelDesc = bodytr.FindChild("State1/Label2").GetComponent<UILabel>();

        scroll = bodytr.FindChild("State1/Scroll View").GetComponent<UIScrollView>();
        grid = bodytr.FindChild("State1/Scroll View/Grid").GetComponent<UIWrapContent>();

        var buttonok = bodytr.FindChild("State1/ButtonOk").GetComponent<UIButton>();
        buttonok.onClick.Clear();
        buttonok.onClick.Add(new EventDelegate(PlayNext));

        var bonusenable = bodytr.FindChild("State1/BonusEnable").gameObject;
        var bonusdisable = bodytr.FindChild("State1/BonusDisable").gameObject;

        Utilites.InitWrapContent(scroll, 5, wlist, OnInitializeItem, UIWidget.Pivot.TopLeft, false, false, true);

        // A streak of 0 or 1 keeps the start position; ScrollWrapHorizontal also returns on its
        // own for findex below 3.
        if (wnum > 1)
        {
            ScrollWrapHorizontal(scroll, grid, 4, wlist.Count, findex);
        }

        // Exactly one of BonusEnable and BonusDisable is active, chosen by whether the add-move
        // count is above zero.
        if (TableMgr.GetWinStreakAddMoveCount() > 0)
        {
            NGUITools.SetActive(bonusenable, true);
            NGUITools.SetActive(bonusdisable, false);
        }
        else
        {
            NGUITools.SetActive(bonusenable, false);
            NGUITools.SetActive(bonusdisable, true);
        }

        labelDesc.text = Localization.Get("taptoknow");

        // EnableDrag runs after 1.5 seconds, so only grid children present at that moment get a
        // drag handler from this code.
        this.WaitCor(1.5f, () => EnableDrag());
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex can be negative or beyond the list, so Abs then modulo folds it in: realIndex
        // -7 with 5 entries gives 7 % 5 = 2.
        int index = Mathf.Abs(realIndex) % wlist.Count;

        // An entry already passed (number below wnum) shows its got reward when one exists,
        // otherwise the regular reward.
        RewardPlayer rp = TableMgr.GetWinStreakReward(wlist[index].number);
        if(wlist[index].number < wnum && TableMgr.IsWinStreakGotRewardExists(wlist[index].number))
        {
            rp = TableMgr.GetWinStreakGotReward(wlist[index].number);
        }

        Transform tr = go.transform;

        var btn = tr.GetComponent<UIButton>();
        btn.onClick.Clear();
        // The delegate reads rp only when clicked; when rp is null the listeners are cleared
        // below, so that button does nothing.
        btn.onClick.Add(new EventDelegate(delegate { labelDesc.text = rp.GetDescStr(); }));

        if (rp == null)
        {
            Debug.Log("rp is null index=" + index + " wnum=" + wnum + " wlist[index].number =" + wlist[index].number);
            btn.onClick.Clear();
            return;
        }

        tr.FindChild("Texture").GetComponent<LoadTextureFromSA>().SetPath(rp.GetSAPath());
        tr.FindChild("Label").GetComponent<UILabel>().text = winlabelstr + wlist[index].number;

        UILabel labelamount = tr.FindChild("LabelAmount").GetComponent<UILabel>();

        // The amount text appears only for counts above 1; a count of 1 or less leaves it empty.
        if (rp.count > 1)
        {
            labelamount.text = string.Format("{0}",rp.count);
        }
        else
        {
            labelamount.text = string.Empty;
        }

        GameObject check = tr.FindChild("Check").gameObject;
        NGUITools.SetActive(check, wlist[index].number < wnum);

        var bordergradient = tr.FindChild("border1").GetComponent<UISprite>();

        // The border sprite depends on list position; with a single entry, index 0 is both first
        // and last and gets iconField2 because that branch is tested first.
        if (index == 0)
        {
            bordergradient.spriteName = "iconField2";
        }
        else if (index == wlist.Count - 1)
        {
            bordergradient.spriteName = "iconField3";
        }
        else
        {
            bordergradient.spriteName = "iconField";
        }

        // Three gradient pairs mark passed entries, the current entry (the colours parsed in Init)
        // and upcoming ones.
        if (wlist[index].number < wnum)
        {
            bordergradient.gradientTop = new Color(0.0f, 161.0f / 255, 1.0f);
            bordergradient.gradientBottom = new Color(0.0f, 100.0f / 255, 159.0f / 255);
        }
        else if (wlist[index].number == wnum)
        {
            bordergradient.gradientTop = actcolortop;
            bordergradient.gradientBottom = actcolorbottom;
        }
        else if (wlist[index].number > wnum)
        {
            bordergradient.gradientTop = new Color(1.0f, 147.0f / 255, 14.0f / 255);
            bordergradient.gradientBottom = new Color(1.0f, 109.0f / 255, 0.0f / 255);
        }
    }

    private void ScrollWrapHorizontal(UIScrollView scroll, UIWrapContent wrap, int viewCount, int count, int scrollNum)
    {
        // With viewCount 4 this returns for scrollNum 0 to 2, so the first items stay at the start
        // position.
        if (scrollNum < viewCount - 1)
        {
            return;
        }

        Debug.Log("====>Scroll wrap gorizontal===>viewCount=" + viewCount + " count=" + count + " scrollNum=" + scrollNum);

        int realsizeitem = wrap.itemSize;

        // Worked example: x 0, itemSize 150, scrollNum 5, softness 4 gives remainder 0 and xmove -750 -
        // 0 + 4 = -746.
        int remainder = Mathf.RoundToInt(scroll.transform.localPosition.x) % Mathf.RoundToInt(realsizeitem);
        float windowsclipsoft = scroll.GetComponent<UIPanel>().clipSoftness.x;
        float xmove = -scrollNum * realsizeitem - remainder + windowsclipsoft;

        // If the target would pass the start to the right, xmove becomes -x, so x + xmove is 0.
        if (scroll.transform.localPosition.x + xmove > 0)
        {
            xmove = -scroll.transform.localPosition.x;
        }

        // Leftmost limit: 10 entries of size 150 give (1 - 10) * 150 = -1350.
        float min_move = (1 - count) * realsizeitem;

        if (scroll.transform.localPosition.x + xmove < min_move)
        {
            xmove = min_move - scroll.transform.localPosition.x + windowsclipsoft;
        }

        Debug.Log("================>move="+xmove);

        // SpringPanel.Begin receives xmove as the x of its target position and eases the panel
        // there with strength 6.
        SpringPanel.Begin(scroll.GetComponent<UIPanel>().cachedGameObject,
            new Vector3(xmove, scroll.transform.localPosition.y, 0.0f), 6f);
    }

    /// <summary>
    /// Adds UIDragScrollView only where it is missing, so repeated calls do not stack components.
    /// </summary>
    private void EnableDrag()
    {
        var tr = grid.transform;

        GameObject item;

        for(int i=0; i < tr.childCount; i++)
        {
            item = tr.GetChild(i).gameObject;
            var dragview = item.GetComponent<UIDragScrollView>();

            if (dragview == null)
            {
                item.AddComponent<UIDragScrollView>();
            }
        }
    }

    private void PlayNext()
    {
        // The GameLocation is fetched before the window closes. The delayed call is scheduled on
        // WindowsMgr rather than on this window, and nothing is played if the location has no
        // GameLocation.
        var gameloc = WindowsMgr.location.GetComponent<GameLocation>();
        WindowsMgr.WaitCor(null, 0.1f, () =>
        {
            if (gameloc != null)
            {
                gameloc.PlayNext();
            }
        });

        CloseWindow();
    }
}
