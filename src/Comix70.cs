/*
 * Plays a comic scene with two characters and a portal. The first character fades in and an elixir
 * flow starts. The portal then switches from its disabled effect to its enabled one, a water image
 * fades out, and the second character appears before a balloon and the continue button. Decore
 * fetches and hides every piece and attaches the effects to their parents, then ComixActionCor
 * drives them on a fixed timed order. ComixGoNextScreen steps levelComix down on a 0.3 second
 * debounce and, from level 3, switches to ComixActionCor2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Comix70 : BaseComix
{
    private GameObject
        pers1,
        pers2,
        base1,
        chain,
        pers2b,
        water1,
        base1SkyFX,
        pers1FX,
        pers2FX,
        chainFX,
        portalDisabledFX,
        portalEnabledFX,
        elixirFlowFX;

    AudioClip
        persAppearance;

    override protected void SetSettings()
    {
        backName = "Comix70";
        base.SetSettings();
        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
    }

    override protected void Decore()
    {
        base.Decore();
        Sound.PlayMusic("intro1");

        EnableAllChild(false);

        //Баб2
        pers2b = bodytr.FindChild("_Water/pers2b").gameObject;
        pers2b.SetActive(true);
        // The effect is addressed by a path string under ComixBody, which has to match the
        // _Water/pers2b child fetched just above.
        FXWater("ComixBody/_Water/pers2b", "Loc01_PortalPers", 1f, 1f, 1f, false, 0, 0, 0);

        //Баб1
        pers1 = bodytr.FindChild("pers1").gameObject;
        pers1.SetActive(true);
        pers1FX = FXPrefab("Comix/PersAppeared", pers1.transform, 0, 0, 50);
        // Alpha is reset to 0 after the effect is attached, so pers1 stays invisible until the
        // sequence fades it in.
        pers1.transform.MoveAlphaVertex(0, 0);

        //Баб2
        pers2 = bodytr.FindChild("pers2").gameObject;
        pers2.SetActive(true);
        pers2FX = FXPrefab("Comix/PersAppeared", pers2.transform, 0, 0, 50);
        pers2.transform.MoveAlphaVertex(0, 0);

        //База
        base1 = FindGO("base", true);
        BaseWide1820(base1);
        base1.transform.SetLocalZ(1200);

        base1SkyFX = FXPrefab("LocFX/Loc01", base1.transform, 0, -66, 200);
        // Both portal effects share the offset (-8, 37, -100), so the enabled one takes the
        // disabled one's place when the sequence swaps them.
        portalDisabledFX = FXPrefab("Comix/C05/Portal_Disabled", base1.transform, -8, 37, -100);
        portalEnabledFX = FXPrefab("Comix/C05/Portal_Enabled", base1.transform, -8, 37, -100);
        elixirFlowFX = FXPrefab("Comix/C05/ElixirFlow", base1.transform, 0, 0, -600);
    }

    override protected IEnumerator ComixActionCor()
    {
        float duration = durationCadr;

        yield return new WaitForSeconds(beforeFirstCadr);
        // The first beat plays the appearance sound on its own; the next beat plays it again
        // together with pers1FX.
        Sound.PlaySound(persAppearance);

        yield return new WaitForSeconds(beforeNextCadr);
        pers1FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);

        //1
        yield return new WaitForSeconds(beforeNextCadr);
        pers1.transform.MoveAlphaVertex(0, 1, duration);

        //2
        yield return new WaitForSeconds(beforeNextCadr);
        // The elixir emits for 2.4, and the following wait of beforeNextCadr + 2.6 lasts longer
        // than that before the portal swap.
        elixirFlowFX.SendMessage("StartEmit1", 2.4f);

        yield return new WaitForSeconds(beforeNextCadr + 2.6f);
        portalEnabledFX.SendMessage("StartEmit1", 999990.8f);
        // The disabled effect gets only a 0.1 emit in the same step in which the enabled effect
        // starts.
        portalDisabledFX.SendMessage("StartEmit1", 0.1f);

        //3
        yield return new WaitForSeconds(beforeNextCadr);
        // pers2b fades from 1 to 0, the reverse of the character fades.
        pers2b.transform.MoveAlpha(1, 0, duration);

        //4
        yield return new WaitForSeconds(beforeNextCadr);
        pers2FX.SendMessage("StartEmit1", 1.2f);
        Sound.PlaySound(persAppearance);

        yield return new WaitForSeconds(beforeNextCadr);
        // pers2 fades in over duration*2, twice as long as pers1.
        pers2.transform.MoveAlphaVertex(0, 1, duration * 2);

        //5
        yield return new WaitForSeconds(beforeNextCadr + 0.4f);
        console.C_ComixBaloon(196, 320, 626, 300, "comix70_1", "BR");


        yield return new WaitForSeconds(beforeNextCadr);
        // The button is enabled only after the balloon has been shown.
        EnableComixBtn(true);
    }

    float timeBtnHit;
    void ComixGoNextScreen()
    {
        // Calls closer than 0.3 seconds to the last accepted one are ignored, and timeBtnHit is
        // updated only when a call passes the check.
        if ((Time.time - timeBtnHit) > 0.3f)
        {
            switch (levelComix)
            {
                // Level 3 stops the name-started ComixActionCor, starts ComixActionCor2 and resets
                // to 0. Levels 2 and 1 step down by one, and other values stay as they are.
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
}
