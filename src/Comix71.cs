/*
 * Plays a short comic scene in which a character fades in, her hand swings up on a pivot as an ice
 * generator item rises and fades in, and then a balloon and her smile appear before the continue
 * button is enabled. SetSettings fixes the background name before the base setup and loads the
 * clips. Decore hides all pieces and builds the hand pivot rig, and ComixActionCor then drives
 * that rig on a timed sequence. ComixGoNextScreen steps levelComix down with a 0.3 second debounce
 * and, from level 3, starts ComixActionCor2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Comix71 : BaseComix
{
    private GameObject
        pers1b,
        pers2,
        pers2smile,
        pers2hand,
        pers2handA,
        booster,
        boosterFX,
        base2,
        sky,
        base2Left,
        base2Right,
        pers3bFX,
        pers3FX,
        pers3FX2,
        base1SkyFX,
        base2SkyFX,
        pers1FX,
        pers2FX,
        pers2bottleFX,
        pers2bottleFX2,
        pers3b,
        portalEnabledFX,
        elixirFlowFX;

    AudioClip
        persAppearance,
        mirrorBroken;

    override protected void SetSettings()
    {
        // Assigned before base.SetSettings, so the base setup runs with this scene's background
        // name.
        backName = "Comix71";
        base.SetSettings();
        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
        mirrorBroken = Resources.Load("Audio/Game/BonusZele1") as AudioClip;
    }

    override protected void Decore()
    {
        base.Decore();
        Sound.PlayMusic("intro2");

        EnableAllChild(false);

        //Баб2
        pers2 = FindGO("pers4", true);
        pers2.transform.MoveAlphaVertex(0, 0);
        pers2smile = FindGO("pers4smile", true);
        pers2smile.transform.MoveAlphaVertex(0, 0);
        // The smile rides on pers2's transform but stays at alpha 0 until the final beat.
        pers2smile.transform.parent = pers2.transform;

        pers2hand = FindGO("pers4hand", true);
        pers2hand.transform.parent = pers2.transform;
        pers2hand.transform.MoveAlphaVertex(0, 0);

        // Empty pivot: the hand is reparented under it, so rotating the pivot swings the hand
        // around the pivot point rather than around its own center.
        pers2handA = new GameObject();
        pers2handA.transform.parent = pers2.transform;
        pers2handA.name = "pers2handA";
        pers2hand.transform.parent = pers2handA.transform;
        pers2handA.transform.localPosition = new Vector3(96, -275, -200);
        // Positions are set after the reparenting, so the pivot is at (96, -275, -200) inside
        // pers2 and the hand is offset (-178, -22, 0) from the pivot.
        pers2hand.transform.localPosition = new Vector3(-178, -22, 0);
        // Starting tilt of 36 degrees, which the sequence tweens back to 0.
        pers2handA.transform.localEulerAngles = new Vector3(0, 0, 36);

        pers2FX = FXPrefab("Comix/C02/PersAppeared", pers2.transform, 0, 0, -30);
        pers2FX.transform.localScale = new Vector3(2, 2, 2);

        //Зеле
        booster = FindGO("iceGeneretor", true);
        booster.transform.MoveAlphaVertex(0, 0);
        // Start point below the target; the sequence lifts the booster to y -360, a rise of 260
        // units.
        booster.transform.localPosition = new Vector3(-79, -620, 730);

        boosterFX = FXPrefab("Comix/C11/MagicGlints", booster.transform, 2, -38, 35);
        boosterFX.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);

        //База
        base2 = FindGO("base", true);
        BaseWide1820(base2, out base2Left, out base2Right);
        base2.transform.SetLocalZ(1200);

        pers2bottleFX2 = FXPrefab("Comix/C61/ElixirBottleBlast", base2.transform, 143, 21, -800);
        base1SkyFX = FXPrefab("LocFX/Loc01", base2.transform, 0, -66, 200);
    }

    override protected IEnumerator ComixActionCor()
    {
        // durationCadr is read once, so all fades and tweens in this run share the value from its
        // start.
        float duration = durationCadr;

        // Unlike the balloon beats, the opening beats wait only beforeNextCadr, so the character
        // appears before any text.
        yield return new WaitForSeconds(beforeNextCadr);
        pers2FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);

        yield return new WaitForSeconds(beforeNextCadr);
        // Body and hand fade in together; the smile stays hidden.
        pers2.transform.MoveAlphaVertex(0, 1, duration);
        pers2hand.transform.MoveAlphaVertex(0, 1, duration);

        //2
        yield return new WaitForSeconds(beforeNextCadr + 0.8f);
        // The move and the fade both last duration*2, so the item becomes visible as it rises;
        // with duration 1.5 each takes 3 seconds.
        booster.transform.DOLocalMove(new Vector3(-79, -360, 730), duration * 2).SetEase(Ease.InOutSine);
        booster.transform.MoveAlphaVertex(0, 1, duration * 2);
        boosterFX.SendMessage("StartEmit1", 9999991f);

        // The pivot turns from 36 to 0 degrees over the same duration*2, so the hand lifts in step
        // with the rising item.
        TweenRotation pers2handAT = UITweener.Begin<TweenRotation>(pers2handA, duration * 2, 0);
        pers2handAT.method = UITweener.Method.EaseInOut;
        pers2handAT.style = UITweener.Style.Once;
        pers2handAT.from = new Vector3(0, 0, 36);
        pers2handAT.to = new Vector3(0, 0, 0);


        // The wait covers beforeText plus the full duration*2 of the tweens, so the single balloon
        // shows only after the motion ends.
        yield return new WaitForSeconds(beforeText + duration * 2);
        console.C_ComixBaloon(4, 668, 792, 202, "comix71_1", "CC");

        //3
        yield return new WaitForSeconds(beforeNextCadr + 0.2f);
        // The smile fades in last, after the balloon.
        pers2smile.transform.MoveAlphaVertex(0, 1, duration);

        yield return new WaitForSeconds(beforeNextCadr);
        // The button is enabled only at the end of the sequence.
        EnableComixBtn(true);
    }

    float timeBtnHit;
    void ComixGoNextScreen()
    {
        // A call within 0.3 seconds of the last accepted one does nothing. With timeBtnHit at
        // 10.0, a call at 10.25 is ignored and one at 10.4 passes. Only passing calls move
        // timeBtnHit.
        if ((Time.time - timeBtnHit) > 0.3f)
        {
            switch (levelComix)
            {
                case 3:
                    // StopCoroutine by name stops only runs started with the string overload of
                    // StartCoroutine.
                    StopCoroutine("ComixActionCor");
                    StartCoroutine("ComixActionCor2");
                    // Level 3 goes to 0 after the hand-off, 2 and 1 each step down by one, and any
                    // other level is unchanged.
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
}
