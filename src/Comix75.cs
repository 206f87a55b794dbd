/*
 * Stages a comic scene with the same figure, hand pivot, backdrop and water layout as the scene
 * before it, and adds a chest that appears with glints and keeps bobbing. Decore builds the pers4
 * hierarchy and the chest and zeroes their MoveAlphaVertex values. ComixActionCor fades the figure
 * in, shows a balloon while swinging the hand up, brings in the bobbing chest, shows a second
 * balloon, fades in the smile and enables the button. ComixGoNextScreen uses a 0.3 second press
 * guard and steps levelComix down.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Comix75 : BaseComix
{
    private GameObject pers1b;

    private GameObject pers4;
    private GameObject pers4smile;
    private GameObject pers4hand;
    private GameObject pers4handA;
    private GameObject pers4mask;

    private GameObject pers4bottle;
    private GameObject booster;
    private GameObject boosterFX;

    private GameObject base2;
    private GameObject sky;

    private GameObject base2Left;
    private GameObject base2Right;

    private GameObject pers3bFX;
    private GameObject pers3FX;
    private GameObject pers3FX2;

    private GameObject base1SkyFX;
    private GameObject base2SkyFX;
    private GameObject pers1FX;

    private GameObject pers4FX;
    private GameObject pers4bottleFX;
    private GameObject pers4bottleFX2;
    private GameObject pers3b;
    private GameObject portalEnabledFX;
    private GameObject elixirFlowFX;

    private AudioClip persAppearance, mirrorBroken;
    private float timeBtnHit;

    protected override void SetSettings()
    {
        backName = "Comix74";
        base.SetSettings();

        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
        mirrorBroken = Resources.Load("Audio/Game/BonusZele1") as AudioClip;
    }
        
    protected override void Decore()
    {
        base.Decore();

        Sound.PlayMusic("intro2");

        EnableAllChild(false);

        pers4 = FindGO("pers4");
        pers4.transform.MoveAlphaVertex(0f, 0f);

        pers4smile = FindGO("pers4smile");
        pers4smile.transform.MoveAlphaVertex(0f, 0f);
        pers4smile.transform.parent = pers4.transform;

        pers4hand = FindGO("pers4hand");
        pers4hand.transform.parent = pers4.transform;
        pers4hand.transform.MoveAlphaVertex(0f, 0f);

        pers4bottle = FindGO("pers4bottle");
        // The bottle is a child of the hand, and the hand is moved under the pivot below, so the
        // bottle and its effect ride along with the swing.
        pers4bottle.transform.parent = pers4hand.transform;
        pers4bottle.transform.MoveAlphaVertex(0f, 0f);
        pers4bottleFX = FXPrefab("Comix/ElexirBottle", pers4bottle.transform, 21f, 55f, -100f);
        pers4bottleFX.transform.localEulerAngles = new Vector3(0, 0, 67);
            
        // The pivot is parented to pers4 before its local position is set, so (-140, -150, -200)
        // is in pers4's space. The hand is then re-parented to it and placed 120 across and 36
        // down from it. The pivot's -31 degree start angle is what the coroutine tweens back to 0.
        pers4handA = new GameObject();
        pers4handA.transform.parent = pers4.transform;
        pers4handA.name = "pers4handA";
        pers4hand.transform.parent = pers4handA.transform;
        pers4handA.transform.localPosition = new Vector3(-140, -150, -200);
        pers4hand.transform.localPosition = new Vector3(120, -36, 0);
        pers4handA.transform.localEulerAngles = new Vector3(0, 0, -31);

        pers4mask = FindGO("pers4mask");
        pers4mask.transform.parent = pers4.transform;
        pers4mask.transform.MoveAlphaVertex(0f, 0f);
        pers4mask.transform.SetLocalZ(-300);

        pers4FX = FXPrefab("Comix/C02/PersAppeared", pers4.transform, 0f, 0f, -400f);
        pers4FX.transform.localScale = new Vector3(2f, 2f, 2f);            

        // The chest is found by its scene name and zeroed here. Its glint effect is scaled 1.6 on
        // every axis and only starts emitting in the coroutine.
        booster = FindGO("bonus_chest");
        booster.transform.MoveAlphaVertex(0f, 0f);
        boosterFX = FXPrefab("Comix/C11/MagicGlints", booster.transform, 2f, -38, 12f);
        boosterFX.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                
            
        base2 = FindGO("base");

        BaseWide1820(base2, out base2Left, out base2Right);
        base2.transform.SetLocalZ(1200f);

        base1SkyFX = FXPrefab("LocFX/Loc01", base2.transform, 0f, 0f, 200f);
            
        FXWater("ComixBody/water1", "Loc01_Water2", 1f, 1f, 1f, false, 0f, 0f, 0f);
        FXWater("ComixBody/water2", "Loc01_Water2", 1f, 1f, 1f, false, 0f, 0f, 0f);
        FXWater("ComixBody/_Water/water4", "Loc01_Water2", 1f, 1f, 1f, false, 0f, 0f, 0f);

        GameObject waterMain2 = FindGO("_Water/water4");
        GameObject waterMain3 = FindGO("water1");
        waterMain3.transform.SetLocalZ(1300f);

        GameObject waterMain4 = FindGO("water2");
        // water2 is stretched 1.4 times along x at x -768, and its copy is placed at the mirrored
        // x of 768. Scale and position are assigned again after CopyOb so the pair stays
        // symmetric.
        waterMain4.transform.localScale = new Vector3(1.4f, 1f, 1f);
        waterMain4.transform.localPosition = new Vector3(-768f, -147f, 1300f);
        GameObject waterMain5 = CopyOb("water2b", waterMain4, bodytr.gameObject, 768f, -147f, 1300f, 1f, 1f);
        waterMain5.transform.localScale = new Vector3(1.4f, 1f, 1f);
        waterMain5.transform.localPosition = new Vector3(768f, -147f, 1300f);

        GameObject waterMain20 = FindGO("_Water/water5");
        GameObject waterMain21 = FindGO("_Water/water3");
        FXWater("ComixBody/_Water/water5", "WaterTopDown512", 1f, 1f, 1f, false, 0f, 0f, 0f);
        FXWater("ComixBody/_Water/water3", "WaterTopDown512", 1f, 1f, 1f, false, 0f, 0f, 0f);
        // Four copies of water3 line up at y -67 and z 1000: two on the left at x -836 and -985,
        // and two on the right at x 779 and 1038.
        GameObject waterMain22 = CopyOb("water3b", waterMain21, bodytr.gameObject, -836f, -67f, 1000f, 1f, 1f);
        GameObject waterMain23 = CopyOb("water3c", waterMain21, bodytr.gameObject, -985f, -67f, 1000f, 1f, 1f);
        GameObject waterMain24 = CopyOb("water3d", waterMain21, bodytr.gameObject, 779f, -67f, 1000f, 1f, 1f);
        GameObject waterMain25 = CopyOb("water3e", waterMain21, bodytr.gameObject, 1038f, -67f, 1000f, 1f, 1f);


    }

    protected override IEnumerator ComixActionCor()
    {
        float duration = durationCadr;
            
        yield return new WaitForSeconds(beforeNextCadr);
            
        pers4FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
            
        yield return new WaitForSeconds(beforeNextCadr);

        pers4.transform.MoveAlphaVertex(0f, 1f, duration);
        pers4hand.transform.MoveAlphaVertex(0f, 1f, duration);
        pers4mask.transform.MoveAlphaVertex(0f, 1f, duration);

        yield return new WaitForSeconds(beforeText + duration * 2f);
        console.C_ComixBaloon(4f, 688f, 792f, 160, "comix75_1", "CC");
        // The hand swing takes duration * 2 with EaseInOut and runs once, from the pivot's
        // starting -31 degrees to 0.
        TweenRotation pers4handAT = UITweener.Begin<TweenRotation>(pers4handA, duration * 2, 0);
        pers4handAT.method = UITweener.Method.EaseInOut;
        pers4handAT.style = UITweener.Style.Once;
        pers4handAT.from = new Vector3(0f, 0, -31f);
        pers4handAT.to = new Vector3(0f, 0, 0);

        yield return new WaitForSeconds(beforeNextCadr + 0.4f);
        // The chest fades in over duration * 2, twice as long as the figure's parts did, and its
        // glints start in the same frame.
        booster.transform.MoveAlphaVertex(0f, 1f, duration * 2);
        boosterFX.SendMessage("StartEmit1", 9.999991E+06f);
        // from and to are read from the chest's local position at this moment, so it bobs between
        // that point and 8 units lower in y. For a chest at y 100 the range is 100 to 92. PingPong
        // makes each 1.8 second leg repeat back and forth after the coroutine has finished.
        TweenPosition boosterT = UITweener.Begin<TweenPosition>(booster, 1.8f, 0);
        boosterT.method = UITweener.Method.EaseInOut;
        boosterT.style = UITweener.Style.PingPong;
        boosterT.from = new Vector3(booster.transform.localPosition.x, booster.transform.localPosition.y, booster.transform.localPosition.z);
        boosterT.to = new Vector3(booster.transform.localPosition.x, booster.transform.localPosition.y - 8, booster.transform.localPosition.z);

        // The wait covers beforeText plus the chest's duration * 2 fade before the second balloon
        // opens.
        yield return new WaitForSeconds(beforeText + duration * 2f);
        console.C_ComixBaloon(4f, 518f, 792f, 202, "comix75_2", "CC");
        yield return new WaitForSeconds(beforeNextCadr + 0.2f);
        pers4smile.transform.MoveAlphaVertex(0f, 1f, duration);
            
        yield return new WaitForSeconds(beforeNextCadr);
        EnableComixBtn();

    }

    void ComixGoNextScreen()
    {
        
        // Presses that come 0.3 s or less after the last accepted one return at once, without
        // touching levelComix or timeBtnHit.
        if (Time.time - timeBtnHit <= 0.3f) return;
        switch (levelComix)
        {
                // Level 3 stops ComixActionCor by name, starts ComixActionCor2 and resets to 0.
                // Levels 2 and 1 move down one step each. Other values pass through unchanged.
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
