/*
 * Sets up and plays a comic screen on top of BaseComix, with a character whose hand swings on a
 * pivot, a swarm that grows in, and a strip of tiled sky. SetSettings sets the background name and
 * loads the clips. Decore calls EnableAllChild(false) and rebuilds the scene. It creates
 * handAnchor as a child of pers1, so the hand follows pers1's later move and scale. ComixActionCor
 * moves and scales pers1, swings handAnchor, brings in the swarm and starts it bobbing, then shows
 * one balloon, removes it and shows a second before enabling the button. ComixGoNextScreen
 * debounces presses and lowers levelComix.
 */
using DG.Tweening;
using UnityEngine;

public class Comix35 : BaseComix
{
    //pers1-персонаж, кач водопада
    private GameObject pers1;
    // swarm-рой, кач над водопадом
    private GameObject swarm;
    //base1-эта часть, кач над водопадом
    private GameObject base1;
    //chain-цепь, за которую хватается pers1, кач над водопадом
    private GameObject hand;
    private GameObject handAnchor;

    //base1Sky-небо за эту часть, кач над водопадом
    private GameObject base1SkyFX;
    //swarmFX-эффекты начала появления rои
    private GameObject swarmFX;
    //pers3FX-эффекты руки pers3
    private GameObject pers3FX;
    //pers1FX-эффекты начала появления pers1
    private GameObject pers1FX;
    private GameObject portalDisabledFX;
    private GameObject portalEnabledFX;
    private GameObject elixirFlowFX;

    private AudioClip persAppearance;
    private AudioClip chainCreak;

    /// <summary>
    /// Time.time of the last accepted press; it starts at 0, so presses in the first 0.3 s of play
    /// time are dropped.
    /// </summary>
    private float timeBtnHit;

    protected override void SetSettings()
    {
        backName = "Comix37";
        base.SetSettings();
        // Resources.Load gives null for a missing asset, and the as cast gives null for a
        // non-AudioClip, leaving the field null in either case.
        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
        chainCreak = Resources.Load("Audio/Comix/chainCreak") as AudioClip;
    }

    protected override void Decore()
    {
        base.Decore();
        Sound.PlayMusic("intro1");

        EnableAllChild(false);

        FXPrefab("LocFX/Loc04", bodytr, 0, 0, 0);
        FXPrefab("LocFX/Loc04Snowflakes", bodytr, 0, 610, 1000);

        //создаём pers1        
        swarm = bodytr.FindChild("bonus_swarm").gameObject;
        swarm.SetActive(true);
        swarmFX = FXPrefab("Comix/C35/Swarm", swarm.transform, 0, 0, 140);
        swarm.transform.MoveAlphaVertex(0, 0);
        // The swarm starts at local (-149, -300, 880) with scale 0.3; ComixActionCor later moves
        // it to (123, 72, 830) and scales it to 1.0.
        swarm.transform.localPosition = new Vector3(-149, -300, 880);
        swarm.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        pers1 = bodytr.FindChild("pers3").gameObject;
        pers1.SetActive(true);
        pers1FX = FXPrefab("Comix/PersAppeared", pers1.transform, 0, 0, 50);
        pers1.transform.MoveAlphaVertex(0, 0);

        // handAnchor is parented to bodytr and then straight to pers1, so pers1 is its final
        // parent and the local values set below are in pers1's space.
        handAnchor = new GameObject();
        handAnchor.transform.parent = bodytr;
        handAnchor.name = "handAnchor";
        handAnchor.transform.parent = pers1.transform;
        hand = bodytr.FindChild("pers3hand").gameObject; ;
        hand.SetActive(true);
        // Assigning Transform.parent keeps the world position, so the local position is set
        // afterwards to put the hand at (123, -65, 1300) relative to handAnchor.
        hand.transform.parent = handAnchor.transform;
        hand.transform.MoveAlphaVertex(0, 0);
        hand.transform.localPosition = new Vector3(123, -65, 1300);
        // The IceWind effect hangs off the hand at (116, -83, -95), turned -60 degrees about z, so
        // it swings with the hand.
        pers3FX = FXPrefab("Comix/C35/IceWind", hand.transform, 116, -83, -95);
        pers3FX.transform.localEulerAngles = new Vector3(0, 0, -60);

        //рука повёрнута на  30 градусов по часовой
        //ручка руки в точке  450  -245
        //руку повернули на 60 градусов против часовой

        //позиция держателя руки
        handAnchor.transform.SetLocalX(-292 + 44);
        handAnchor.transform.SetLocalY(-175 - 59);
        handAnchor.transform.localEulerAngles = new Vector3(0, 0, -30);

        // pers1's scale of 0.6 also applies to the hand, which sits under pers1 through
        // handAnchor.
        pers1.transform.localPosition = new Vector3(-221, -221, 880);
        pers1.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        //некст!
        base1 = FindGO("base1", true);
        BaseWide1820(base1);
        base1.transform.SetLocalZ(1200);
        GameObject sky1 = FindGO("sky1", true);
        sky1.transform.localPosition = new Vector3(-1060, 228, 1700);

        float sky1X = sky1.transform.localPosition.x;
        float sky1Y = sky1.transform.localPosition.y;
        float sky1Z = sky1.transform.localPosition.z;

        // Five copies of sky1 are laid 438 units apart to the right; with sky1 at x -1060 they
        // land at -622, -184, 254, 692 and 1130, all at y 228 and z 1700.
        CopyOb("sky1b", "sky1", sky1X + 438, sky1Y, sky1Z);
        CopyOb("sky1c", "sky1", sky1X + 876, sky1Y, sky1Z);
        CopyOb("sky1d", "sky1", sky1X + 1314, sky1Y, sky1Z);
        CopyOb("sky1e", "sky1", sky1X + 1752, sky1Y, sky1Z);
        CopyOb("sky1c", "sky1", sky1X + 2190, sky1Y, sky1Z);
    }

