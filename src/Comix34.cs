/*
 * Sets up and plays one comic screen on top of BaseComix, with two characters, water effects, a
 * portal and an elixir flow. SetSettings picks the background name and loads two sound clips.
 * Decore calls EnableAllChild(false), then looks up the scene objects and attaches their effect
 * prefabs, keeping them in fields. ComixActionCor then drives those fields in timed steps, so
 * Decore has to run first or the coroutine's SendMessage calls hit null fields. ComixGoNextScreen
 * lowers levelComix on presses spaced more than 0.3 s apart and, from level 3, swaps the running
 * coroutine for ComixActionCor2.
 */
using DG.Tweening;
using UnityEngine;

public class Comix34 : BaseComix
{
    //pers1-персонаж, кач водопада
    private GameObject pers1;
    //pers2-персонаж, водопад
    private GameObject pers2;
    //base1-эта часть, кач над водопадом
    private GameObject base1;
    //chain-цепь, за которую хватается pers1, кач над водопадом
    private GameObject chain;
    //pers2b-персонаж в воде, выдыхающий пузыри, водопад
    private GameObject pers2b;
    //water1-вода эта часть, кач над водопадом
    private GameObject water1;

    //base1Sky-небо за эту часть, кач над водопадом
    private GameObject base1SkyFX;
    //pers1FX-эффекты начала появления pers1
    private GameObject pers1FX;
    //pers2FX-эффекты начала появления pers2
    private GameObject pers2FX;
    //chainFX-эффекты потока эликсира
    private GameObject chainFX;
    private GameObject portalDisabledFX;
    private GameObject portalEnabledFX;
    private GameObject elixirFlowFX;

    private AudioClip persAppearance;
    private AudioClip chainCreak;

    /// <summary>
    /// Time.time of the last press ComixGoNextScreen accepted; as a field it starts at 0, so a
    /// press within the first 0.3 s of play time is ignored.
    /// </summary>
    private float timeBtnHit;

    protected override void SetSettings()
    {
        backName = "Comix34";
        // backName is assigned before the base call, so the value is already set while
        // base.SetSettings runs.
        base.SetSettings();
        // Resources.Load returns null for a missing asset and the as cast gives null for any other
        // type, so either case leaves the clip field null.
        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
        chainCreak = Resources.Load("Audio/Comix/chainCreak") as AudioClip;
    }

    protected override void Decore()
    {
        base.Decore();
        Sound.PlayMusic("intro1");

        EnableAllChild(false);

        //создаём задний фон и воду за ним
        pers2b = FindGO("_Water/pers2b", true);
        FXWater("ComixBody/_Water/pers2b", "Loc01_PortalPers", 1, 1, 1, false);

        //создаём pers1             
        pers1 = FindGO("pers1", true);
        pers1FX = FXPrefab("Comix/PersAppeared", pers1.transform, 0, 0, 50);
        // The alpha is set up here with (0, 0); ComixActionCor calls MoveAlphaVertex(0, 1,
        // duration) on the same transform right after pers1FX starts emitting.
        pers1.transform.MoveAlphaVertex(0, 0);

        //создаём pers2
        pers2 = FindGO("pers2", true);
        pers2FX = FXPrefab("Comix/PersAppeared", pers2.transform, 0, 0, 50);
        pers2.transform.MoveAlphaVertex(0, 0);
        // pers2 bobs between its current local position and a point 8 units lower, with a 2.2 s
        // duration and EaseInOut; at y 40 it swings between 40 and 32, keeping x and z.
        TweenPosition tweener = UITweener.Begin<TweenPosition>(pers2, 2.2f);
        tweener.method = UITweener.Method.EaseInOut;
        tweener.style = UITweener.Style.PingPong;
        tweener.from = new Vector3(pers2.transform.localPosition.x, pers2.transform.localPosition.y, pers2.transform.localPosition.z);
        tweener.to = new Vector3(pers2.transform.localPosition.x, pers2.transform.localPosition.y - 8, pers2.transform.localPosition.z);

        //создаём base1
        base1 = FindGO("base1", true);
        BaseWide1820(base1);
        // Depth values in this scene: base1 at z 1200, the water at 1300.
        base1.transform.SetLocalZ(1200);

        //создаём небо и за скалой
        base1SkyFX = FXPrefab("Comix/C02/Base1Sky", base1.transform, 0, 0, 800);

        //создаём портал
        portalDisabledFX = FXPrefab("Comix/C05/Portal_Disabled", base1.transform, -8, 37, -100);
        portalEnabledFX = FXPrefab("Comix/C05/Portal_Enabled", base1.transform, -8, 37, -100);
        elixirFlowFX = FXPrefab("Comix/C05/ElixirFlow", base1.transform, 0, 0, -600);

        //создаём водопад
        water1 = FindGO("water2", true);
        water1.transform.SetLocalZ(1300);
        FXWater("ComixBody/water2", "Loc03_Water1", 1, 1, 1, false);
    }

    private void ComixGoNextScreen()
    {
        // Presses closer than 0.3 s to the last accepted one are dropped; with an accepted press
        // at 1.0 s, a press at 1.2 s is ignored and one at 1.35 s goes through.
        if (Time.time - timeBtnHit > 0.3f)
        {
            // Level 3 restarts the sequence with ComixActionCor2 and drops to 0; levels 2 and 1
            // step down by one; any other value is left as it is.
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
            // Only accepted presses refresh the stamp, even when levelComix matched no case, so
            // the window counts from the last press that got through.
            timeBtnHit = Time.time;
        }
    }

    protected override System.Collections.IEnumerator ComixActionCor()
    {
        // durationCadr is read once, so every fade in this run uses the same length.
        float duration = durationCadr;

        yield return new WaitForSeconds(beforeFirstCadr);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);

        pers1FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);
        pers1.transform.MoveAlphaVertex(0, 1, duration);
        yield return new WaitForSeconds(beforeNextCadr);
        elixirFlowFX.SendMessage("StartEmit1", 0.6f * 4);
        // The extra 2.6 s falls between starting the elixir flow and switching the portal effects.
        yield return new WaitForSeconds(beforeNextCadr + 2.6f);
        portalEnabledFX.SendMessage("StartEmit1", 999990.8f);
        portalDisabledFX.SendMessage("StartEmit1", 0.1f);

        yield return new WaitForSeconds(beforeNextCadr);
        pers2FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);
        // pers2 and pers2b change alpha together over the same duration, with the arguments in
        // opposite order.
        pers2.transform.MoveAlphaVertex(0, 1, duration);
        pers2b.transform.MoveAlpha(1, 0, duration);

        yield return new WaitForSeconds(beforeNextCadr + 0.4f);
        console.C_ComixBaloon(196, 320, 632, 354, "comix34_1", "BR");

        yield return new WaitForSeconds(beforeNextCadr);
        // The comic button is enabled only as the last step, after the balloon.
        EnableComixBtn(true);
    }
}
