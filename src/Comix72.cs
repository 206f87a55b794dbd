/*
 * Plays a comic scene in which a mirrored character fades in holding a bottle. The bottle moves
 * away, shrinks and bursts with a sound, and a clover booster then grows, fades in and starts
 * bobbing, before a balloon, a smile and the continue button. Decore hides and parents every piece
 * under the character and sets the starting scales. ComixActionCor then chains DOTween and
 * UITweener tweens with waits sized to each tween. ComixGoNextScreen steps levelComix down on a
 * 0.3 second debounce and, from level 3, hands over to ComixActionCor2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Comix72 : BaseComix
{
    private GameObject
        pers1b,
        pers2,
        pers2smile,
        pers2bottle,
        pers2hands,
        chainCenter,
        chainLine,
        chainLine2,
        chainLine3,
        chainLine4,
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
        // backName is set before base.SetSettings, so the base setup sees it.
        backName = "Comix71";
        base.SetSettings();
        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
        mirrorBroken = Resources.Load("Audio/Game/BonusZele1") as AudioClip;
    }

    override protected void Decore()
    {
        base.Decore();
        Sound.PlayMusic("intro1");

        EnableAllChild(false);

        //Баб2
        pers2 = FindGO("pers4", true);
        pers2.transform.MoveAlphaVertex(0, 0);
        pers2smile = FindGO("pers4smile", true);
        pers2smile.transform.MoveAlphaVertex(0, 0);
        pers2smile.transform.parent = pers2.transform;

        pers2bottle = FindGO("pers2bottle", true);
        // The bottle and hands are parented under pers2, so they take on the mirroring and
        // placement applied to pers2 below.
        pers2bottle.transform.parent = pers2.transform;
        pers2bottle.transform.MoveAlphaVertex(0, 0);

        pers2hands = FindGO("pers4hand", true);
        pers2hands.transform.parent = pers2.transform;
        pers2hands.transform.MoveAlphaVertex(0, 0);

        pers2FX = FXPrefab("Comix/C02/PersAppeared", pers2.transform, 0, 0, -30);
        pers2FX.transform.localScale = new Vector3(2, 2, 2);
        // The bottle's own effect is attached to the bottle, so it follows the bottle's later move
        // and scale tweens.
        pers2bottleFX = FXPrefab("Comix/elexirBottle", pers2bottle.transform, 0, 0, -60);

        // An x scale of -1 mirrors pers2 and its children, so child local x offsets such as the
        // bottle's later -398 land on the opposite side in world space.
        pers2.transform.localScale = new Vector3(-1, 1, 1);
        pers2.transform.localPosition = new Vector3(-260, -83.43f, 890);

        //Зеле
        booster = FindGO("bonus_clover", true);
        booster.transform.MoveAlphaVertex(0, 0);
        // The booster starts at a tenth of full size and is grown to 1 in the sequence.
        booster.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        boosterFX = FXPrefab("Comix/C11/MagicGlints", booster.transform, 2, -38, 35);
        boosterFX.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);

        //База
        base2 = FindGO("base", true);
        BaseWide1820(base2, out base2Left, out base2Right);
        base2.transform.SetLocalZ(1200);

        // The burst effect hangs on base2, not on the bottle, so it stays in place when the bottle
        // shrinks and fades.
        pers2bottleFX2 = FXPrefab("Comix/C61/ElixirBottleBlast", base2.transform, 143, 21, -800);
    }

    override protected IEnumerator ComixActionCor()
    {
        float duration = durationCadr;

        yield return new WaitForSeconds(beforeNextCadr);
        pers2FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);

        yield return new WaitForSeconds(beforeNextCadr);
        // Body, hands and bottle fade in together while the bottle effect emits for 1.8.
        pers2.transform.MoveAlphaVertex(0, 1, duration);
        pers2hands.transform.MoveAlphaVertex(0, 1, duration);
        pers2bottle.transform.MoveAlphaVertex(0, 1, duration);
        pers2bottleFX.SendMessage("StartEmit1", 1.8f);

        // These two waits run back to back, for a total of 2*beforeNextCadr + 1 + duration before
        // the bottle moves.
        yield return new WaitForSeconds(beforeNextCadr + 1f);
        yield return new WaitForSeconds(beforeNextCadr + duration);
        // Move and scale both last 1.6 seconds (0.8*2) with the same ease, so the bottle shrinks
        // to 0.8 along its path.
        pers2bottle.transform.DOLocalMove(new Vector3(-398, 110, -30), 0.8f * 2).SetEase(Ease.InOutSine);
        pers2bottle.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.8f * 2).SetEase(Ease.InOutSine);

        // 0.6*2 adds 1.2 seconds to beforeNextCadr before the bottle shrinks to 0.1 and fades
        // while the burst effect and sound play.
        yield return new WaitForSeconds(beforeNextCadr + 0.6f * 2);
        pers2bottle.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), duration).SetEase(Ease.InOutSine);
        pers2bottle.transform.MoveAlphaVertex(1, 0, duration);
        pers2bottleFX2.SendMessage("StartEmit1", 1f);
        Sound.PlaySound(mirrorBroken);

        yield return new WaitForSeconds(beforeNextCadr + 0.8f);
        // Growth from 0.1 to 1 and the fade-in both last duration*2.
        booster.transform.DOScale(new Vector3(1, 1, 1), duration * 2).SetEase(Ease.InOutSine);
        booster.transform.MoveAlphaVertex(0, 1, duration * 2);
        boosterFX.SendMessage("StartEmit1", 9999991f);


        // The wait includes duration*2, so the bobbing starts after the growth tween ends.
        yield return new WaitForSeconds(beforeNextCadr + duration * 2);
        TweenPosition boosterT = UITweener.Begin<TweenPosition>(booster, 1.2f, 0);
        boosterT.method = UITweener.Method.EaseInOut;
        boosterT.style = UITweener.Style.PingPong;
        // from and to are read from the booster's position at this moment, so it bobs between
        // where it ended up and 12 units lower, 1.2 seconds per leg with PingPong.
        boosterT.from = new Vector3(booster.transform.localPosition.x, booster.transform.localPosition.y, booster.transform.localPosition.z);
        boosterT.to = new Vector3(booster.transform.localPosition.x, booster.transform.localPosition.y - 12, booster.transform.localPosition.z);

        yield return new WaitForSeconds(beforeNextCadr + 0.8f);
        // The balloon appears once the bobbing has started.
        console.C_ComixBaloon(-186, 260, 552, 288, "comix72_1", "BL");

        yield return new WaitForSeconds(beforeNextCadr + 0.2f);
        pers2smile.transform.MoveAlphaVertex(0, 1, duration);

        yield return new WaitForSeconds(beforeNextCadr);
        // The button is enabled only after the smile beat.
        EnableComixBtn(true);
    }

    float timeBtnHit;
    void ComixGoNextScreen()
    {
        // Calls within 0.3 seconds of the last accepted one are ignored: with timeBtnHit at 3.0, a
        // call at 3.1 is dropped. timeBtnHit is updated only when a call passes.
        if ((Time.time - timeBtnHit) > 0.3f)
        {
            switch (levelComix)
            {
                case 3:
                    // StopCoroutine with a name stops only a run started through StartCoroutine's
                    // string overload.
                    StopCoroutine("ComixActionCor");
                    StartCoroutine("ComixActionCor2");
                    // Level 3 resets to 0 after starting ComixActionCor2, 2 and 1 step down by
                    // one, and other values are left unchanged.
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