    /// <summary>
    /// Clones the named child of bodytr, switches the clone on, renames it and places it under
    /// bodytr at the given local position, then returns it.
    /// </summary>
    private GameObject CopyOb(string newGOname, string instGOname, float x, float y, float z)
    {
        GameObject temp;
        temp = Instantiate(bodytr.FindChild(instGOname).gameObject);
        temp.SetActive(true);
        temp.name = newGOname;
        // The parent is set before localPosition because Transform.parent keeps the world
        // position; assigning localPosition afterwards makes the coordinates relative to bodytr.
        temp.transform.parent = bodytr;
        temp.transform.localPosition = new Vector3(x, y, z);
        return temp;
    }

    private void ComixGoNextScreen()
    {
        // Presses within 0.3 s of the last accepted one are dropped. Level 3 swaps ComixActionCor
        // for ComixActionCor2 and resets to 0, levels 2 and 1 step down, and any other level stays
        // as it is.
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

    protected override System.Collections.IEnumerator ComixActionCor()
    {
        float duration = durationCadr;
        float scale;

        yield return new WaitForSeconds(beforeFirstCadr);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);

        pers1FX.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);
        yield return new WaitForSeconds(beforeNextCadr);
        pers1.transform.MoveAlphaVertex(0, 1, duration);
        hand.transform.MoveAlphaVertex(0, 1, duration);
        // pers1 moves to (-156, -102, 880) and grows from 0.6 to 0.9 over 1.2 s with OutBack; the
        // hand moves and scales with it as a descendant.
        pers1.transform.DOLocalMove(new Vector3(174 - 330, 223 - 325, 880), 1.2f).SetEase(Ease.OutBack);
        scale = 0.6f * 1.5f;
        pers1.transform.DOScale(new Vector3(scale, scale, scale), 1.2f).SetEase(Ease.OutBack);

        // The extra 1.2 s matches those tweens, so the balloon appears once they have run.
        yield return new WaitForSeconds(beforeNextCadr + 1.2f);
        console.C_ComixBaloon(-172, 400, 600, 300, "comix35_1", "BL");

        yield return new WaitForSeconds(beforeNextCadr + 0.4f);
        //поворот колеса
        TweenRotation wheelT2 = UITweener.Begin<TweenRotation>(handAnchor, 0.8f);
        wheelT2.method = UITweener.Method.EaseInOut;
        wheelT2.style = UITweener.Style.Once;
        wheelT2.from = new Vector3(0, 0, -30);
        wheelT2.to = new Vector3(0, 0, 30);

        yield return new WaitForSeconds(beforeNextCadr + 0.4f);
        pers3FX.SendMessage("StartEmit1", 1.6f);

        swarm.transform.MoveAlphaVertex(0, 1, duration);
        // The swarm moves to (123, 72, 830) and scales from 0.3 to 1.0 over 1.2 s with OutBack,
        // while its alpha goes up over duration.
        swarm.transform.DOLocalMove(new Vector3(-172 + 295, -80 + 152, 810 + 20), 1.2f).SetEase(Ease.OutBack);
        scale = 0.5f * 2f;
        swarm.transform.DOScale(new Vector3(scale, scale, scale), 1.2f).SetEase(Ease.OutBack);

        yield return new WaitForSeconds(0.4f);
        // swarmFX starts 0.4 s into the swarm's 1.2 s move.
        swarmFX.SendMessage("StartEmit1", 20000000f);

        // By now 0.4 + beforeNextCadr + 0.9 s have passed since the move began, so for a
        // non-negative beforeNextCadr the move is over. from then reads its end point, (123, 72,
        // 830), and the swarm bobs between y 72 and 64.
        yield return new WaitForSeconds(beforeNextCadr + 0.9f);
        TweenPosition tweener = UITweener.Begin<TweenPosition>(swarm, 1.8f);
        tweener.method = UITweener.Method.EaseInOut;
        tweener.style = UITweener.Style.PingPong;
        tweener.from = new Vector3(swarm.transform.localPosition.x, swarm.transform.localPosition.y, swarm.transform.localPosition.z);
        tweener.to = new Vector3(swarm.transform.localPosition.x, swarm.transform.localPosition.y - 8, swarm.transform.localPosition.z);

        yield return new WaitForSeconds(beforeText + 1.2f);
        // The first balloon is removed by the same key it was created with, before the second one
        // is shown at the same spot.
        console.D_ComixBaloon("comix35_1");

        yield return new WaitForSeconds(beforeNextCadr );
        console.C_ComixBaloon(-172, 400, 600, 300, "comix35_2", "BL");

        yield return new WaitForSeconds(beforeNextCadr);
        // The button is switched on only after the second balloon.
        EnableComixBtn(true);
    }
}
