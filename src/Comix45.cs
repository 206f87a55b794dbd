/*
 * Stages a comic screen with two characters. Decore hides both characters and sets up a figure
 * under _Water, the base with sky, portal and elixir-flow effects, and water. ComixActionCor fades
 * in the first character, runs the elixir flow, swaps the portal effects and fades out the _Water
 * figure. It then slowly fades in the second character and shows two balloons before enabling the
 * comic button. ComixGoNextScreen steps levelComix down on debounced hits.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Comix45 : BaseComix {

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

    private float timeBtnHit;

    protected override void SetSettings()
    {
        // Assigned before base.SetSettings so the base runs with it already set.
        backName = "Comix45";
        base.SetSettings();

        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
    }

    protected override void Decore()
    {
        base.Decore();
        // SOUND ------------------------
        Sound.PlayMusic("intro1");
        // SOUND ------------------------

        EnableAllChild(false);

        pers2b = bodytr.FindChild("_Water/pers2b").gameObject;
        pers2b.SetActive(true);
        FXWater("ComixBody/_Water/pers2b","Loc01_PortalPers", 1, 1, 1, false, 0, 0, 0);

        pers1 = bodytr.FindChild("pers1").gameObject;
        pers1.SetActive(true);
        pers1FX = FXPrefab("Comix/PersAppeared", pers1.transform, 0, 0, 50);
        // Both characters start at alpha 0 and are faded to 1 in ComixActionCor.
        pers1.transform.MoveAlphaVertex(0, 0);

        pers2 = bodytr.FindChild("pers2").gameObject;
        pers2.SetActive(true);
        pers2FX = FXPrefab("Comix/PersAppeared", pers2.transform, 0, 0, 50);
        pers2.transform.MoveAlphaVertex (0, 0);
               
        base1 = FindGO("base1", true);
        BaseWide1820(base1);
        base1.transform.SetLocalZ(1200);
        base1SkyFX = FXPrefab("Comix/C02/Base1Sky", base1.transform, 0, 0, 800);

        portalDisabledFX = FXPrefab("Comix/C05/Portal_Disabled", base1.transform, -8, 37, -100);
        portalEnabledFX = FXPrefab("Comix/C05/Portal_Enabled", base1.transform, -8, 37, -100);
        elixirFlowFX = FXPrefab("Comix/C05/ElixirFlow", base1.transform, 0, 0, -600);

        // Uses the child named water1, both in the lookup and in the FXWater path.
        water1 = bodytr.FindChild("water1").gameObject;
        water1.SetActive(true);
        water1.transform.SetLocalZ(1300);
        FXWater("ComixBody/water1", "Loc03_Water1", 1, 1, 1, false, 0, 0, 0);
    }

    protected override IEnumerator ComixActionCor()
    {
        float duration = durationCadr;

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
        // Adds 2.6 s to the frame gap between starting the elixir flow and switching the portal
        // effects.
        yield return new WaitForSeconds(beforeNextCadr+2.6f);
        portalEnabledFX.SendMessage("StartEmit1", 999990.8f);
        portalDisabledFX.SendMessage("StartEmit1", 0.1f);
        //APPEARANCE OF PERS 2

        yield return new WaitForSeconds(beforeNextCadr);
        // The _Water figure fades out a full frame gap before pers2's effect starts, rather than
        // together with pers2's fade.
        pers2b.transform.MoveAlpha(1, 0, duration);


        yield return new WaitForSeconds(beforeNextCadr);
        pers2FX.SendMessage("StartEmit1", 1.2f);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);
        // Fades over twice durationCadr, e.g. 2 s when durationCadr is 1.
        pers2.transform.MoveAlphaVertex(0, 1, duration*2);
        yield return new WaitForSeconds(beforeNextCadr+0.4f);

        //SPEECH BALLON 1
        console.C_ComixBaloon(196,320,626,236,"comix45_1","BR");
        // The second balloon follows the first after beforeText + 0.4 s.
        yield return new WaitForSeconds(beforeText+0.4f);

        console.C_ComixBaloon(-324,10,600,222,"comix45_2","TL");
        yield return new WaitForSeconds(beforeNextCadr);

        // Enabled one frame gap after the second balloon.
        EnableComixBtn(true);
    }

    void ComixGoNextScreen()
    {
        // Debounce: only hits more than 0.3 s after the last handled one change levelComix. Level
        // 3 also swaps ComixActionCor for ComixActionCor2.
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
}
