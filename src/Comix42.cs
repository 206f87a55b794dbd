/*
 * Stages one comic screen. SetSettings picks the back screen name and loads the appearance sound.
 * Decore builds the scene: a small, offset character carrying two hand anchors and a chain, the
 * base with its sky and two more effects, water, a bobbing canoe and trees. ComixActionCor grows
 * the character into place, shows one speech balloon, swings both hands in while lifting the
 * chain, starts a vertical bob and enables the comic button. ComixGoNextScreen steps levelComix
 * down on button hits, debounced through timeBtnHit.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Comix42 : BaseComix {

    private GameObject base1; 
    private GameObject hand;
    private GameObject handAnchor;
    private GameObject hand2;
    private GameObject handAnchor2;
    private GameObject persBody;
    private GameObject pers3FX;
    private GameObject chain;
    private GameObject base1FX;
    private GameObject base1FX2;
    private GameObject base1SkyFX;
    private GameObject glintsFX;

    //SoundParams
    private AudioClip persAppearance;

    /// <summary>
    /// Time.time of the last handled button hit. It starts at 0, so any hit after the first 0.3 s
    /// of play passes the gate.
    /// </summary>
    private float timeBtnHit;

    protected override void SetSettings()
    {
        // Assigned before base.SetSettings so the base runs with this screen's back name already
        // set.
        backName = "Comix43";
        base.SetSettings();
        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
    }

    protected override void Decore()
    {
        base.Decore();
        // SOUND ------------------------
        Sound.PlayMusic("intro2");
        // SOUND ------------------------

        EnableAllChild(false);

        // PERS BODY ------------------------------
        persBody = bodytr.FindChild("pers3").gameObject;
        persBody.SetActive(true);
        pers3FX = FXPrefab("Comix/PersAppeared2", persBody.transform, -65, 0, 50);

        // The chain and its glint effect are set up in bodytr space, then the chain is moved under
        // persBody so it moves and scales with the character. Its final local position
        // (-11,-221,-20) is the start point of the chain tween in ComixActionCor.
        chain = bodytr.FindChild("bonus_honey").gameObject;
        chain.SetActive(true);
        chain.transform.localPosition = new Vector3(-68, -640, 850);
        glintsFX = FXPrefab("Comix/C39/Glints", chain.transform, 1, 22,-50); 
        chain.transform.parent = persBody.transform;
        chain.transform.localPosition = new Vector3(-11, -221, -20);

        // The anchor acts as a pivot. The hand is offset inside it, so rotating the anchor swings
        // the hand around the anchor's origin rather than the hand's own centre; ComixActionCor
        // turns it from 40 to 0 degrees.
        handAnchor = new GameObject();
        handAnchor.transform.parent = bodytr;
        handAnchor.name = "handAnchor";

        hand = bodytr.FindChild("hand").gameObject;
        hand.SetActive(true);
        hand.transform.parent = handAnchor.transform;
        hand.transform.localPosition = new Vector3(-141, -16,1400);
        
        handAnchor.transform.parent = persBody.transform;
        handAnchor.transform.SetLocalX(240);
        handAnchor.transform.SetLocalY(2);
        handAnchor.transform.localEulerAngles = new Vector3(0, 0, 40);

        handAnchor2 = new GameObject();
        handAnchor2.transform.parent = bodytr;
        handAnchor2.name = "handAnchor2";

        // Cloned from the hand already set up, then given its own anchor. The -0.9 X scale mirrors
        // it, and its anchor starts at -40 degrees, the mirror of the first anchor's 40.
        hand2 = Instantiate<GameObject>(hand);
        hand2.SetActive(true);
        hand2.transform.parent = handAnchor2.transform;
        hand2.transform.localPosition = new Vector3(133, 5, 1440);
        hand2.transform.localScale = new Vector3(-0.9f, 1, 1);

        handAnchor2.transform.parent = persBody.transform;
        handAnchor2.transform.SetLocalX(-224);
        handAnchor2.transform.SetLocalY(-72);
        handAnchor2.transform.localEulerAngles = new Vector3(0, 0, -40);

        // Start state for the entrance: a third-size character up and to the left, which
        // ComixActionCor tweens to (5,-127,870) at scale 1 over 2 s.
        persBody.transform.localPosition = new Vector3(-171, 201, 870);
        persBody.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        // PERS BODY ------------------------------
        
        // BASE ----------------------------
        base1 = FindGO("base1", true);
        BaseWide1820(base1);
        base1.transform.SetLocalZ(1200);
        base1SkyFX = FXPrefab("Comix/C02/Base1Sky", base1.transform, 0, 0, 800);
        base1FX = FXPrefab("LocFX/Loc06Torch", base1.transform, -270, 147, -30);
        base1FX2 = FXPrefab("LocFX/Loc06Torch", base1.transform, -246, 147, -30);
        // WATER -> KANOE -------------------------
        GameObject water2 = bodytr.FindChild("water2").gameObject;
        water2.SetActive(true);
        water2.transform.SetLocalZ(1300);
        FXWater("ComixBody/water2", "Loc03_Water1", 1, 1, 1, false, 0, 0, 0);

        GameObject kanoe = bodytr.FindChild("kanoe").gameObject;
        kanoe.SetActive(true);
        
        // Ping-pongs between 4 units above the canoe's current height and that height, so it bobs
        // 4 units on each 2.2 s leg.
        TweenPosition tp = TweenPosition.Begin(kanoe, 2.2f, 0);
        tp.method = UITweener.Method.EaseInOut;
        tp.style = UITweener.Style.PingPong;
        tp.from = new Vector3(kanoe.transform.localPosition.x , kanoe.transform.localPosition.y + 4, kanoe.transform.localPosition.z);
        tp.to = new Vector3(kanoe.transform.localPosition.x,kanoe.transform.localPosition.y, kanoe.transform.localPosition.z);

        // TREES ---------------------------
        CreateGrass("tree2", "tree", 778,	-330,	630,	0,		1,  	1,   0);
        CreateGrass("tree3", "tree", 725,	-182,	650,	65,		-0.9f,  0.9f,0.4f);
        CreateGrass("tree4", "tree", -755,	-200,	650,	-20,	-0.9f,  0.9f,0.2f);
        CreateGrass("tree5", "tree", -717,	-334,	630,	17,		-1,  	1,   0.6f);
        CreateGrass("tree6", "tree", 376,	-420,	660,	9,		0.9f,  	0.9f,0.2f);
        CreateGrass("tree7", "tree", -54,	-436,	670,	-3,		0.9f,   0.9f,0.7f);
        CreateGrass("tree8", "tree", -312,  -467,	680,    -36,	0.9f,   0.9f,0.3f);
    }

    protected override IEnumerator ComixActionCor()
    {
        float duration = durationCadr;

        yield return new WaitForSeconds(beforeNextCadr);

        //APPEARANCE OF PERS
        pers3FX.SendMessage("StartEmit1", 9999991f);
        Sound.PlaySound(persAppearance);
        persBody.transform.DOLocalMove(new Vector3(5, -127, 870), 2).SetEase(Ease.InOutSine);
        persBody.transform.DOScale(new Vector3(1,1,1), 2).SetEase(Ease.InOutSine);
        // The extra 2 s lets the two 2-second entrance tweens finish before the balloon, as long
        // as beforeText is not negative.
        yield return new WaitForSeconds(beforeText+2);

        //SPEECH BALLON 1
        console.C_ComixBaloon(4,622,792,246,"comix42_1","CC");
        yield return new WaitForSeconds(beforeNextCadr);

        //RABOCHKA RUKI ETC 
        TweenRotation tp = TweenRotation.Begin(handAnchor, 0.8f, 0);
        tp.method = UITweener.Method.EaseInOut;
        tp.style = UITweener.Style.Once;
        tp.from = new Vector3(0, 0, 40);
        tp.to = new Vector3(0,0,0);

        tp = TweenRotation.Begin(handAnchor2, 0.8f, 0);
        tp.method = UITweener.Method.EaseInOut;
        tp.style = UITweener.Style.Once;
        tp.from = new Vector3(0, 0, -40);
        tp.to = new Vector3(0, 0, 0);

        // The chain rises from its Decore position to (-20,-2,-20), a 219-unit lift, in step with
        // the hands.
        TweenPosition tp2 = TweenPosition.Begin(chain, 0.8f, 0);
        tp2.method = UITweener.Method.EaseInOut;
        tp2.style = UITweener.Style.Once;
        tp2.from = new Vector3(-11, -221, -20);
        tp2.to = new Vector3(-20, -2, -20);

        // Read after the entrance move has finished, so from is (5,-127,870) and to is 8 units
        // lower. The character bobs 8 units on each 2.2 s leg.
        TweenPosition tp3 = TweenPosition.Begin(persBody, 2.2f, 0);
        tp3.method = UITweener.Method.EaseInOut;
        tp3.style = UITweener.Style.PingPong;
        tp3.from = new Vector3(persBody.transform.localPosition.x , persBody.transform.localPosition.y, persBody.transform.localPosition.z);
        tp3.to = new Vector3(persBody.transform.localPosition.x, persBody.transform.localPosition.y - 8, persBody.transform.localPosition.z);

        glintsFX.SendMessage("StartEmit1", 999990.6f);

        yield return new WaitForSeconds(beforeNextCadr);

        // Last step, once every tween and balloon above has been started.
        EnableComixBtn(true);
    }

    void ComixGoNextScreen()
    {
        // Debounce: a hit is handled only if more than 0.3 s has passed since the last handled
        // one. For example, with a hit handled at 5.0, a hit at 5.2 is ignored and one at 5.35 is
        // handled.
        if (Time.time - timeBtnHit > 0.3f)
        {
            // Level 3 swaps the running coroutine for ComixActionCor2 and drops straight to 0.
            // Levels 2 and 1 each step down by one, and any other value is left as is.
            switch (levelComix)
            {
                case 3:
                    StopCoroutine("ComixActionCor");
                    StartCoroutine("ComixActionCor2");
                    levelComix = 0;
                    break;
                case 2:
                    levelComix = 1;
                    break;
                case 1:
                    levelComix = 0;
                    break;
            }
            // Updated only inside the gate, so ignored hits don't extend the wait.
            timeBtnHit = Time.time;
        }
    }
}
