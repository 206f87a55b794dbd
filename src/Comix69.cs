/*
 * Plays a short comic scene in which a character fades in, her hand swings up on a pivot while a
 * booster item rises and fades into view, and a smile is revealed. A speech balloon appears after
 * each of the first two beats, and the continue button is enabled after the smile. SetSettings
 * sets the background name before the base setup runs and then loads the clips. Decore hides every
 * piece and builds the hand pivot rig, and ComixActionCor then plays the pieces in a fixed, timed
 * order. ComixGoNextScreen steps levelComix down on a 0.3 second debounce and, from level 3, hands
 * over to ComixActionCor2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Comix69 : BaseComix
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
        // backName is set before base.SetSettings, so the base setup already has this scene's
        // value when it runs.
        backName = "Comix68";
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
        // Parented under pers2, the smile follows pers2's transform but stays at alpha 0 until the
        // last beat of the sequence.
        pers2smile.transform.parent = pers2.transform;

        pers2hand = FindGO("pers4hand", true);
        pers2hand.transform.parent = pers2.transform;
        pers2hand.transform.MoveAlphaVertex(0, 0);

        // Empty pivot object: the hand is reparented under it, so rotating the pivot swings the
        // hand around the pivot point instead of around the hand's own center.
        pers2handA = new GameObject();
        pers2handA.transform.parent = pers2.transform;
        pers2handA.name = "pers2handA";
        pers2hand.transform.parent = pers2handA.transform;
        pers2handA.transform.localPosition = new Vector3(96, -275, -200);
        // Both local positions are set after the reparenting, so the pivot sits at (96, -275,
        // -200) in pers2 space and the hand is offset (-178, -22, 0) from the pivot.
        pers2hand.transform.localPosition = new Vector3(-178, -22, 0);
        // Starting tilt of 36 degrees on Z; ComixActionCor tweens it back to 0.
        pers2handA.transform.localEulerAngles = new Vector3(0, 0, 36);

        pers2FX = FXPrefab("Comix/C02/PersAppeared", pers2.transform, 0, 0, -30);
        pers2FX.transform.localScale = new Vector3(2, 2, 2);

        //Зеле
        booster = FindGO("iceBlue", true);
        booster.transform.MoveAlphaVertex(0, 0);
        // Start point below the target: the sequence raises the booster to y -386, a rise of 234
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
        // durationCadr is read once, so every fade and tween in this run uses the value it had
        // when the run started.
        float duration = durationCadr;

        // Every pause is built from the base timing fields, so changing beforeNextCadr, beforeText
        // or durationCadr rescales the whole scene.
        yield return new WaitForSeconds(beforeNextCadr);
        pers2FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);

        yield return new WaitForSeconds(beforeNextCadr);
        // Body and hand fade in together, while the smile stays hidden.
        pers2.transform.MoveAlphaVertex(0, 1, duration);
        pers2hand.transform.MoveAlphaVertex(0, 1, duration);

        yield return new WaitForSeconds(beforeText);
        console.C_ComixBaloon(4, 668, 792, 202, "comix69_1", "CC");

        //2
        yield return new WaitForSeconds(beforeNextCadr + 0.8f);
        // The rise and the fade-in both last duration*2, so the booster becomes visible while it
        // moves; with duration 1 both take 2 seconds.
        booster.transform.DOLocalMove(new Vector3(-79, -386, 730), duration * 2).SetEase(Ease.InOutSine);
        booster.transform.MoveAlphaVertex(0, 1, duration * 2);
        boosterFX.SendMessage("StartEmit1", 9999991f);

        // The pivot turns from 36 to 0 degrees over the same duration*2, so the hand lifts while
        // the booster rises.
        TweenRotation pers2handAT = UITweener.Begin<TweenRotation>(pers2handA, duration * 2, 0);
        pers2handAT.method = UITweener.Method.EaseInOut;
        pers2handAT.style = UITweener.Style.Once;
        pers2handAT.from = new Vector3(0, 0, 36);
        pers2handAT.to = new Vector3(0, 0, 0);


        // Waiting beforeText plus duration*2 lets the booster and hand tweens finish before the
        // second balloon shows.
        yield return new WaitForSeconds(beforeText + duration * 2);
        console.C_ComixBaloon(4, 470, 792, 202, "comix69_2", "CC");

        //3
        yield return new WaitForSeconds(beforeNextCadr + 0.2f);
        pers2smile.transform.MoveAlphaVertex(0, 1, duration);

        yield return new WaitForSeconds(beforeNextCadr);
        // The button is enabled only here, after the smile beat.
        EnableComixBtn(true);
    }

    float timeBtnHit;
    /// <summary>
    /// Calls within 0.3 seconds of the last accepted one do nothing. With timeBtnHit at 5.0, a call
    /// at 5.2 gives 0.2 and is ignored. timeBtnHit changes only inside the check, so the window
    /// counts from the last accepted call.
    /// </summary>
    void ComixGoNextScreen()
    {
        if ((Time.time - timeBtnHit) > 0.3f)
        {
            switch (levelComix)
            {
                case 3:
                    // StopCoroutine with a string stops only runs started through the string
                    // overload of StartCoroutine, which is how this method starts ComixActionCor2.
                    StopCoroutine("ComixActionCor");
                    StartCoroutine("ComixActionCor2");
                    // Level 3 drops straight to 0 after the hand-off, 2 and 1 each step down by
                    // one, and any other value is left unchanged.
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
