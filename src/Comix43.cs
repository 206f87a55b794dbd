/*
 * Stages a comic screen with two characters and a portal. Decore hides both characters and sets up
 * a figure under _Water, the base with sky, portal and elixir-flow effects, water, a bobbing canoe
 * and trees. ComixActionCor fades in the first character, runs the elixir flow and swaps the
 * portal effects. It then fades the second character in while the _Water figure fades out, shows
 * one balloon and enables the comic button. ComixGoNextScreen steps levelComix down on debounced
 * button hits.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Comix43 : BaseComix {

    private GameObject pers1;
    private GameObject pers2;
    private GameObject base1; 
    private GameObject chain;
    private GameObject pers2b;
    private GameObject water1;

    private GameObject base1SkyFX;
    private GameObject pers1FX;
    private GameObject pers2FX;
    private GameObject chainFX;
    private GameObject portalDisabledFX;
    private GameObject portalEnabledFX;
    private GameObject elixirFlowFX;

    //SoundParams
    private AudioClip persAppearance;
    private AudioClip chainCreak;

    /// <summary>
    /// Time.time of the last handled button hit, used by the 0.3 s gate in ComixGoNextScreen.
    /// </summary>
    private float timeBtnHit;

    protected override void SetSettings()
    {
        backName = "Comix43";
        base.SetSettings();

        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
        chainCreak = Resources.Load("Audio/Comix/chainCreak") as AudioClip;
    }

    protected override void Decore()
    {
        base.Decore();
        // SOUND ------------------------
        Sound.PlayMusic("intro1");
        // SOUND ------------------------

        EnableAllChild(false);

        // pers2b starts visible. ComixActionCor fades it from 1 to 0 at the same moment pers2
        // fades in, so one figure hands over to the other.
        pers2b = bodytr.FindChild("_Water/pers2b").gameObject;
        pers2b.SetActive(true);
        FXWater("ComixBody/_Water/pers2b","Loc01_PortalPers", 1, 1, 1, false, 0, 0, 0);

        pers1 = bodytr.FindChild("pers1").gameObject;
        pers1.SetActive(true);
        pers1FX = FXPrefab("Comix/PersAppeared", pers1.transform, 0, 0, 50);
        // Alpha is set to 0 at once, so the character stays hidden until ComixActionCor fades it
        // to 1 over durationCadr.
        pers1.transform.MoveAlphaVertex(0, 0);
        
        pers2 = bodytr.FindChild("pers2").gameObject;
        pers2.SetActive(true);
        pers2FX = FXPrefab("Comix/PersAppeared", pers2.transform, 0, 0, 50);
        pers2.transform.MoveAlphaVertex (0, 0);
        
        // The bob is set up while pers2 is still invisible: from its current position to 8 units
        // lower, 2.2 s per leg. It is already moving when it fades in.
        TweenPosition tp = TweenPosition.Begin(pers2, 2.2f, 0);
        tp.method = UITweener.Method.EaseInOut;
        tp.style = UITweener.Style.PingPong;
        tp.from = new Vector3(pers2.transform.localPosition.x , pers2.transform.localPosition.y, pers2.transform.localPosition.z);
        tp.to = new Vector3(pers2.transform.localPosition.x,pers2.transform.localPosition.y - 8, pers2.transform.localPosition.z);

        base1 = FindGO("base1", true);
        BaseWide1820(base1);
        base1.transform.SetLocalZ(1200);
        base1SkyFX = FXPrefab("Comix/C02/Base1Sky", base1.transform, 0, 0, 800);

        // Both portal effects share one offset on base1. The coroutine starts the enabled one with
        // a long value and the disabled one with 0.1 at the same moment.
        portalDisabledFX = FXPrefab("Comix/C05/Portal_Disabled", base1.transform, -8, 37, -100);
        portalEnabledFX = FXPrefab("Comix/C05/Portal_Enabled", base1.transform, -8, 37, -100);
        elixirFlowFX = FXPrefab("Comix/C05/ElixirFlow", base1.transform, 0, 0, -600);

        // water1 holds the child named water2, and the FXWater path names that same child.
        water1 = bodytr.FindChild("water2").gameObject;
        water1.SetActive(true);
        water1.transform.SetLocalZ(1300);
        FXWater("ComixBody/water2", "Loc03_Water1", 1, 1, 1, false, 0, 0, 0);

        GameObject kanoe = bodytr.FindChild("kanoe").gameObject;
        kanoe.SetActive(true);
        
        // The canoe bobs between 4 units above its current height and that height, 2.2 s per leg.
        TweenPosition tpR = TweenPosition.Begin(kanoe, 2.2f, 0);
        tpR.method = UITweener.Method.EaseInOut;
        tpR.style = UITweener.Style.PingPong;
        tpR.from = new Vector3(kanoe.transform.localPosition.x , kanoe.transform.localPosition.y + 4, kanoe.transform.localPosition.z);
        tpR.to = new Vector3(kanoe.transform.localPosition.x,kanoe.transform.localPosition.y, kanoe.transform.localPosition.z);

        GameObject portal = bodytr.FindChild("portal").gameObject;
        portal.SetActive(true);
        // TREES ---------------------------
        CreateGrass("tree2", "tree", 778,	-330,	630,	0,		1,  	1,   0);
        CreateGrass("tree3", "tree", 725,	-182,	650,	65,		-0.9f,  0.9f,0.4f);
        CreateGrass("tree4", "tree", -755,	-200,	650,	-20,	-0.9f,  0.9f,0.2f);
        CreateGrass("tree5", "tree", -717,	-334,	630,	17,		-1,  	1,   0.6f);
        CreateGrass("tree6", "tree", 376,	-420,	660,	9,		0.9f,  	0.9f,0.2f);
        CreateGrass("tree7", "tree", -54,	-436,	670,	-3,		0.9f,   0.9f,0.7f);
        CreateGrass("tree8", "tree", -312,  -467,	680,    -36,	0.9f,   0.9f,0.3f);
    }

    void ComixGoNextScreen()
    {
        if (Time.time - timeBtnHit > 0.3f)
        {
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
            timeBtnHit = Time.time;
        }
    }

    protected override IEnumerator ComixActionCor()
    {
        float duration = durationCadr;

        // The appearance sound plays once after beforeFirstCadr, then again with pers1's effect
        // one frame gap later.
        yield return new WaitForSeconds(beforeFirstCadr);
        Sound.PlaySound(persAppearance);

        yield return new WaitForSeconds(beforeNextCadr);

        //APPEARANCE OF PERS
        pers1FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);
        pers1.transform.MoveAlphaVertex(0, 1, duration);
        yield return new WaitForSeconds(beforeNextCadr);
        elixirFlowFX.SendMessage("StartEmit1", 2.4f);
        // Adds 2.6 s to the usual frame gap between starting the elixir flow and switching the
        // portal effects.
        yield return new WaitForSeconds(beforeNextCadr+2.6f);
        portalEnabledFX.SendMessage("StartEmit1", 999990.8f);
        portalDisabledFX.SendMessage("StartEmit1", 0.1f);
        //APPEARANCE OF PERS 2

        yield return new WaitForSeconds(beforeNextCadr);
        pers2FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);
        // pers2 fades in and pers2b fades out over the same duration, so their alphas cross at the
        // midpoint.
        pers2.transform.MoveAlphaVertex(0, 1, duration);
        pers2b.transform.MoveAlpha(1, 0, duration);
        // The extra 0.4 s after the fades begin delays the balloon below.
        yield return new WaitForSeconds(beforeNextCadr+0.4f);

        //SPEECH BALLON 1
        console.C_ComixBaloon(196,320,632,354,"comix43_1","BR");

        yield return new WaitForSeconds(beforeNextCadr);

        // Enabled last, after the balloon and one more frame gap.
        EnableComixBtn(true);
    }
}
