/*
 * Sets up and plays a comic screen on top of BaseComix, with a character who appears, a portal
 * that switches on through an elixir flow, and a second character who fades in while a water
 * figure fades out. SetSettings sets backName and loads the clips. Decore calls
 * EnableAllChild(false), switches on the children it needs, mirrors base1 with the portal effects
 * under it, and tiles the sky. ComixActionCor then runs the effects in timed steps, shows a
 * balloon and enables the button. ComixGoNextScreen debounces presses and lowers levelComix.
 */
using DG.Tweening;
using UnityEngine;

public class Comix37 : BaseComix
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
    private GameObject pers2FX2;
    //chainFX-эффекты потока эликсира
    private GameObject chainFX;
    private GameObject portalDisabledFX;
    private GameObject portalEnabledFX;
    private GameObject elixirFlowFX;

    private AudioClip persAppearance;
    private AudioClip chainCreak;

    /// <summary>
    /// Time.time of the last accepted press, 0 at start, so presses in the first 0.3 s of play time
    /// are dropped.
    /// </summary>
    private float timeBtnHit;

    protected override void SetSettings()
    {
        backName = "Comix37";
        base.SetSettings();
        // A missing asset or one of another type leaves the clip field null.
        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
        chainCreak = Resources.Load("Audio/Comix/chainCreak") as AudioClip;
    }

    protected override void Decore()
    {
        base.Decore();
        Sound.PlayMusic("intro1");

        EnableAllChild(false);

        FXPrefab("LocFX/Loc04", bodytr, 0, 0, 0);
        // Snowflakes here sit at z -200.
        FXPrefab("LocFX/Loc04Snowflakes", bodytr, 0, 610, -200);

        // The portal child is switched on directly after the EnableAllChild(false) call above;
        // FindChild returning null would make .gameObject throw.
        GameObject portal = bodytr.FindChild("portal").gameObject;
        portal.SetActive(true);

        //создаём задний фон и воду за ним
        pers2b = bodytr.FindChild("_Water/pers1").gameObject;
        pers2b.SetActive(true);
        FXWater("ComixBody/_Water/pers1", "Loc01_PortalPers", 1, 1, 1, false);

        //создаём pers1             
        pers1 = bodytr.FindChild("pers1").gameObject;
        pers1.SetActive(true);
        pers1FX = FXPrefab("Comix/PersAppeared", pers1.transform, 0, 0, 50);
        pers1.transform.MoveAlphaVertex(0, 0);

        //создаём pers2
        pers2 = bodytr.FindChild("pers2").gameObject;
        pers2.SetActive(true);
        pers2FX = FXPrefab("Comix/PersAppeared", pers2.transform, 0, 0, 50);
        // A second effect on pers2, at (-21, -159, -20), started in ComixActionCor when pers2
        // fades in.
        pers2FX2 = FXPrefab("Comix/C11/MagicGlints", pers2.transform, -21, -159, -20);
        pers2.transform.MoveAlphaVertex(0, 0);
        TweenPosition tweener = UITweener.Begin<TweenPosition>(pers2, 2.2f);
        tweener.method = UITweener.Method.EaseInOut;
        tweener.style = UITweener.Style.PingPong;
        // The bob uses fixed x 226 and y from -70 to -78, keeping only pers2's own z, so pers2
        // swings at that spot whatever its scene position was.
        tweener.from = new Vector3(226, -70, pers2.transform.localPosition.z);
        tweener.to = new Vector3(226, -78, pers2.transform.localPosition.z);

        //создаём base1
        base1 = FindGO("base1", true);
        BaseWide1820(base1);
        // An x scale of -1 mirrors base1 horizontally, and the portal and elixir effects created
        // below as its children are mirrored with it.
        base1.transform.localScale = new Vector3(-1, 1, 1);
        base1.transform.SetLocalZ(1200);

        //создаём портал
        portalDisabledFX = FXPrefab("Comix/C05/Portal_Disabled", base1.transform, -8, 37, -100);
        portalEnabledFX = FXPrefab("Comix/C05/Portal_Enabled", base1.transform, -8, 37, -100);
        elixirFlowFX = FXPrefab("Comix/C05/ElixirFlow", base1.transform, 0, 0, -600);

        GameObject sky1 = FindGO("sky1", true);
        sky1.transform.localPosition = new Vector3(-1060, 228, 1700);

            float sky1X = sky1.transform.localPosition.x;
            float sky1Y = sky1.transform.localPosition.y;
            float sky1Z = sky1.transform.localPosition.z;

            // Copies of sky1 are placed every 438 units to the right; with sky1 at x -1060 they
            // land at -622, -184, 254, 692 and 1130.
            CopyOb("sky1b", "sky1", sky1X+438, sky1Y, sky1Z);
            CopyOb("sky1c", "sky1", sky1X+876, sky1Y, sky1Z);
            CopyOb("sky1d", "sky1", sky1X+1314, sky1Y, sky1Z);
            CopyOb("sky1e", "sky1", sky1X+1752, sky1Y, sky1Z);
            CopyOb("sky1c", "sky1", sky1X+2190, sky1Y, sky1Z);

    }

    /// <summary>
    /// Clones the named child of bodytr, switches the clone on, renames it, and puts it under
    /// bodytr before setting its local position, because Transform.parent keeps the world position.
    /// </summary>
    private GameObject CopyOb(string newGOname, string instGOname, float x, float y, float z)
    {
        GameObject temp;
        temp = Instantiate(bodytr.FindChild(instGOname).gameObject);
        temp.SetActive(true);
        temp.name = newGOname;
        temp.transform.parent = bodytr;
        temp.transform.localPosition = new Vector3(x, y, z);
        return temp;
    }

    protected override System.Collections.IEnumerator ComixActionCor()
    {
        float duration = durationCadr;

        yield return new WaitForSeconds(beforeFirstCadr);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);

        pers1FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);
        pers1.transform.MoveAlphaVertex(0, 1, duration);
        yield return new WaitForSeconds(beforeNextCadr);
        elixirFlowFX.SendMessage("StartEmit1", 0.6f*4);
        // The extra 2.6 s falls between starting the elixir flow and switching the portal effects,
        // which both get StartEmit1 at the same moment.
        yield return new WaitForSeconds(beforeNextCadr + 2.6f);
        portalEnabledFX.SendMessage("StartEmit1", 999990.8f);
        portalDisabledFX.SendMessage("StartEmit1", 0.1f);

        yield return new WaitForSeconds(beforeNextCadr);
        pers2FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);
        // pers2 fades in while pers2b fades out over the same duration, and the glints start at
        // once.
        pers2.transform.MoveAlphaVertex(0, 1, duration);
        pers2b.transform.MoveAlpha(1, 0, duration);
        pers2FX2.SendMessage("StartEmit1", 9999991f);

        yield return new WaitForSeconds(beforeNextCadr + 0.4f);
        console.C_ComixBaloon(196, 320, 632, 354, "comix37_1", "BR");

        yield return new WaitForSeconds(beforeNextCadr);
        // The button is enabled only after the balloon.
        EnableComixBtn(true);
    }

    private void ComixGoNextScreen()
    {
        // Presses within 0.3 s of the last accepted one are dropped. Level 3 swaps to
        // ComixActionCor2 and resets to 0, levels 2 and 1 step down, and other values stay
        // unchanged while the timestamp still updates.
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
