/*
 * Stages one animated comic scene as a fixed timed sequence. Decore finds the scene's figures,
 * puts the bottle, hands and smile under their figures, zeroes their MoveAlphaVertex values and
 * creates the effect objects. ComixActionCor then plays effects, sounds and fades in order and
 * enables the comic button. The fields filled in Decore are read by the coroutine, so Decore has
 * to run first. ComixGoNextScreen steps levelComix down on each accepted press.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Comix73 : BaseComix
{
    private GameObject pers1b;
    private GameObject pers2;
    private GameObject pers1smile;

    private GameObject pers2bottle;
    private GameObject pers2hands;

    private GameObject chainCenter;
    private GameObject chainLine;
    private GameObject chainLine2;
    private GameObject chainLine3;
    private GameObject chainLine4;
    private GameObject block;
    private GameObject blockLava;
    private GameObject blockFX;
    private GameObject blockFX2;

    private GameObject base2;
    private GameObject sky;

    private GameObject base2Left;
    private GameObject base2Right;

    private GameObject pers3bFX;
    private GameObject pers3FX;
    private GameObject pers3FX2;
    private GameObject pers1;

    private GameObject base1SkyFX;
    private GameObject base2SkyFX;
    private GameObject pers1FX;

    private GameObject pers2FX;
    private GameObject pers2bottleFX;
    private GameObject pers2bottleFX2;
    private GameObject pers3b;
    private GameObject portalEnabledFX;
    private GameObject elixirFlowFX;

    private AudioClip persAppearance, mirrorBroken;
    private float timeBtnHit;

    protected override void SetSettings()
    {
        // backName is set before base.SetSettings(), so it is already in place when the base call
        // runs. Resources.Load gives null when the path does not resolve, and the cast to
        // AudioClip also gives null for any asset that is not a clip.
        backName = "Comix73";
        base.SetSettings();

        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
        mirrorBroken = Resources.Load("Audio/Game/BonusZele1") as AudioClip;
    }
        
    protected override void Decore()
    {
        base.Decore();

        Sound.PlayMusic("intro1");

        EnableAllChild(false);

        FXWater("ComixBody/_Water/pers1b", "Loc01_PortalPers", 1f, 1f, 1f, false, 0f, 0f, 0f);
        pers1b = FindGO("_Water/pers1b");
            
        pers2 = FindGO("pers2");
        pers2.transform.MoveAlphaVertex(0f, 0f);

        pers2bottle = FindGO("pers2bottle");
        // The bottle and hands are parented to pers2 before pers2 is turned 90 degrees below, so
        // both turn and move with it; Unity keeps their world pose at the moment of reparenting.
        pers2bottle.transform.parent = pers2.transform;
        pers2bottle.transform.MoveAlphaVertex(0f, 0f);

        pers2hands = FindGO("pers2hands");
        pers2hands.transform.parent = pers2.transform;
        pers2hands.transform.MoveAlphaVertex(0f, 0f);

        pers2FX = FXPrefab("Comix/C02/PersAppeared", pers2.transform, 0f, 0f, -30f);
        pers2FX.transform.localScale = new Vector3(2f, 2f, 2f);
        pers2bottleFX = FXPrefab("Comix/elexirBottle", pers2bottle.transform, 0f, 0f, -60f);

        pers2.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
        // If the effect sits under pers2, this -90 cancels pers2's 90 degree turn, so its net z
        // rotation relative to pers2's parent is 0.
        pers2FX.transform.localEulerAngles = new Vector3(0f, 0f, -90f);

        base2 = FindGO("base");

        BaseWide1820(base2, out base2Left, out base2Right);
        // base2 sits at local z 1200, and the effects attached to it below add their own local
        // offsets on top, such as -800 and -100.
        base2.transform.SetLocalZ(1200f);

        pers2bottleFX2 = FXPrefab("Comix/C61/ElixirBottleBlast", base2.transform, 218f, -31f, -800f);

        pers1 = FindGO("pers1");
        pers1.transform.MoveAlphaVertex(0f, 0f);
        pers1smile = FindGO("pers1smile");
        pers1smile.transform.MoveAlphaVertex(0f, 0f);
        // The smile is parented to pers1 before pers1 is turned 90 degrees, so it takes that turn
        // as well.
        pers1smile.transform.parent = pers1.transform;
        pers1.transform.localEulerAngles = new Vector3(0f, 0f, 90f);

        portalEnabledFX = FXPrefab("Comix/C05/Portal_Enabled", base2.transform, 28f, 0f, -100f);
    }

    protected override IEnumerator ComixActionCor()
    {
        float duration = durationCadr;
            
        yield return new WaitForSeconds(beforeNextCadr);
            
        pers2FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
            
        yield return new WaitForSeconds(beforeNextCadr);

        pers2.transform.MoveAlphaVertex(0f, 1f, duration);
        pers2hands.transform.MoveAlphaVertex(0f, 1f, duration);
        pers2bottle.transform.MoveAlphaVertex(0f, 1f, duration);

        pers2bottleFX.SendMessage("StartEmit1", 1.8f);

        // The extra second keeps all three parts shown while the bottle effect runs. The next wait
        // adds duration, so the hands' fade-out, which also takes duration, is over before the
        // bottle starts to move.
        yield return new WaitForSeconds(beforeNextCadr + 1);

        pers2hands.transform.MoveAlphaVertex(1f, 0f, duration);
        yield return new WaitForSeconds(beforeNextCadr + duration);

        // Move and scale use the same 1.6 second OutExpo easing, so they run together. The next
        // wait is beforeNextCadr + 1.5 before the bottle shrinks to 0.1 and fades.
        pers2bottle.transform.DOLocalMove(new Vector3(92, -394, -30), 1.6f).SetEase(Ease.OutExpo);
        pers2bottle.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.6f).SetEase(Ease.OutExpo);

        yield return new WaitForSeconds(beforeNextCadr + 1.5f);

        pers2bottle.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), duration).SetEase(Ease.OutExpo);
        pers2bottle.transform.MoveAlphaVertex(1f, 0f, duration);

        // This blast effect hangs under base2 at local (218, -31, -800), not under the bottle, so
        // it plays at a fixed spot while the bottle shrinks.
        pers2bottleFX2.SendMessage("StartEmit1", 1f);
        Sound.PlaySound(mirrorBroken);

        yield return new WaitForSeconds(beforeNextCadr);

        // The effect and sound from pers2's entrance play again as pers2 leaves.
        pers2FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
            
        yield return new WaitForSeconds(beforeNextCadr);
        pers2.transform.MoveAlphaVertex(1f, 0f, duration);
        pers2hands.transform.MoveAlphaVertex(0f, duration);

        portalEnabledFX.SendMessage("StartEmit1", 1E+09f);
        yield return new WaitForSeconds(beforeNextCadr);
        pers1b.transform.MoveAlpha(1f, 0, duration);
            
        yield return new WaitForSeconds(beforeNextCadr);
        pers1.transform.MoveAlphaVertex(0f, 1f, duration);
            
        yield return new WaitForSeconds(beforeNextCadr + 0.8f);
        console.C_ComixBaloon(4f, 668f, 792f, 202f, "comix73_1", "CC");
            
        yield return new WaitForSeconds(beforeNextCadr + 0.2f);
        pers1smile.transform.MoveAlphaVertex(0f, 1f, duration);
            
        yield return new WaitForSeconds(beforeNextCadr);
        EnableComixBtn();

    }

    void ComixGoNextScreen()
    {
        
        // Presses within 0.3 s of the last accepted one are dropped. Example: a press is accepted
        // at 5.0, a press at 5.2 is ignored (0.2), and a press at 5.4 is accepted (0.4).
        // timeBtnHit starts at 0, so any press up to Time.time 0.3 is also dropped.
        if (Time.time - timeBtnHit <= 0.3f) return;
        switch (levelComix)
        {
                case 3:
                    // Level 3 stops ComixActionCor and starts ComixActionCor2, both by name, and
                    // then goes straight to 0. Levels 2 and 1 each step down by one. Any other
                    // value stays as it is, but the timestamp is still refreshed.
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
