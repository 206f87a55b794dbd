/*
 * Stages a comic scene with one figure whose hand holds a bottle. Decore zeroes the
 * MoveAlphaVertex values of the figure and its parts, builds a pivot object for the hand, and lays
 * out the backdrop and several water strips. ComixActionCor then fades the figure in, shows two
 * speech balloons while swinging the hand up, fades in the smile and enables the button. Because
 * of the hierarchy built in Decore, one rotation tween on the pivot carries the hand, the bottle
 * and the bottle effect together. ComixGoNextScreen applies a 0.3 second press guard and steps
 * levelComix down.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Comix74 : BaseComix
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

        Sound.PlayMusic("intro1");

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
        // The bottle goes under the hand, and the hand later goes under the pivot, so the bottle
        // and its effect follow every turn of the hand.
        pers4bottle.transform.parent = pers4hand.transform;
        pers4bottle.transform.MoveAlphaVertex(0f, 0f);
        pers4bottleFX = FXPrefab("Comix/ElexirBottle", pers4bottle.transform, 21f, 55f, -100f);
        pers4bottleFX.transform.localEulerAngles = new Vector3(0, 0, 67);
            
        // This new empty object is the hand's pivot. It is parented to pers4 first, so the local
        // position set next is in pers4's space, and the hand is then placed at (120, -36, 0) from
        // it. Turning the pivot by -31 swings the hand around that point rather than around the
        // hand's own origin.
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
        // water2 is widened 1.4 times and put at x -768. Its copy water2b gets the mirrored x of
        // 768 with the same y and z. Scale and position are set again after CopyOb so that both
        // strips match.
        waterMain4.transform.localScale = new Vector3(1.4f, 1f, 1f);
        waterMain4.transform.localPosition = new Vector3(-768f, -147f, 1300f);
        GameObject waterMain5 = CopyOb("water2b", waterMain4, bodytr.gameObject, 768f, -147f, 1300f, 1f, 1f);
        waterMain5.transform.localScale = new Vector3(1.4f, 1f, 1f);
        waterMain5.transform.localPosition = new Vector3(768f, -147f, 1300f);

        // Both objects are looked up before FXWater runs on the same paths. water3 is then copied
        // four times at x -836, -985, 779 and 1038, all at y -67 and z 1000.
        GameObject waterMain20 = FindGO("_Water/water5");
        GameObject waterMain21 = FindGO("_Water/water3");
        FXWater("ComixBody/_Water/water5", "WaterTopDown512", 1f, 1f, 1f, false, 0f, 0f, 0f);
        FXWater("ComixBody/_Water/water3", "WaterTopDown512", 1f, 1f, 1f, false, 0f, 0f, 0f);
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
        // The bottle fades in with the figure, hand and mask over the same duration, and its
        // effect starts in the same frame.
        pers4bottle.transform.MoveAlphaVertex(0f, 1f, duration);
        pers4bottleFX.SendMessage("StartEmit1", 999991.8f);

        yield return new WaitForSeconds(beforeText + duration * 2f);
        console.C_ComixBaloon(4f, 688f, 792f, 160, "comix74_1", "CC");
        // The swing lasts duration * 2, the same as the duration part of the following wait.
        TweenRotation pers4handAT = UITweener.Begin<TweenRotation>(pers4handA, duration * 2, 0);
        pers4handAT.method = UITweener.Method.EaseInOut;
        pers4handAT.style = UITweener.Style.Once;
        // from repeats the -31 degrees the pivot was given in Decore, so the swing starts without
        // a jump. Style.Once makes it stop at 0.
        pers4handAT.from = new Vector3(0f, 0, -31f);
        pers4handAT.to = new Vector3(0f, 0, 0);

            
        yield return new WaitForSeconds(beforeText + duration * 2f);
        console.C_ComixBaloon(4f, 518f, 792f, 242, "comix74_2", "CC");
        yield return new WaitForSeconds(beforeNextCadr + 0.2f);
        // The smile, parented under pers4 in Decore, is the last part faded in before the button
        // is enabled.
        pers4smile.transform.MoveAlphaVertex(0f, 1f, duration);
            
        yield return new WaitForSeconds(beforeNextCadr);
        EnableComixBtn();

    }

    void ComixGoNextScreen()
    {
        
        // A press counts only if more than 0.3 s have passed since the last accepted one; rejected
        // presses leave timeBtnHit unchanged. Example: with the last press accepted at 2.0, a
        // press at 2.3 fails (0.3 <= 0.3) and a press at 2.31 passes.
        if (Time.time - timeBtnHit <= 0.3f) return;
        switch (levelComix)
        {
                // From 3 the scene switches coroutines by name and resets to 0. From 2 it goes to
                // 1, and from 1 to 0. The timestamp is updated even when no case matches.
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
