/*
 * Runs a two-chest reward window. Chest 1 opens after a rewarded video on mobile builds, where its
 * ad button waits out a cooldown, or for a price elsewhere. Chest 2 opens for a price. Opening a
 * chest records and saves the reward through TableMgr, slides that chest to the centre, preloads
 * every reward texture and builds infolist. Each click on the opened chest then reveals one entry,
 * and the click after the last entry shows a summary list; BackToStart tears that down and
 * restores the starting layout. The canOpenChest flag keeps these animated phases apart, chesttr
 * names the chest in play, and canCloseWindow with showreward coordinate with the FyberMgr video
 * events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class Surprice2 : BaseWindow
{
    /// <summary>
    /// One entry of the reveal sequence: the icon path, the description text, and an amount that is
    /// displayed only when above 1. CreateViewInfo assigns pers only for the character entry; every
    /// other entry keeps the field's default value, and the reveal code branches on pers !=
    /// PersType.none.
    /// </summary>
    private class SurpriceViewInfo
    {
        public string texpath;
        public string desc;
        public int count;
        public PersType pers;
        public SurpriceViewInfo(string texpath, string desc)
        {
            this.texpath = texpath;
            this.desc = desc;
        }
    }

    UIWidget needOpenWdg;
    UIWidget opennedWdg;
    UIWidget chest1Wgd;
    UIWidget chest2Wgd;
    UILabel chest1timelabel;
    GameObject itemgo;
    GameObject chest1abelgo;
    UIButton buychest1Btn, adschest1btn;
    UIButton btnchest1;
    UIButton btnchest2;
    GameObject chest1openbtngo;
    /// <summary>
    /// Captured in Init so that BackToStart can put both chests back after OpenChest1 or OpenChest2
    /// has tweened one of them to (0, -230).
    /// </summary>
    Vector3 startChest1Pos, startChest2Pos;

    /// <summary>
    /// Assigned only by OpenChest2, from the data returned by TableMgr.AddGotcha2; CloseWindow
    /// opens a PersNew window for it.
    /// </summary>
    PersType lastBuyPers;
    /// <summary>
    /// Rebuilt by CreateViewInfo for each opening and indexed by numclick in OnChestClick;
    /// ShowAllReward removes the character entries from it.
    /// </summary>
    List<SurpriceViewInfo> infolist = new List<SurpriceViewInfo>();
    /// <summary>
    /// Cleared while an opening or reset animation is running. It is set again at the end of
    /// ShowAllReward or after BackToStart's fade-in, so OpenChest1, OpenChest2, BuyChest1 and
    /// BackToStart return early in between.
    /// </summary>
    bool canOpenChest = true;
    /// <summary>
    /// Starts at the 0.5 threshold so that the first DoUpdate refreshes the timer at once rather
    /// than half a second later.
    /// </summary>
    float lastchecktime = 0.5f;
    /// <summary>
    /// Counts clicks on the opened chest since the last reset. At 0 the next click also plays the
    /// lid animation, and ShowChestReward uses it to compute the remaining count.
    /// </summary>
    int numclick;
    /// <summary>
    /// Transform of the chest being opened, set by OpenChest1 or OpenChest2 before the texture
    /// coroutine and every click handler read it.
    /// </summary>
    Transform chesttr;
    /// <summary>
    /// The single reveal object on display; ShowChestReward and ShowAllReward destroy it before
    /// showing anything new.
    /// </summary>
    GameObject curitemgo;
    /// <summary>
    /// Summary rows created by ShowAllReward; BackToStart destroys them and clears the list.
    /// </summary>
    List<GameObject> listgo = new List<GameObject>();
    /// <summary>
    /// False from the moment a video is requested until 0.3 s after FyberMgr reports the video
    /// closed; CloseWindow does nothing during that span.
    /// </summary>
    bool canCloseWindow = true;
    /// <summary>
    /// Set by the video reward event and consumed by OnVideoClosed; while it is true,
    /// PressWatchVideo ignores presses. It uses the anti-cheat ObscuredBool type, which keeps the
    /// value obscured in memory.
    /// </summary>
    ObscuredBool showreward = false;

    PersInfo sumpersinfo;
    DailySurpriceInfo suminfo;

    /// <summary>
    /// Finds the widgets under bodytr, wires every button and leaves both chests disabled and
    /// counter-less. It ends in the initial "need open" state, with the ad button reflecting the
    /// chest 1 cooldown on mobile.
    /// </summary>
    protected override void Init()
    {
        infolist = new List<SurpriceViewInfo>();
        listgo = new List<GameObject>();
        var pd = TableMgr.instance.player;
        // The whole-day count of the Unix time value is stored in surpriceday; for example, 200000
        // s is 2.31 days and truncates to day 2.
        int now = Utilites.ToUnix(DateTime.Now);
        TimeSpan timeSpan = TimeSpan.FromSeconds(now);
        int day = (int)timeSpan.TotalDays;
        pd.surpriceday = day;
        needOpenWdg = bodytr.FindChild("NeedOpen").GetComponent<UIWidget>();
        opennedWdg = bodytr.FindChild("Opened").GetComponent<UIWidget>();
        chest1Wgd = bodytr.FindChild("Chest1").GetComponent<UIWidget>();
        chest2Wgd = bodytr.FindChild("Chest2").GetComponent<UIWidget>();
        // The counters stay hidden until PrepareTexturesCor shows the number of entries left in
        // the chosen chest.
        NGUITools.SetActive(chest1Wgd.transform.FindChild("Container/Counter").gameObject, false);
        NGUITools.SetActive(chest2Wgd.transform.FindChild("Container/Counter").gameObject, false);
        btnchest1 = chest1Wgd.GetComponent<UIButton>();
        btnchest2 = chest2Wgd.GetComponent<UIButton>();
        // Clearing first leaves OnChestClick as the only click handler on each chest; both chests
        // share it and tell themselves apart through chesttr.
        btnchest1.onClick.Clear();
        btnchest1.onClick.Add(new EventDelegate(OnChestClick));
        btnchest2.onClick.Clear();
        btnchest2.onClick.Add(new EventDelegate(OnChestClick));
        // The chest buttons stay disabled until PrepareTexturesCor has built infolist for a chosen
        // chest, so a click can't reach OnChestClick while chesttr is unset.
        btnchest1.isEnabled = false;
        btnchest2.isEnabled = false;

        chest1openbtngo = bodytr.FindChild("NeedOpen/Chest1/ButtonOpen").gameObject;

        chest1openbtngo.SetActive(false);

        startChest1Pos = chest1Wgd.transform.localPosition;
        startChest2Pos = chest2Wgd.transform.localPosition;

        UIButton bt;
        bt = bodytr.FindChild("NeedOpen/Chest1/ButtonOpen").GetComponent<UIButton>();
        bt.onClick.Clear();
        bt.onClick.Add(new EventDelegate(() =>
        {
            OpenChest1();
        }));

        adschest1btn = bodytr.FindChild("NeedOpen/Chest1/ButtonAds").GetComponent<UIButton>();
        adschest1btn.onClick.Clear();
        adschest1btn.onClick.Add(new EventDelegate(() =>
        {
            PressWatchVideo();
        }));
        adschest1btn.isEnabled = GetChest1Timer() > 0;
        chest1timelabel = adschest1btn.transform.FindChild("Container/LabelTimer").GetComponent<UILabel>();
        chest1abelgo = adschest1btn.transform.FindChild("Container/Label").gameObject;
        buychest1Btn = bodytr.FindChild("NeedOpen/Chest1/ButtonBuy").GetComponent<UIButton>();
        // The cost label shows the "opengotcha1price" constant, the same value BuyChest1 charges.
        buychest1Btn.transform.FindChild("Container/Corner/LabelCost").GetComponent<UILabel>().text = string.Format("{0}", GetPrice1());
        buychest1Btn.onClick.Clear();
        buychest1Btn.onClick.Add(new EventDelegate(() =>
        {
            BuyChest1();
        }));
        // Only one of the two chest 1 routes is visible: the ad button on mobile builds and the
        // buy button otherwise.
        buychest1Btn.gameObject.SetActive(false);
        if (Service.IsMobileApp)
        {
            NGUITools.SetActive(buychest1Btn.gameObject, false);
            NGUITools.SetActive(adschest1btn.gameObject, true);
            adschest1btn.isEnabled = GetChest1Timer() > 0;
        }
        else
        {
            NGUITools.SetActive(buychest1Btn.gameObject, true);
            NGUITools.SetActive(adschest1btn.gameObject, false);
        }


        // The chest 2 buy button calls OpenChest2 directly, and OpenChest2 does its own money
        // check.
        bt = bodytr.FindChild("NeedOpen/Chest2/ButtonBuy").GetComponent<UIButton>();
        bt.transform.FindChild("Container/Corner/LabelCost").GetComponent<UILabel>().text = string.Format("{0}", GetPrice2());
        bt.onClick.Clear();
        bt.onClick.Add(new EventDelegate(() =>
        {
            OpenChest2();
        }));

        bt = bodytr.FindChild("Opened/ButtonOk").GetComponent<UIButton>();
        bt.onClick.Clear();
        bt.onClick.Add(new EventDelegate(() =>
        {
            BackToStart();
        }));
        // The Items node holds the Item1 and ItemPers templates that the reveal and summary code
        // clone, so it stays hidden itself.
        NGUITools.SetActive(opennedWdg.gameObject, false);
        itemgo = bodytr.FindChild("Items").gameObject;
        NGUITools.SetActive(itemgo, false);
        // On mobile this sets the ad button's enabled state and its timer or caption from the
        // cooldown; on other builds it returns at once.
        CheckChest1Timer();
    }
    /// <summary>
    /// Refreshes the chest 1 cooldown display about twice a second instead of every frame, using
    /// lastchecktime as an accumulator reset after each check.
    /// </summary>
    protected override void DoUpdate()
    {
        if (lastchecktime >= 0.5f)
        {
            CheckChest1Timer();
            lastchecktime = 0;
        }
        lastchecktime += Time.deltaTime;
    }

    /// <summary>
    /// Starts the rewarded-video route to chest 1. The chest itself opens later, in OnVideoClosed,
    /// only if OnVideoReward fired in between.
    /// </summary>
    void PressWatchVideo()
    {
        if (showreward || Service.IsWebApp) return;
        if (Service.Inet())
        {
            // In the editor the video step is skipped and the chest opens immediately.
            if (Application.isEditor)
            {
                OpenChest1();
            }
            else
            {
                // Closing is blocked until OnVideoClosed clears the flag, so the window stays
                // alive to receive the video callbacks.
                canCloseWindow = false;
                Debug.Log("LevelLose start load video");
                FyberMgr.Instance.LoadVideo();
            }
        }
        else
        {
            // Without a connection the NoInternet window is shown instead of requesting a video.
            SetPreviousWindow<NoInternet>();
        }
    }
    /// <summary>
    /// Pays for chest 1 from pd.money. If the balance is short, it switches to the Store window and
    /// changes nothing.
    /// </summary>
    void BuyChest1()
    {
        if (!canOpenChest) return;
        var pd = TableMgr.instance.player;
        int price = GetPrice1();
        if (pd.money >= price)
        {
            // canOpenChest was checked above, so the OpenChest1 call that follows the deduction
            // won't return early.
            pd.money -= price;
            OpenChest1();
        }
        else
        {
            SetPreviousWindow<Store>();
        }
    }
    /// <summary>
    /// Shows the chest 1 cooldown on the ad button. While time remains, the button is disabled and
    /// shows a countdown; at zero it is enabled and shows its caption.
    /// </summary>
    void CheckChest1Timer()
    {
        if (!Service.IsMobileApp) return;
        int timeLeft = GetChest1Timer();
        if (timeLeft > 0)
        {
            adschest1btn.isEnabled = false;
            chest1timelabel.gameObject.SetActive(true);
            chest1abelgo.SetActive(false);
            TimeSpan timeSpan = TimeSpan.FromSeconds(timeLeft);
            // TotalHours is used so that long waits aren't wrapped at 24: 3725 s gives "01:02:05",
            // 125 s gives "02:05", and 30 hours shows as "30:00:00".
            if ((int)timeSpan.TotalHours > 0)
            {
                chest1timelabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
            }
            else
            {
                chest1timelabel.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
            }
        }
        else
        {
            adschest1btn.isEnabled = true;
            chest1abelgo.SetActive(true);
            chest1timelabel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Returns from the summary to the chest choice. It is ignored while canOpenChest is false,
    /// which also stops it from running during its own 0.75 s transition.
    /// </summary>
    void BackToStart()
    {
        if (!canOpenChest) return;
        for (int n = 0; n < listgo.Count; n++)
        {
            Destroy(listgo[n]);
        }
        listgo.Clear();
        // Resetting numclick makes the next opened chest play its lid animation again on the first
        // click.
        numclick = 0;
        btnchest1.isEnabled = false;
        btnchest2.isEnabled = false;
        float tmHide = 0.35f;
        canOpenChest = false;
        // Both chests and the summary panel fade out over 0.35 s before the layout is rebuilt
        // behind them.
        TweenAlpha.Begin(chest1Wgd.gameObject, tmHide, 0);
        TweenAlpha.Begin(chest2Wgd.gameObject, tmHide, 0);
        TweenAlpha.Begin(opennedWdg.gameObject, tmHide, 0);

        // Runs 0.05 s after the fade ends, so the repositioning happens while everything is
        // invisible.
        this.WaitCor(tmHide + 0.05f, () =>
        {
            // Undoes what OnChestClick and ShowChestReward did to each Safe2 lid and chest: the
            // lid's position, rotation and alpha are restored.
            var ch1 = chest1Wgd.transform.FindChild("Container/SafeCon/Safe2");
            ch1.localPosition = new Vector3(-2, 0);
            ch1.localEulerAngles = Vector3.zero;
            ch1.GetComponent<UIWidget>().alpha = 1;
            var ch2 = chest2Wgd.transform.FindChild("Container/SafeCon/Safe2");
            ch2.localPosition = new Vector3(-2, 0);
            ch2.localEulerAngles = Vector3.zero;
            ch2.GetComponent<UIWidget>().alpha = 1;

            opennedWdg.gameObject.SetActive(false);

            chest1Wgd.transform.localPosition = startChest1Pos;
            chest2Wgd.transform.localPosition = startChest2Pos;
            NGUITools.SetActive(chest1Wgd.transform.FindChild("Container/Counter").gameObject, false);
            NGUITools.SetActive(chest2Wgd.transform.FindChild("Container/Counter").gameObject, false);

            NGUITools.SetActive(needOpenWdg.gameObject, true);
            CheckChest1Timer();
            // Setting from to 0 makes the panel fade in from fully transparent rather than from
            // its current alpha.
            TweenAlpha ta = TweenAlpha.Begin(needOpenWdg.gameObject, tmHide, 1);
            ta.from = 0;
            TweenAlpha.Begin(chest1Wgd.gameObject, tmHide, 1);
            TweenAlpha.Begin(chest2Wgd.gameObject, tmHide, 1);
            // Opening is allowed again only once the 0.35 s fade-in has completed.
            this.WaitCor(tmHide, () =>
            {
                canOpenChest = true;
            });
        });

    }
    /// <summary>
    /// Opens chest 1 for whichever route reached it: editor, video reward or purchase. The reward
    /// is picked and saved before any animation runs.
    /// </summary>
    void OpenChest1()
    {
        if (!canOpenChest) return;
        Debug.Log("================>set chesttr");
        chesttr = chest1Wgd.transform;
        canOpenChest = false;

        var info = TableMgr.GetGotcha1Info();
        // Resolved to null when the reward has no character or the character is at max level, and
        // then it adds no character entry or textures.
        var persInfo = GetPersInfo(info.pers);
        TableMgr.AddGotcha1(info);
        TableMgr.SaveData();
        TweenAlpha.Begin(needOpenWdg.gameObject, 0.35f, 0);
        TweenAlpha.Begin(chest2Wgd.gameObject, 0.35f, 0);
        // The slide to centre starts after a 0.25 s delay and lasts 0.5 s, ending at 0.75 s; the
        // 0.8 s wait below starts loading only after it has settled.
        TweenPosition tp = TweenPosition.Begin(chest1Wgd.gameObject, 0.5f, new Vector3(0, -230));
        tp.delay = 0.25f;


        Anal.Chest1Open();


        this.WaitCor(0.8f, () =>
        {
            NGUITools.SetActive(needOpenWdg.gameObject, false);
            StartCoroutine(PrepareTexturesCor(info, persInfo));
        });
    }
    /// <summary>
    /// Charges the chest 2 price, records the reward and then runs the same slide-and-load sequence
    /// as OpenChest1. If the balance is short, it switches to the Store window.
    /// </summary>
    void OpenChest2()
    {
        if (!canOpenChest) return;
        var pd = TableMgr.instance.player;
        int price = GetPrice2();
        if (pd.money >= price)
        {
            canOpenChest = false;
            chesttr = chest2Wgd.transform;
            pd.money -= price;

            var info = TableMgr.GetGotcha2Info();
            PersInfo persInfo = null;
            // The character shown comes from the value AddGotcha2 returns, not from info.pers;
            // when that value is null, no character entry is shown.
            var pdata = TableMgr.AddGotcha2(info);
            if (pdata != null)
            {
                Debug.Log("====>rpersdata+++++++++++++++++++>" + pdata.pers);
                persInfo = GetPersInfo(pdata.pers);
                // Remembered so that CloseWindow can open the PersNew window for this character.
                lastBuyPers = pdata.pers;
            }
            TableMgr.SaveData();

            TweenAlpha.Begin(needOpenWdg.gameObject, 0.35f, 0);
            TweenAlpha.Begin(chest1Wgd.gameObject, 0.35f, 0);
            TweenPosition tp = TweenPosition.Begin(chest2Wgd.gameObject, 0.5f, new Vector3(0, -230));
            tp.delay = 0.25f;
            this.WaitCor(0.8f, () =>
            {
                needOpenWdg.gameObject.SetActive(false);
                StartCoroutine(PrepareTexturesCor(info, persInfo));
            });
            Anal.Chest2Open();
        }
        else
        {
            SetPreviousWindow<Store>();
        }
    }
    /// <summary>
    /// Collects the texture path of every reward, in the same order that CreateViewInfo builds its
    /// entries, and waits for LoadMgr to load them all. Only then does it build infolist, enable
    /// the chosen chest and show its counter.
    /// </summary>
    IEnumerator PrepareTexturesCor(DailySurpriceInfo info, PersInfo persInfo)
    {
        List<string> pathlist = new List<string>();
        List<RewardBonus> listbonus = info.GetRewardBonus();
        List<RewardAmulet> listamulet = info.GetRewardAmulet();
        int hardcount = info.rewardhard;
        int soft1count = info.rewardsoft1;
        int soft2count = info.rewardsoft2;
        PersType pers = info.pers;
        for (int n = 0; n < listbonus.Count; n++)
        {
            pathlist.Add(Utilites.GetBonusPath(listbonus[n].bonus));
        }
        for (int n = 0; n < listamulet.Count; n++)
        {
            pathlist.Add(Utilites.GetAmuletPath(listamulet[n].amulet));
        }
        if (hardcount > 0)
        {
            pathlist.Add(Utilites.GetMoneyPath());
        }
        if (soft1count > 0)
        {
            pathlist.Add(Utilites.GetSoftPath(SoftType.soft1));
        }
        if (soft2count > 0)
        {
            pathlist.Add(Utilites.GetSoftPath(SoftType.soft2));
        }
        if (persInfo != null)
        {
            // A character needs five textures: the 128 icon plus the Sleep, Scary, Joy and Normal
            // mimic faces.
            pathlist.Add(persInfo.Get128Path());
            pathlist.Add(persInfo.GetMimicPath(MimicType.Sleep));
            pathlist.Add(persInfo.GetMimicPath(MimicType.Scary));
            pathlist.Add(persInfo.GetMimicPath(MimicType.Joy));
            pathlist.Add(persInfo.GetMimicPath(MimicType.Normal));
        }
        // The callback is empty; the yield is what matters here, because entries and the clickable
        // chest appear only after loading has finished.
        yield return LoadMgr.instance.LoadTexture(pathlist.ToArray(), (textures) =>
        {
        });
        CreateViewInfo(info, persInfo);
        chesttr.GetComponent<UIButton>().isEnabled = true;
        var counter = chesttr.FindChild("Container/Counter").gameObject;
        NGUITools.SetActive(counter, true);
        var labelcounter = chesttr.FindChild("Container/Counter/Label").gameObject;
        // The counter starts at the full entry count; for example, two bonuses, a soft1 amount and
        // a character give "4".
        labelcounter.GetComponent<UILabel>().text = string.Format("{0}", infolist.Count);
    }
    /// <summary>
    /// Replaces the last single reveal with the summary panel. The chest fades out and every entry
    /// is laid out as a row, with the rows fading in one after another.
    /// </summary>
    void ShowAllReward()
    {
        Destroy(curitemgo);
        NGUITools.SetActive(opennedWdg.gameObject, true);
        opennedWdg.alpha = 0;
        TweenAlpha ta;
        ta = TweenAlpha.Begin(opennedWdg.gameObject, 0.35f, 1);
        ta.from = 0;


        TweenAlpha.Begin(chesttr.gameObject, 0.35f, 0);

        // Rows start at y = 400 and step down by 173, so the 1st row is at 400, the 2nd at 227,
        // the 3rd at 54, and so on.
        float posy = 400f;
        GameObject go, spritego, texturego, labelgo, countgo;
        SurpriceViewInfo info;
        float orderdelay = 0;
        // The character entry, if there is one, takes the top row; its entries are then removed so
        // the loop below lists only the item rewards.
        info = infolist.Find((el) => el.pers != PersType.none);
        if (info != null)
        {
            go = NGUITools.AddChild(bodytr.gameObject, itemgo.transform.FindChild("Item1").gameObject);
            NGUITools.SetActive(go, true);
            go.transform.localPosition = new Vector3(-278, posy, 0);
            posy -= 173f;
            listgo.Add(go);
            spritego = go.transform.FindChild("Sprite/Back").gameObject;
            texturego = go.transform.FindChild("Texture").gameObject;
            labelgo = go.transform.FindChild("LabelDescr").gameObject;
            countgo = go.transform.FindChild("Label").gameObject;
            NGUITools.SetActive(spritego, false);
            NGUITools.SetActive(texturego, true);
            NGUITools.SetActive(labelgo, true);
            NGUITools.SetActive(countgo, false);
            texturego.GetComponent<LoadTextureFromSA>().SetPath(info.texpath);
            labelgo.GetComponent<UILabel>().text = info.desc;
            if (info.count > 1)
            {
                NGUITools.SetActive(countgo, true);
                countgo.GetComponent<UILabel>().text = string.Format("{0}", info.count);
            }
            go.GetComponent<UIWidget>().alpha = 0;
            // Each row fades in 0.2 s after the previous one: delays of 0, 0.2 and 0.4 s for the
            // first three rows.
            TweenAlpha.Begin(go, 0.3f, 1, orderdelay);
            orderdelay += 0.2f;
            infolist.RemoveAll((el) => el.pers != PersType.none);
        }

        for (int n = 0; n < infolist.Count; n++)
        {
            info = infolist[n];
            go = NGUITools.AddChild(bodytr.gameObject, itemgo.transform.FindChild("Item1").gameObject);
            NGUITools.SetActive(go, true);
            go.transform.localPosition = new Vector3(-278, posy, 0);
            posy -= 173f;
            listgo.Add(go);
            spritego = go.transform.FindChild("Sprite/Back").gameObject;
            texturego = go.transform.FindChild("Texture").gameObject;
            labelgo = go.transform.FindChild("LabelDescr").gameObject;
            countgo = go.transform.FindChild("Label").gameObject;
            NGUITools.SetActive(spritego, false);
            NGUITools.SetActive(texturego, true);
            NGUITools.SetActive(labelgo, true);
            NGUITools.SetActive(countgo, false);
            texturego.GetComponent<LoadTextureFromSA>().SetPath(info.texpath);
            labelgo.GetComponent<UILabel>().text = info.desc;
            if (info.count > 1)
            {
                NGUITools.SetActive(countgo, true);
                countgo.GetComponent<UILabel>().text = string.Format("{0}", info.count);
            }
            go.GetComponent<UIWidget>().alpha = 0;
            TweenAlpha.Begin(go, 0.3f, 1, orderdelay);
            orderdelay += 0.2f;
        }
        // The chest button was disabled by OnChestClick and stays disabled here, so only the Ok
        // button, through BackToStart, leaves the summary.
        canOpenChest = true;
    }
    /// <summary>
    /// Reveals a single infolist entry on top of the chest. A character first gets a congratulation
    /// banner animation, then its avatar; any other item spins out as a card, and its icon and text
    /// appear when it lands. The chest button is re-enabled when the move finishes.
    /// </summary>
    void ShowChestReward(SurpriceViewInfo viewInfo)
    {
        float tmMove = 1.3f;
        float wait = 0f;
        Destroy(curitemgo);
        var partgo = NGUITools.AddChild(chesttr.gameObject, bodytr.FindChild("StarSparcles").gameObject);
        partgo.SetActive(true);
        // The sparkle effect is cloned under the chest and destroyed after 0.5 s.
        this.WaitCor(0.5f, () =>
        {
            Destroy(partgo);
        });

        // numclick has not been incremented yet for this click. With 3 entries, the first click
        // shows 2, and the third shows 0 and hides the counter.
        int left = infolist.Count - (numclick + 1);
        var labelcounter = chesttr.FindChild("Container/Counter/Label").gameObject;
        labelcounter.GetComponent<UILabel>().text = string.Format("{0}", left);
        if (left <= 0)
        {
            NGUITools.SetActive(chesttr.FindChild("Container/Counter").gameObject, false);
        }

        if (viewInfo.pers != PersType.none)
        {
            wait = 0.5f;
            var items = GetFoundItemsPos(1);
            GameObject[] conglist = new GameObject[] { bodytr.FindChild("congrat1").gameObject, bodytr.FindChild("congrat2").gameObject, bodytr.FindChild("congrat3").gameObject, bodytr.FindChild("congrat4").gameObject };
            // Picks one of the four banners at random; the integer Random.Range excludes the upper
            // bound, so the index is 0 to 3.
            GameObject conggo = conglist[UnityEngine.Random.Range(0, conglist.Length)];
            NGUITools.SetActive(conggo, true);
            var conggotr = conggo.transform;
            conggotr.localScale = Vector3.zero;
            var toPos = conggotr.localPosition.SetY(400);
            // Banner timeline: it grows in by 0.5 s, pulses at 0.5, 0.75 and 1.0 s, shrinks at
            // 1.25 s and hides at 1.5 s. The item then appears at wait = 1.5 s, while for other
            // items wait stays 0.
            TweenPosition.Begin(conggo, wait, toPos);
            TweenScale.Begin(conggo, wait, Vector3.one);
            this.WaitCor(wait, () =>
            {
                TweenScale.Begin(conggo, 0.15f, new Vector3(1.2f, 1.2f, 1f));
            });
            wait += 0.25f;
            this.WaitCor(wait, () =>
            {
                TweenScale.Begin(conggo, 0.15f, Vector3.one);
            });
            wait += 0.25f;
            this.WaitCor(wait, () =>
            {
                TweenScale.Begin(conggo, 0.15f, new Vector3(1.2f, 1.2f, 1f));
            });
            wait += 0.25f;
            this.WaitCor(wait, () =>
            {
                TweenScale.Begin(conggo, 0.15f, Vector3.zero);
            });
            wait += 0.25f;
            this.WaitCor(wait, () =>
            {
                NGUITools.SetActive(conggo, false);
            });
        }
        this.WaitCor(wait, () =>
        {
            GameObject go;
            if (viewInfo.pers != PersType.none)
            {
                // The character is shown with the ItemPers template and its avatar on the Joy
                // face. It rises to (0, 469), and its label fades in only after the move ends.
                go = NGUITools.AddChild(chesttr.gameObject, itemgo.transform.FindChild("ItemPers").gameObject);
                NGUITools.SetActive(go, true);
                var labelpers = go.transform.FindChild("LabelDescr").gameObject;
                labelpers.GetComponent<UILabel>().text = viewInfo.desc;
                NGUITools.SetActive(labelpers, false);
                curitemgo = go;
                go.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                TweenScale.Begin(go, 0.25f, Vector3.one);
                var avatar = curitemgo.transform.FindChild("Avatar").GetComponent<AvatarPers>();
                var persInfo = TableMgr.instance.persarr.Find((el) => el.pers == viewInfo.pers);
                avatar.SetPers(persInfo);
                avatar.SetMimic(MimicType.Joy);
                curitemgo.transform.DOLocalMove(new Vector3(0, 469f), tmMove).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    NGUITools.SetActive(labelpers, true);
                    TweenAlpha ta;
                    ta = TweenAlpha.Begin(labelpers, 0.3f, 1);
                    ta.from = 0;

                    chesttr.GetComponent<UIButton>().isEnabled = true;
                });
            }
            else
            {
                // A non-character item first shows only its card back and is scaled up from 0.2.
                go = NGUITools.AddChild(chesttr.gameObject, itemgo.transform.FindChild("Item1").gameObject);
                NGUITools.SetActive(go, true);
                curitemgo = go;
                var spritego = go.transform.FindChild("Sprite/Back").gameObject;
                var texturego = go.transform.FindChild("Texture").gameObject;
                var labelgo = go.transform.FindChild("LabelDescr").gameObject;
                var countgo = go.transform.FindChild("Label").gameObject;
                NGUITools.SetActive(spritego, true);
                NGUITools.SetActive(texturego, false);
                NGUITools.SetActive(labelgo, false);
                NGUITools.SetActive(countgo, false);
                go.transform.localScale = new Vector3(0.2f, 0.2f, 1);
                TweenScale.Begin(go, 0.25f, Vector3.one);
                // The card spins a full turn every tmMove / 3 (about 0.43 s) on a loop while it
                // moves to (-278, 469) over 1.3 s.
                var rtween = UITweener.Begin<TweenRotation>(curitemgo, tmMove / 3, 0);
                rtween.to = new Vector3(0, 0, 360);
                rtween.style = UITweener.Style.Loop;
                // On arrival the spin tween is destroyed and the rotation reset, then the back is
                // swapped for the icon, the description and an amount if above 1.
                curitemgo.transform.DOLocalMove(new Vector3(-278f, 469f), tmMove).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    Destroy(rtween);
                    curitemgo.transform.localEulerAngles = Vector3.zero;
                    chesttr.GetComponent<UIButton>().isEnabled = true;
                    NGUITools.SetActive(spritego, false);
                    NGUITools.SetActive(texturego, true);
                    NGUITools.SetActive(labelgo, true);
                    texturego.GetComponent<LoadTextureFromSA>().SetPath(viewInfo.texpath);
                    labelgo.GetComponent<UILabel>().text = viewInfo.desc;
                    if (viewInfo.count > 1)
                    {
                        NGUITools.SetActive(countgo, true);
                        countgo.GetComponent<UILabel>().text = string.Format("{0}", viewInfo.count);
                    }
                });
            }
        });


    }
    /// <summary>
    /// Both prices are read from the constant table on each call, so the labels set in Init and the
    /// charges always use the current value.
    /// </summary>
    int GetPrice1()
    {
        return TableMgr.GetConst("opengotcha1price");
    }
    int GetPrice2()
    {
        return TableMgr.GetConst("opengotcha2price");
    }
    /// <summary>
    /// Builds infolist in a fixed order: bonuses, amulets, hard currency, soft1, soft2, then the
    /// character. The number of non-character entries is capped at the number of positions
    /// GetFoundItemsPos returns for the total count.
    /// </summary>
    void CreateViewInfo(DailySurpriceInfo info, PersInfo persInfo)
    {
        infolist = new List<SurpriceViewInfo>();
        List<RewardBonus> listbonus = info.GetRewardBonus();
        List<RewardAmulet> listamulet = info.GetRewardAmulet();
        int hardcount = info.rewardhard;
        int soft1count = info.rewardsoft1;
        int soft2count = info.rewardsoft2;
        PersType pers = info.pers;

        int itemcount = 0;
        itemcount += listbonus.Count;
        itemcount += listamulet.Count;
        if (hardcount > 0)
        {
            itemcount++;
        }
        if (soft1count > 0)
        {
            itemcount++;
        }
        if (soft2count > 0)
        {
            itemcount++;
        }
        if (persInfo != null)
        {
            itemcount++;
        }
        // Only the count of positions is used, as the cap. For example, 3 bonuses, 2 amulets, a
        // hard amount and a character make 7, which yields 4 positions. The result is 3 bonuses
        // and 1 amulet, with the hard amount dropped and the character still added: 5 entries.
        List<Vector3> poslist = GetFoundItemsPos(itemcount);
        int curnum = 0;
        SurpriceViewInfo vinfo;
        for (int n = 0; n < listbonus.Count; n++)
        {
            if (curnum > poslist.Count - 1) break;
            vinfo = new SurpriceViewInfo(Utilites.GetBonusPath(listbonus[n].bonus), Utilites.GetBonusDesc(listbonus[n].bonus));
            vinfo.count = listbonus[n].count;
            infolist.Add(vinfo);
            curnum++;
        }
        string desc = string.Empty;
        for (int n = 0; n < listamulet.Count; n++)
        {
            if (curnum > poslist.Count - 1) break;
            // The amulet description comes from TableMgr.instance.amuletinfo, matched by type.
            var amlinfo = TableMgr.instance.amuletinfo.Find((el) => el.type == listamulet[n].amulet);
            if (amlinfo != null)
            {
                desc = amlinfo.GetDesc();
            }
            vinfo = new SurpriceViewInfo(Utilites.GetAmuletPath(listamulet[n].amulet), desc);
            vinfo.count = listamulet[n].count;
            infolist.Add(vinfo);
            curnum++;
        }
        if (hardcount > 0 && curnum < poslist.Count)
        {
            vinfo = new SurpriceViewInfo(Utilites.GetMoneyPath(), Localization.Get("cyrrency_hard1_des"));
            vinfo.count = hardcount;
            infolist.Add(vinfo);
            curnum++;
        }
        if (soft1count > 0 && curnum < poslist.Count)
        {
            vinfo = new SurpriceViewInfo(Utilites.GetSoftPath(SoftType.soft1), Localization.Get("cyrrency_soft1_des"));
            vinfo.count = soft1count;
            infolist.Add(vinfo);
            curnum++;
        }
        if (soft2count > 0 && curnum < poslist.Count)
        {
            vinfo = new SurpriceViewInfo(Utilites.GetSoftPath(SoftType.soft2), Localization.Get("cyrrency_soft2_des"));
            vinfo.count = soft2count;
            infolist.Add(vinfo);
            curnum++;
        }

        // The character entry has no slot check, so it is added even when the item rewards have
        // filled every position.
        if (persInfo != null)
        {
            vinfo = new SurpriceViewInfo(persInfo.Get128Path(), Localization.Get(persInfo.pers.ToString()));
            vinfo.count = 1;
            vinfo.pers = persInfo.pers;
            infolist.Add(vinfo);
            curnum++;
        }
    }
    /// <summary>
    /// Shared click handler of both chests. Each click disables the chest until the current reveal
    /// finishes. Clicks 1 to N reveal infolist entries in order, and click N+1 shows the summary.
    /// </summary>
    void OnChestClick()
    {
        if (numclick == 0)
        {
            if (chesttr == null)
            {
                Debug.LogError("chesttr is NULL");
            }
            // The lid animation plays once, only on the first click, and the lid fades out;
            // BackToStart restores it.
            var an = chesttr.FindChild("Container/SafeCon/Safe2").GetComponent<Animation>();
            an.wrapMode = WrapMode.Once;
            an.Play();
            TweenAlpha.Begin(an.gameObject, 0.35f, 0);
        }
        chesttr.GetComponent<UIButton>().isEnabled = false;
        Sound.PlaySound(Sound.Type.purpl);
        if (numclick < infolist.Count)
        {
            ShowChestReward(infolist[numclick]);
        }
        else
        {
            ShowAllReward();
        }
        numclick++;
    }
    #region old
    void ShowChestReward(Transform chesttr, DailySurpriceInfo info, PersInfo persInfo)
    {
        PlayerData pd = TableMgr.instance.player;
        var an = chesttr.FindChild("SafeCon/Safe2").GetComponent<Animation>();
        an.wrapMode = WrapMode.Once;
        an.Play();
        TweenAlpha.Begin(an.gameObject, 0.35f, 0);
        List<RewardBonus> listbonus = info.GetRewardBonus();
        List<RewardAmulet> listamulet = info.GetRewardAmulet();
        int hardcount = info.rewardhard;
        int soft1count = info.rewardsoft1;
        int soft2count = info.rewardsoft2;
        PersType pers = info.pers;
        int itemcount = 0;
        itemcount += listbonus.Count;
        itemcount += listamulet.Count;
        if (hardcount > 0)
        {
            itemcount++;
        }
        if (soft1count > 0)
        {
            itemcount++;
        }
        if (soft2count > 0)
        {
            itemcount++;
        }
        float wait = 0f;
        if (persInfo != null)
        {
            wait = 0.5f;
            var items = GetFoundItemsPos(1);
            GameObject[] conglist = new GameObject[] { chesttr.FindChild("SafeCon/congrat1").gameObject, chesttr.FindChild("SafeCon/congrat2").gameObject, chesttr.FindChild("SafeCon/congrat3").gameObject, chesttr.FindChild("SafeCon/congrat4").gameObject };
            GameObject go = conglist[UnityEngine.Random.Range(0, conglist.Length)];
            NGUITools.SetActive(go, true);
            var tr = go.transform;
            tr.localScale = Vector3.zero;
            var toPos = tr.localPosition.SetY(items[0].y);
            TweenPosition.Begin(go, wait, toPos);
            TweenScale.Begin(go, wait, Vector3.one);
            this.WaitCor(wait, () =>
            {
                TweenScale.Begin(go, 0.15f, new Vector3(1.2f, 1.2f, 1f));
            });
            wait += 0.25f;
            this.WaitCor(wait, () =>
            {
                TweenScale.Begin(go, 0.15f, Vector3.one);
            });
            wait += 0.25f;
            this.WaitCor(wait, () =>
            {
                TweenScale.Begin(go, 0.15f, new Vector3(1.2f, 1.2f, 1f));
            });
            wait += 0.25f;
            this.WaitCor(wait, () =>
            {
                TweenScale.Begin(go, 0.15f, Vector3.zero);
            });
            wait += 0.25f;
            this.WaitCor(wait, () =>
            {
                NGUITools.SetActive(go, false);
            });
            itemcount++;
        }




        if (itemcount > 4)
        {
            Debug.LogError(string.Format("count item for gotcha1 > 4 num countopengotcha1={0} num cycle={1}",
                pd.countopengotcha1, pd.cycleopengotcha1));
        }




        List<Vector3> poslist = GetFoundItemsPos(itemcount);
        var itmodel = chesttr.FindChild("SafeCon/Items/Item1").gameObject;
        var itparent = itmodel.transform.parent.gameObject;
        NGUITools.SetActive(itmodel, false);
        Transform go_tr;
        int curnum = 0;
        float moveorder;
        float tmMove = 0.3f;
        for (int n = 0; n < listbonus.Count; n++)
        {
            if (curnum > poslist.Count - 1) break;
            int index = n;
            int cur = curnum;
            var go = NGUITools.AddChild(itparent, itmodel);
            go_tr = go.transform;
            go_tr.localPosition = Vector3.zero;
            var labeltr = go_tr.FindChild("Label");
            var texturetr = go_tr.FindChild("Texture");
            moveorder = 0.25f * curnum + wait;
            this.WaitCor(moveorder, () =>
            {
                NGUITools.SetActive(go, true);
                texturetr.GetComponent<LoadTextureFromSA>().SetPath(Utilites.GetBonusPath(listbonus[index].bonus), new MBCallback(this, () =>
                {
                    NGUITools.SetActive(labeltr.gameObject, false);
                    if (listbonus[index].count > 1)
                    {
                        labeltr.gameObject.SetActive(true);
                        labeltr.GetComponent<UILabel>().text = string.Format("{0}", listbonus[index].count);
                    }
                    texturetr.gameObject.SetActive(true);
                    ShowItemMove(go, tmMove, poslist[cur]);
                }));
            });

            curnum++;
        }
        for (int n = 0; n < listamulet.Count; n++)
        {
            if (curnum > poslist.Count - 1) break;
            int index = n;
            int cur = curnum;
            var go = NGUITools.AddChild(itparent, itmodel);
            go_tr = go.transform;
            go_tr.localPosition = Vector3.zero;
            var labeltr = go_tr.FindChild("Label");
            var texturetr = go_tr.FindChild("Texture");
            moveorder = 0.25f * curnum + wait;
            this.WaitCor(moveorder, () =>
            {
                NGUITools.SetActive(go, true);
                texturetr.GetComponent<LoadTextureFromSA>().SetPath(Utilites.GetAmuletPath(listamulet[index].amulet), new MBCallback(this, () =>
                {
                    NGUITools.SetActive(labeltr.gameObject, false);
                    if (listamulet[index].count > 1)
                    {
                        labeltr.gameObject.SetActive(true);
                        labeltr.GetComponent<UILabel>().text = string.Format("{0}", listamulet[index].count);
                    }
                    texturetr.gameObject.SetActive(true);
                    ShowItemMove(go, tmMove, poslist[cur]);
                }));
            });

            curnum++;
        }
        if (hardcount > 0 && curnum < poslist.Count)
        {
            int cur = curnum;
            var go = NGUITools.AddChild(itparent, itmodel);
            go_tr = go.transform;
            go_tr.localPosition = Vector3.zero;
            var labeltr = go_tr.FindChild("Label");
            var texturetr = go_tr.FindChild("Texture");
            labeltr.gameObject.SetActive(false);
            moveorder = 0.25f * curnum + wait;
            this.WaitCor(moveorder, () =>
            {
                NGUITools.SetActive(go, true);
                texturetr.GetComponent<LoadTextureFromSA>().SetPath(Utilites.GetMoneyPath(), new MBCallback(this, () =>
                {
                    labeltr.gameObject.SetActive(true);
                    labeltr.GetComponent<UILabel>().text = string.Format("{0}", hardcount);
                    texturetr.gameObject.SetActive(true);
                    ShowItemMove(go, tmMove, poslist[cur]);
                }));
            });

            curnum++;

        }
        if (soft1count > 0 && curnum < poslist.Count)
        {
            int cur = curnum;
            var go = NGUITools.AddChild(itparent, itmodel);
            go_tr = go.transform;
            go_tr.localPosition = Vector3.zero;
            var labeltr = go_tr.FindChild("Label");
            var texturetr = go_tr.FindChild("Texture");
            labeltr.gameObject.SetActive(false);
            moveorder = 0.25f * curnum + wait;
            this.WaitCor(moveorder, () =>
            {
                NGUITools.SetActive(go, true);
                texturetr.GetComponent<LoadTextureFromSA>().SetPath(Utilites.GetSoftPath(SoftType.soft1), new MBCallback(this, () =>
                {
                    labeltr.gameObject.SetActive(true);
                    labeltr.GetComponent<UILabel>().text = string.Format("{0}", soft1count);
                    texturetr.gameObject.SetActive(true);
                    ShowItemMove(go, tmMove, poslist[cur]);
                }));
            });

            curnum++;
        }
        if (soft2count > 0 && curnum < poslist.Count)
        {
            int cur = curnum;
            var go = NGUITools.AddChild(itparent, itmodel);
            go_tr = go.transform;
            go_tr.localPosition = Vector3.zero;
            var labeltr = go_tr.FindChild("Label");
            var texturetr = go_tr.FindChild("Texture");
            labeltr.gameObject.SetActive(false);
            moveorder = 0.25f * curnum + wait;
            this.WaitCor(moveorder, () =>
            {
                NGUITools.SetActive(go, true);
                texturetr.GetComponent<LoadTextureFromSA>().SetPath(Utilites.GetSoftPath(SoftType.soft2), new MBCallback(this, () =>
                {
                    labeltr.gameObject.SetActive(true);
                    labeltr.GetComponent<UILabel>().text = string.Format("{0}", soft2count);
                    texturetr.gameObject.SetActive(true);
                    ShowItemMove(go, tmMove, poslist[cur]);
                }));
            });

            curnum++;
        }
        if (persInfo != null && curnum < poslist.Count)
        {
            int cur = curnum;
            var go = NGUITools.AddChild(itparent, itmodel);
            go_tr = go.transform;
            go_tr.localPosition = Vector3.zero;
            var labeltr = go_tr.FindChild("Label");
            var texturetr = go_tr.FindChild("Texture");
            labeltr.gameObject.SetActive(false);
            moveorder = 0.25f * curnum + wait;
            this.WaitCor(moveorder, () =>
            {
                NGUITools.SetActive(go, true);
                texturetr.GetComponent<LoadTextureFromSA>().SetPath(persInfo.Get128Path(), new MBCallback(this, () =>
                {
                    NGUITools.SetActive(labeltr.gameObject, false);
                    texturetr.gameObject.SetActive(true);
                    ShowItemMove(go, tmMove, poslist[cur]);
                }));
            });

            curnum++;
        }
        this.WaitCor(0.5f + 0.25f * curnum + wait, () =>
        {
            canOpenChest = true;
        });
    }
    /// <summary>
    /// Returns the positions for a row of reward slots at y = 436: centred for 1, at ±175 for 2, at
    /// -205/0/205 for 3. Any other count, including 0 or more than 4, gets the four-slot layout.
    /// </summary>
    List<Vector3> GetFoundItemsPos(int count)
    {
        float posy = 436f;
        List<Vector3> items = new List<Vector3>();
        switch (count)
        {
            case 1:
                items.Add(new Vector3(0, posy));
                break;
            case 2:
                items.Add(new Vector3(-175, posy));
                items.Add(new Vector3(175, posy));
                break;
            case 3:
                items.Add(new Vector3(-205, posy));
                items.Add(new Vector3(0, posy));
                items.Add(new Vector3(205, posy));
                break;
            default:
                items.Add(new Vector3(-280, posy));
                items.Add(new Vector3(-93, posy));
                items.Add(new Vector3(93, posy));
                items.Add(new Vector3(280, posy));
                break;
        }
        return items;
    }
    void ShowItemMove(GameObject go, float tmMove, Vector3 pos)
    {
        TweenPosition tp = TweenPosition.Begin(go, tmMove, pos);
        tp.method = UITweener.Method.EaseInOut;
    }
    #endregion
    /// <summary>
    /// Seconds left on the chest 1 cooldown, floored at 0. For example, an open time of 1000, a
    /// period of 3600 and a current time of 2000 give 2600; a current time past 4600 gives 0.
    /// </summary>
    int GetChest1Timer()
    {
        int left = 0;
        PlayerData pd = TableMgr.instance.player;
        int time_now = Utilites.ToUnix(DateTime.Now);
        int time_open = pd.timeopengotcha1;
        int period = TableMgr.GetOpenSurpriceTimePeriod();
        left = time_open + period - time_now;
        if (left < 0) left = 0;
        return left;
    }
    /// <summary>
    /// Returns the table entry for pers from TableMgr.instance.persarr, or null when pers is none
    /// or that character has reached its max level.
    /// </summary>
    PersInfo GetPersInfo(PersType pers)
    {
        PersInfo persinfo = null;
        if (pers != PersType.none)
        {
            var pi = TableMgr.instance.persarr.Find((el) => el.pers == pers);
            var persdata = TableMgr.GetPersData(pers);
            if (!persdata.ismaxlevel)
            {
                persinfo = pi;
            }
        }
        return persinfo;
    }
    /// <summary>
    /// Does nothing while a video is pending. Otherwise, if a character was won from chest 2 and
    /// the window is shown, it opens the PersNew window for it before the base close runs.
    /// </summary>
    protected override void CloseWindow()
    {
        if (!canCloseWindow) return;
        if (isShow && lastBuyPers != PersType.none)
        {
            var go = WindowsMgr.CreateWindowGO<PersNew>();
            go.GetComponent<PersNew>().pers = lastBuyPers;
            WindowsMgr.ActiveWindow(go);
        }
        base.CloseWindow();
    }
    /// <summary>
    /// Raised by FyberMgr when the video grants its reward; it only records the fact for
    /// OnVideoClosed.
    /// </summary>
    void OnVideoReward()
    {
        showreward = true;
    }
    /// <summary>
    /// After a 0.3 s delay, closing is allowed again. If the reward was granted, chest 1 is opened
    /// and the flag is cleared so the next video can be requested.
    /// </summary>
    void OnVideoClosed()
    {
        float delay = 0.3f;
        Debug.Log("Surprice OnVideoClosed");
        if (showreward)
        {
            this.WaitCor(delay, () =>
            {
                showreward = false;
                canCloseWindow = true;
                OpenChest1();
            });

        }
        else
        {
            this.WaitCor(delay, () =>
            {
                canCloseWindow = true;
            });
        }
    }
    /// <summary>
    /// The static FyberMgr events are subscribed here and removed in OnDisable, so only an enabled
    /// window receives video callbacks and re-enabling doesn't add duplicate handlers.
    /// </summary>
    protected override void OnEnable()
    {
        FyberMgr.onVideoReward += OnVideoReward;
        FyberMgr.onVideoClosed += OnVideoClosed;
        base.OnEnable();
    }
    protected override void OnDisable()
    {
        FyberMgr.onVideoReward -= OnVideoReward;
        FyberMgr.onVideoClosed -= OnVideoClosed;
        base.OnDisable();
    }
}
