/*
 * Plays a two-screen intro comic, built from child objects of the comic body that Decore looks up,
 * reparents, hides and sets up with effects and idle tweens. ComixActionCor then plays the first
 * screen: two characters appear and a flying elixir passes from one to the other. When
 * ComixGoNextScreen runs while levelComix is 3, it stops that coroutine and starts
 * ComixActionCor2. The second screen breaks the mirror, brings in the water figures and the
 * portal, and hands the elixir to the third character. Both sequences rely on the objects and
 * effect handles stored by Decore, so Decore must run before either coroutine.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Comix01 : BaseComix {
    #region var
    /// <summary>
    /// Scene objects found in Decore. Several are reparented there (cracks and mirror under base1,
    /// elixirs under their characters), so later tweens on the parent also move them.
    /// </summary>
    GameObject pers1elexir;
    GameObject pers1;
    GameObject pers2elexir ;
    GameObject pers2 ;
    GameObject pers2b ;
    GameObject pers3elexir;
    GameObject pers3 ;
    GameObject pers3b;
    GameObject mirror ;
    GameObject mirrorCrack1 ; 
    GameObject mirrorCrack2 ;
    GameObject mirrorCrack3 ;
    GameObject mirrorCrack4 ;
    GameObject mirrorCrack5 ; 
    GameObject base1 ;
    GameObject base1Left ;
    GameObject base1Right ;
    GameObject base2 ;
    GameObject elexirFly;
    GameObject portal;
    GameObject portalMagic;

    /// <summary>
    /// Effect instances created by FXPrefab in Decore and driven later through
    /// SendMessage("StartEmit1", ...); the three base1Sky children are looked up inside the
    /// Base1Sky instance so they can be faded separately.
    /// </summary>
    GameObject pers1FX1;
    GameObject pers1FX2;
    GameObject pers2FX1;
    GameObject portalFX;
    GameObject pers3FX;
    GameObject mirrorFX;
    GameObject crowFX;
    GameObject base1SkyFX;
    GameObject base1SkyFXsky1 ;
    GameObject base1SkyFXrainbow;
    GameObject base1SkyFXsky2;
    GameObject pers1elexirFX;
    GameObject pers3elexirFX;
    GameObject elexirBottle;


    /// <summary>
    /// Clips loaded in SetSettings; Resources.Load with an as-cast leaves a field null if the asset
    /// is missing or is not an AudioClip.
    /// </summary>
    AudioClip persAppearance;
    AudioClip persAppearanceOut;
    AudioClip giveUp;
    AudioClip mirrorBroken;
    AudioClip glassCrack;
    AudioClip crowFlying2;
    AudioClip crow1;
    #endregion

    #region 
    /// <summary>
    /// Assigns backName before the base call, so any use of it inside base.SetSettings already sees
    /// this comic's name.
    /// </summary>
    protected override void SetSettings()
    {
        backName = "Comix01";
        base.SetSettings();
        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
        persAppearanceOut = Resources.Load("Audio/Comix/persAppearanceOut") as AudioClip;
        giveUp = Resources.Load("Audio/Comix/giveUp") as AudioClip;
        mirrorBroken = Resources.Load("Audio/Comix/mirrorBroken") as AudioClip;
        glassCrack = Resources.Load("Audio/Comix/glassCrack") as AudioClip;
        crowFlying2 = Resources.Load("Audio/Comix/crowFlying2") as AudioClip;
        crow1 = Resources.Load("Audio/Comix/crow1") as AudioClip;
    }

    #region INTRO
    /// <summary>
    /// Time of the last accepted press in ComixGoNextScreen, used to ignore presses that come less
    /// than 0.3 s after it.
    /// </summary>
    float timeBtnHit;
    /// <summary>
    /// Builds the scene: finds and reparents objects, hides most of them, assigns depths, attaches
    /// effects and starts looping tweens. The later coroutines assume every object found here
    /// exists.
    /// </summary>
    protected override void Decore()
    {
        base.Decore();
        Sound.PlayMusic("intro1");
        // intro2 is only prepared here; ComixActionCor2 switches to it when the first character
        // leaves.
        Sound.PrepareMusic("intro2");

        // Arms ComixGoNextScreen so that the first accepted press skips to the second screen.
        levelComix = 3;
        
        pers1elexir = bodytr.Find("pers1elexir").gameObject;
        pers1 = bodytr.Find("pers1").gameObject;
        pers2elexir = bodytr.Find("pers2elexir").gameObject;
        pers2 = bodytr.Find("pers2").gameObject;
        // pers2b and pers3b are moved out of _Water to sit directly under the body; the FXWater
        // paths below depend on this.
        pers2b = bodytr.Find("_Water/pers2b").gameObject;
        pers2b.transform.parent = bodytr;
        pers3elexir = bodytr.Find("pers3elexir").gameObject;
        pers3 = bodytr.Find("pers3").gameObject;
        pers3b = bodytr.Find("_Water/pers3b").gameObject;
        pers3b.transform.parent = bodytr;
        elexirFly = bodytr.Find("elexirFly").gameObject;
        mirror = bodytr.Find("mirror").gameObject;
        mirrorCrack1 = bodytr.Find("mirrorCrack1").gameObject;
        mirrorCrack2 = bodytr.Find("mirrorCrack2").gameObject;
        mirrorCrack3 = bodytr.Find("mirrorCrack3").gameObject;
        mirrorCrack4 = bodytr.Find("mirrorCrack4").gameObject;
        mirrorCrack5 = bodytr.Find("mirrorCrack5").gameObject;
        base1 = bodytr.Find("base1").gameObject;
        // base1Left and base1Right are kept so ComixActionCor2 can fade them together with base1.
        BaseWide1820(base1, out base1Left, out base1Right);
        base2 = bodytr.Find("base2").gameObject;
        BaseWide1820(base2);
        portal = bodytr.Find("portal").gameObject;
        portalMagic = bodytr.Find("portalMagic").gameObject;
        // Loops portalMagic through a full 0 to 360 degree turn on z every 3.5 s; it keeps turning
        // while hidden and is seen once ComixActionCor2 activates it.
        TweenRotation tweenRot1 = UITweener.Begin<TweenRotation>(portalMagic, 3.5f);
        tweenRot1.style = UITweener.Style.Loop;
        tweenRot1.from = new Vector3(0, 0, 0);
        tweenRot1.to = new Vector3(0, 0, 360);

        // Parenting the mirror and cracks to base1 makes them follow base1's move and scale in
        // ComixActionCor2, to (408, 55) at scale 1.45.
        mirror.transform.parent = base1.transform;

        mirrorCrack1.transform.parent = base1.transform;
        mirrorCrack2.transform.parent = base1.transform;
        mirrorCrack3.transform.parent = base1.transform;
        mirrorCrack4.transform.parent = base1.transform;
        mirrorCrack5.transform.parent = base1.transform;
        // Each crack is called with both alpha values 0, so it starts invisible and fades in one
        // by one during the second screen.
        mirrorCrack1.transform.MoveAlphaVertex(0f, 0f);
        mirrorCrack2.transform.MoveAlphaVertex(0f, 0f);
        mirrorCrack3.transform.MoveAlphaVertex(0f, 0f);
        mirrorCrack4.transform.MoveAlphaVertex(0f, 0f);
        mirrorCrack5.transform.MoveAlphaVertex(0f, 0f);

        pers2elexir.transform.parent = pers2.transform;
        pers3elexir.transform.parent = pers3.transform;

        pers1elexir.transform.MoveAlphaVertex(0f, 0f);
        pers1.transform.MoveAlphaVertex(0f, 0f);
        pers2elexir.transform.MoveAlphaVertex(0f, 0f);
        pers2.transform.MoveAlphaVertex(0f, 0f);
        pers3elexir.transform.MoveAlphaVertex(0f, 0f);

        // These paths match the hierarchy after the reparenting above (pers2b and pers3b under the
        // body, mirror under base1), so these calls must stay after it.
        FXWater("ComixBody/pers2b", "Loc01_PortalPers");
        FXWater("ComixBody/pers3b", "Loc01_PortalPers");
        FXWater("ComixBody/base1/mirror", "Comix01_Mirror");


        pers3b.transform.MoveAlpha(0f, 0f);
        pers2b.transform.MoveAlpha(0f, 0f);
        pers3b.SetActive(false);
        pers2b.SetActive(false);
        pers3elexir.SetActive(false);
        base2.SetActive(false);
        elexirFly.SetActive(false);
        portal.SetActive(false);
        portalMagic.SetActive(false);
        // Separate z depths keep the layers apart: base2 2000, portalMagic 1800, pers3b 1700,
        // pers2b 1600, portal 1500, pers3 1200, base1 1000; the mirror's 10 is local to base1.
        base2.transform.SetLocalZ(2000);
        portalMagic.transform.SetLocalZ(1800);
        pers2b.transform.SetLocalZ(1600);
        pers3b.transform.SetLocalZ(1700);
        portal.transform.SetLocalZ(1500);
        base1.transform.SetLocalZ(1000);
        mirror.transform.SetLocalZ(10);

        portal.transform.MoveAlphaVertex(0f, 0f);
        // Ping-pongs the portal between its start y minus 4 and plus 4, an 8-unit bob taking 2 s
        // each way, eased in and out.
        TweenPosition tweenPos0 = UITweener.Begin<TweenPosition>(portal, 2f);
        tweenPos0.method = UITweener.Method.EaseInOut;
        tweenPos0.style = UITweener.Style.PingPong;
        tweenPos0.from = new Vector3(portal.transform.localPosition.x, portal.transform.localPosition.y - 4f,
                portal.transform.localPosition.z);
        tweenPos0.to = new Vector3(portal.transform.localPosition.x, portal.transform.localPosition.y + 4f,
                portal.transform.localPosition.z);

        // pers3 is placed first, because the tween range below is read from this position: y goes
        // between 118 and 110 every 2.2 s.
        pers3.transform.localPosition = new Vector3(202f, 110f, 1200f);
        TweenPosition tweenPos1 = UITweener.Begin<TweenPosition>(pers3, 2.2f);
        tweenPos1.method = UITweener.Method.EaseInOut;
        tweenPos1.style = UITweener.Style.PingPong;
        tweenPos1.from = new Vector3(pers3.transform.localPosition.x, pers3.transform.localPosition.y + 8f,
                pers3.transform.localPosition.z);
        tweenPos1.to = new Vector3(pers3.transform.localPosition.x, pers3.transform.localPosition.y,
                pers3.transform.localPosition.z);
        // Deactivated after its tween is set up; the tween does not update until ComixActionCor2
        // activates pers3.
        pers3.SetActive(false);
        pers1FX1 = FXPrefab("Comix/PersAppeared", pers1.transform, 0f, 0f, -30f);
        pers1elexirFX = FXPrefab("Comix/CircleGreen", pers1elexir.transform, 0f, 0f, -30f);
        pers2FX1 = FXPrefab("Comix/PersAppeared", pers2.transform, 0f, 0f, -30f);
        portalFX = FXPrefab("Comix/C01/PortalRing", portal.transform, 0f, 0f, -30f);
        pers3FX = FXPrefab("Comix/PersAppeared2", pers3.transform, 0f, 0f, 30f);
        crowFX = FXPrefab("Comix/C01/CrowFlow01", mirror.transform, 0f, 0f, -300f);
        // This bottle effect is offset (-105, -108) under pers2, which places it apart from
        // pers2's centre.
        elexirBottle = FXPrefab("Comix/elexirBottle", pers2.transform, -105f, -108f, -60f);
        pers3elexirFX = FXPrefab("Comix/elexirBottle", pers3elexir.transform, 0f, 0f, -60f);
        mirrorFX = FXPrefab("Comix/C01/MirrorCrack", mirror.transform, 0f, 0f, -60f);

        // Base1Sky is parented to base1, so the sky layers move and scale with it and are faded
        // out before base1 itself.
        base1SkyFX = FXPrefab("Comix/C01/Base1Sky", base1.transform, 0f, 0f, 0f);
        base1SkyFXsky1 = base1SkyFX.transform.Find("Sky").gameObject;
        base1SkyFXrainbow = base1SkyFX.transform.Find("Rainbow").gameObject;
        base1SkyFXsky2 = base1SkyFX.transform.Find("Sky2").gameObject;

    }
    /// <summary>
    /// Advances the comic on a press, at most once every 0.3 s. For example, presses at 1.0 s and
    /// 1.2 s: the second is ignored because 0.2 is not over 0.3. A press before 0.3 s of game time
    /// is also ignored, since timeBtnHit starts at 0.
    /// </summary>
    void ComixGoNextScreen()
    {
        if (Time.time - timeBtnHit > 0.3f)
        {
            switch (levelComix)
            {
                // From 3 it stops the first screen, starting the second by name, and drops
                // straight to 0. Values 2 and 1 only count down, and 0 or any other value leaves
                // the state unchanged.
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
            // Updated only for an accepted press, so ignored presses do not push the window
            // further back.
            timeBtnHit = Time.time;
        }
    }
/// <summary>
/// First screen: pers2, then pers1 with the elixir, appear with sound and effects; a balloon is
/// shown, and elixirFly carries the elixir over. All pacing comes from the base timing values.
/// </summary>
protected override IEnumerator ComixActionCor()
    {
        TableMgr.SendDTDTips(4);
        float duration = durationCadr;
        yield return new WaitForSeconds(beforeFirstCadr);
        Sound.PlaySound(persAppearance);
        pers2FX1.SendMessage("StartEmit1", 0.8f);
        yield return new WaitForSeconds(beforeFirstCadr);
        pers2.transform.MoveAlphaVertex(0f, 1f, duration);
        yield return new WaitForSeconds(beforeNextCadr);
        pers1FX1.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);
        pers1.transform.MoveAlphaVertex(0f, 1f, duration);
        pers1elexir.transform.MoveAlphaVertex(0f, 1f, duration);
        yield return new WaitForSeconds(beforeText);
        console.C_ComixBaloon(-144f, 230f, 576f, 310f, "comix01_1", "BB");
        yield return new WaitForSeconds(beforeText + beforeNextCadr);
        // elexirFly takes over from pers1elexir: it is placed at (-56, -114) rotated 13 degrees at
        // scale 0.664, and fades in while pers1elexir fades out.
        elexirFly.SetActive(true);
        elexirFly.transform.localPosition = new Vector3(-56f, -114f, 720f);
        elexirFly.transform.localEulerAngles = new Vector3(0, 0, 13);
        elexirFly.transform.localScale = new Vector3(0.664f, 0.664f, 0.664f);
        elexirFly.transform.MoveAlphaVertex(0f, 1f, duration);
        pers1elexir.transform.MoveAlphaVertex(1f, 0f, duration);
        pers1elexirFX.SendMessage("StartEmit1", 0.1f);
        yield return new WaitForSeconds(duration + beforeNextCadr);
        // Over 1 s the elixir flies to (138.3, -107.8), grows to 0.8754 and turns to -8.52
        // degrees, all with InOutSine.
        elexirFly.transform.DOLocalMove(new Vector3(138.3f, -107.8f, 720f), 1f).SetEase(Ease.InOutSine);
        float scale = 0.8754f;
        elexirFly.transform.DOScale(new Vector3(scale, scale, scale), 1f).SetEase(Ease.InOutSine);
        elexirFly.transform.DORotate(new Vector3(0, 0, -8.52f), 1f).SetEase(Ease.InOutSine);
        Sound.PlaySound(giveUp);
        yield return new WaitForSeconds(beforeText + beforeNextCadr);
        // Hands off to pers2elexir, which fades in as elexirFly fades out.
        elexirFly.transform.MoveAlphaVertex(1f, 0f, duration);
        pers2elexir.transform.MoveAlphaVertex(0f, 1f, duration);
        elexirBottle.SendMessage("StartEmit1", 0.8f);
        yield return new WaitForSeconds(beforeFinish);
        // Hidden objects are deactivated at the end so nothing is left behind before the button is
        // enabled again.
        pers1elexir.SetActive(false);
        elexirFly.SetActive(false);
        EnableComixBtn(true);
    }
    /// <summary>
    /// Second screen, started from ComixGoNextScreen: pers1 leaves, the camera-like zoom on base1
    /// and pers2, the mirror cracks and breaks, the water figures and crows appear, and the scene
    /// switches to the portal, where pers2 passes the elixir to pers3.
    /// </summary>
    IEnumerator ComixActionCor2()
    {
        TableMgr.SendDTDTips(5);
        float duration = durationCadr;
        yield return new WaitForSeconds(beforeFirstCadr);
        // Removes the balloon using the same key as in ComixActionCor. Deactivating the flying and
        // pers1 elixirs covers a skip in mid-hand-off, where the first coroutine was stopped with
        // them still visible.
        console.D_ComixBaloon("comix01_1");
        elexirFly.SetActive(false);
        pers1elexir.SetActive(false);
        yield return new WaitForSeconds(beforeNextCadr);
        pers1FX1.SendMessage("StartEmit1", 1f);
        Sound.PlaySound(persAppearanceOut);
        yield return new WaitForSeconds(beforeNextCadr);
        pers1.transform.MoveAlphaVertex(1f, 0f, duration * 2f);
        Sound.PlayMusic("intro2");

        yield return new WaitForSeconds(beforeNextCadr);
        // Both tweens last 2 s; the wait below is 2 s plus the usual gap, so the cracks start
        // after the zoom ends.
        base1.transform.DOLocalMove(new Vector3(408, 55, 1000), 2f).SetEase(Ease.InOutSine);
        var scale = 1.45f;
        base1.transform.DOScale(new Vector3(scale, scale, scale), 2f).SetEase(Ease.InOutSine);
        pers2.transform.DOLocalMove(new Vector3(260, -26, 810), 2f).SetEase(Ease.InOutSine);
        scale = 1.195f;
        pers2.transform.DOScale(new Vector3(scale, scale, scale), 2f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(2f + beforeNextCadr);
        // Cracks appear with shrinking gaps of 0.12, 0.1, 0.08 and 0.06 s, each fading in over 0.1
        // s with its own crack sound.
        mirrorCrack1.transform.MoveAlphaVertex(0f, 1f, 0.1f);
        Sound.PlaySound(glassCrack);
        yield return new WaitForSeconds(0.12f);
        mirrorCrack2.transform.MoveAlphaVertex(0f, 1f, 0.1f);
        Sound.PlaySound(glassCrack);
        yield return new WaitForSeconds(0.1f);
        mirrorCrack3.transform.MoveAlphaVertex(0f, 1f, 0.1f);
        Sound.PlaySound(glassCrack);
        yield return new WaitForSeconds(0.08f);
        mirrorCrack4.transform.MoveAlphaVertex(0f, 1f, 0.1f);
        Sound.PlaySound(glassCrack);
        yield return new WaitForSeconds(0.06f);
        mirrorCrack5.transform.MoveAlphaVertex(0f, 1f, 0.1f);
        Sound.PlaySound(glassCrack);
        yield return new WaitForSeconds(beforeNextCadr);
        // The mirror and all five cracks fade together, and the break effect and sound play at the
        // same moment.
        mirror.transform.MoveAlpha(1f, 0f, duration);
        mirrorCrack1.transform.MoveAlphaVertex(1f, 0f, duration);
        mirrorCrack2.transform.MoveAlphaVertex(1f, 0f, duration);
        mirrorCrack3.transform.MoveAlphaVertex(1f, 0f, duration);
        mirrorCrack4.transform.MoveAlphaVertex(1f, 0f, duration);
        mirrorCrack5.transform.MoveAlphaVertex(1f, 0f, duration);
        mirrorFX.SendMessage("StartEmit1", 0.1f);
        Sound.PlaySound(mirrorBroken);
        // base2, pers3b and portalMagic are shown behind the breaking mirror, in the depth order
        // set in Decore.
        base2.SetActive(true);
        pers3b.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        pers3b.transform.localPosition = new Vector3(-150f, 150f, 1700f);
        pers3b.SetActive(true);
        portalMagic.SetActive(true);
        portalMagic.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        yield return new WaitForSeconds(beforeNextCadr);
        pers3b.transform.MoveAlpha(0f, 1f, duration);
        yield return new WaitForSeconds(beforeNextCadr);
        // The waits after the crows are 1.8 s plus a gap, matching the value passed to the effect.
        crowFX.SendMessage("StartEmit1", 1.8f);
        Sound.PlaySound(crowFlying2);
        Sound.PlaySound(crow1);
        yield return new WaitForSeconds(1.8f + beforeNextCadr);
        pers3b.transform.MoveAlpha(1f, 0f, duration);

        yield return new WaitForSeconds(0.4f + beforeNextCadr);
        // pers2 shrinks to 0.74 while moving to (-77, 138), and then fades out with its elixir.
        pers2.transform.DOLocalMove(new Vector3(-77f, 138f, 810f), 1.2f).SetEase(Ease.InOutSine); ;
        scale = 0.74f;
        pers2.transform.DOScale(new Vector3(scale, scale, scale), 1.2f).SetEase(Ease.InOutSine); ;
        yield return new WaitForSeconds(0.2f + beforeNextCadr);
        pers2.transform.MoveAlphaVertex(1f, 0f, duration);
        pers2elexir.transform.MoveAlphaVertex(1f, 0f, duration);

        yield return new WaitForSeconds(beforeNextCadr);
        pers2b.SetActive(true);
        pers2b.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        pers2b.transform.localPosition = new Vector3(-166f, 150f, 1600f);
        pers2b.transform.MoveAlpha(0f, 1f, duration);
        yield return new WaitForSeconds(beforeNextCadr);

        // The sky layers fade over twice the usual duration, and base1 begins to fade 0.5 s later.
        base1SkyFXsky1.transform.MoveAlpha(1f, 0f, duration * 2f);
        base1SkyFXrainbow.transform.MoveAlpha(1f, 0f, duration * 2f);
        base1SkyFXsky2.transform.MoveAlpha(1f, 0f, duration * 2f);
        yield return new WaitForSeconds(0.5f);
        base1.transform.MoveAlphaVertex(1f, 0f, duration);
        base1Left.transform.MoveAlphaVertex(1f, 0f, duration);
        base1Right.transform.MoveAlphaVertex(1f, 0f, duration);
        // Activating pers3 starts the bob tween set up in Decore.
        portal.SetActive(true);
        pers3.SetActive(true);
        portal.transform.MoveAlphaVertex(0f, 1f, duration);
        scale = 0.9f;
        portalMagic.transform.DOScale(new Vector3(scale, scale, scale), duration).SetEase(Ease.InOutSine);
        pers2b.transform.MoveAlpha(1f, 0f, duration);


        // pers2 comes back on the portal side, and its negative x scale flips it horizontally.
        pers2.transform.localPosition = new Vector3(-174f, 9f, 1200f);
        pers2.transform.localScale = new Vector3(-1.05f, 1.05f, 1.05f);
        pers2.transform.MoveAlphaVertex(0f, 1f, duration);
        pers2elexir.transform.MoveAlphaVertex(0f, 1f, duration * 0.8f);

        pers3FX.SendMessage("StartEmit1", 1E+10f);
        portalFX.SendMessage("StartEmit1", 1E+10f);
        yield return new WaitForSeconds(beforeText + beforeNextCadr);
        // Second hand-off: elexirFly starts flipped (x scale -0.92) at (-74.6, -106.4), rotated
        // 8.52 degrees.
        elexirFly.SetActive(true);
        elexirFly.transform.localPosition = new Vector3(-74.6f, -106.4f, 720f);
        elexirFly.transform.localEulerAngles = new Vector3(0, 0, 8.52f);
        elexirFly.transform.localScale = new Vector3(-0.92f, 0.92f, 0.92f);
        elexirFly.transform.MoveAlphaVertex(0f, 1f, duration);
        pers2elexir.transform.MoveAlphaVertex(1f, 0f, duration);
        base1.SetActive(true);
        yield return new WaitForSeconds(duration + beforeNextCadr);
        elexirFly.transform.DOLocalMove(new Vector3(150f, 98.4f, 720f), 1f).SetEase(Ease.InOutSine); ;
        scale = 0.87f;
        // x stays negative in the target scale, so the flip holds while the elixir shrinks to 0.87
        // and flies to (150, 98.4).
        elexirFly.transform.DOScale(new Vector3(-scale, scale, scale), 1f).SetEase(Ease.InOutSine); ;
        elexirFly.transform.DORotate(new Vector3(0, 0, 9.5f), 1f).SetEase(Ease.InOutSine);
        Sound.PlaySound(giveUp);

        yield return new WaitForSeconds(beforeText + beforeNextCadr);
        elexirFly.transform.MoveAlphaVertex(1f, 0f, duration);
        // pers3elexir was kept inactive since Decore and is only shown at this point.
        pers3elexir.SetActive(true);
        pers3elexir.transform.MoveAlphaVertex(0f, 1f, duration);
        pers3elexirFX.SendMessage("StartEmit1", 1E+10f);
        yield return new WaitForSeconds(beforeText + beforeNextCadr);

        // The second balloon uses the key comix01_2. Nothing in this class removes it.
        console.C_ComixBaloon(226f, 438f, 526f, 274f, "comix01_2", "BR");
        yield return new WaitForSeconds(0.5f + beforeNextCadr);
        // The crow effect is moved to (235, 23) and flipped so this flight differs from the first
        // one at the mirror.
        crowFX.transform.localPosition = new Vector3(235, 23f, -300f);
        crowFX.transform.localScale = new Vector3(-1f, 1f, 1f);
        crowFX.SendMessage("StartEmit1", 1.8f);
        Sound.PlaySound(crowFlying2);
        Sound.PlaySound(crow1);
        yield return new WaitForSeconds(1.8f + beforeNextCadr);
        // pers2 is swapped for its water figure pers2b before the button is enabled again.
        pers2.transform.MoveAlphaVertex(1f, 0f, duration);
        pers2b.transform.MoveAlpha(0f, 1f, duration);
        yield return new WaitForSeconds(beforeFinish);
        EnableComixBtn(true);
    }

    /// <summary>
    /// Only defers to the base implementation.
    /// </summary>
    protected override void ShowGameLocation()
    {
        base.ShowGameLocation();
    }
    #endregion
    #endregion
}
