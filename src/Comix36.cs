/*
 * Sets up and plays a comic screen on top of BaseComix. A character with a hand on a pivot
 * appears, then a moving object taken from the "blockmove" child, over a strip of tiled sky.
 * Decore calls EnableAllChild(false), rebuilds the scene and creates handAnchor under pers1, so
 * the hand follows pers1's move and scale. ComixActionCor moves and scales pers1, swings
 * handAnchor, grows the object in and starts it bobbing. It then shows one balloon and enables the
 * button. ComixGoNextScreen debounces presses and lowers levelComix.
 */
using DG.Tweening;
using UnityEngine;

public class Comix36 : BaseComix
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
        // A missing asset or an asset of another type leaves the clip field null.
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
        swarm = bodytr.FindChild("blockmove").gameObject;
        swarm.SetActive(true);
        swarmFX = FXPrefab("Comix/C35/Swarm", swarm.transform, 0, 0, 140);
        swarm.transform.MoveAlphaVertex(0, 0);
        swarm.transform.localPosition = new Vector3(-149, -300, 880);
        swarm.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        pers1 = bodytr.FindChild("pers3").gameObject;
        pers1.SetActive(true);
        pers1FX = FXPrefab("Comix/PersAppeared", pers1.transform, 0, 0, 50);
        pers1.transform.MoveAlphaVertex(0, 0);

        // handAnchor is parented to bodytr and then straight to pers1, so its later local position
        // and rotation are in pers1's space.
        handAnchor = new GameObject();
        handAnchor.transform.parent = bodytr;
        handAnchor.name = "handAnchor";
        handAnchor.transform.parent = pers1.transform;
        hand = bodytr.FindChild("pers3hand").gameObject; ;
        hand.SetActive(true);
        // Transform.parent keeps the world position, so the hand's local position is set after
        // reparenting, to (123, -65, 1300) relative to handAnchor.
        hand.transform.parent = handAnchor.transform;
        hand.transform.MoveAlphaVertex(0, 0);
        hand.transform.localPosition = new Vector3(123, -65, 1300);
        // The effect hangs off the hand at (116, -83, -95), turned -60 degrees, so it moves with
        // the hand.
        pers3FX = FXPrefab("Comix/C35/IceWind", hand.transform, 116, -83, -95);
        pers3FX.transform.localEulerAngles = new Vector3(0, 0, -60);

        //рука повёрнута на  30 градусов по часовой
        //ручка руки в точке  450  -245
        //руку повернули на 60 градусов против часовой

        //позиция держателя руки
        handAnchor.transform.SetLocalX(-292 + 44);
        handAnchor.transform.SetLocalY(-175 - 59);
        handAnchor.transform.localEulerAngles = new Vector3(0, 0, -30);

        // pers1's scale of 0.6 also scales the hand below it through handAnchor.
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

        // Copies of sky1 are placed every 438 units to the right, at x -622, -184, 254, 692 and
        // 1130 with sky1 at -1060.
        CopyOb("sky1b", "sky1", sky1X + 438, sky1Y, sky1Z);
        CopyOb("sky1c", "sky1", sky1X + 876, sky1Y, sky1Z);
        CopyOb("sky1d", "sky1", sky1X + 1314, sky1Y, sky1Z);
        CopyOb("sky1e", "sky1", sky1X + 1752, sky1Y, sky1Z);
        CopyOb("sky1c", "sky1", sky1X + 2190, sky1Y, sky1Z);
    }

    /// <summary>
    /// Clones the named child of bodytr, switches the clone on, renames it and places it under
    /// bodytr. The local position is set after parenting, because Transform.parent keeps world
    /// position. A name with no matching child makes FindChild return null, and reading .gameObject
    /// then throws.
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

    private void ComixGoNextScreen()
    {
        // Presses within 0.3 s of the last accepted one are dropped; only accepted presses update
        // timeBtnHit, and levels other than 1 to 3 stay unchanged.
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
        // pers1 moves to (-156, -102, 880) and scales from 0.6 to 0.9 over 1.2 s with OutBack.
        pers1.transform.DOLocalMove(new Vector3(174 - 330, 223 - 325, 880), 1.2f).SetEase(Ease.OutBack);
        scale = 0.6f * 1.5f;
        pers1.transform.DOScale(new Vector3(scale, scale, scale), 1.2f).SetEase(Ease.OutBack);

        // This wait has no extra 1.2 s, so whenever beforeNextCadr + 0.4 is under 1.2 the anchor
        // swing starts while pers1 is still moving. Since the anchor is pers1's child, the two
        // motions combine.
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
        // The object moves to (123, 72, 830) and scales from 0.3 to 1.0 over 1.2 s.
        swarm.transform.DOLocalMove(new Vector3(-172 + 295, -80 + 152, 810 + 20), 1.2f).SetEase(Ease.OutBack);
        scale = 0.5f * 2f;
        swarm.transform.DOScale(new Vector3(scale, scale, scale), 1.2f).SetEase(Ease.OutBack);

        yield return new WaitForSeconds(0.4f);
        swarmFX.SendMessage("StartEmit1", 20000000f);

        // 0.4 + beforeNextCadr + 0.9 s after the 1.2 s move started, from reads its end point for
        // non-negative beforeNextCadr; the bob then runs between y 72 and 64.
        yield return new WaitForSeconds(beforeNextCadr + 0.9f);
        TweenPosition tweener = UITweener.Begin<TweenPosition>(swarm, 1.8f);
        tweener.method = UITweener.Method.EaseInOut;
        tweener.style = UITweener.Style.PingPong;
        tweener.from = new Vector3(swarm.transform.localPosition.x, swarm.transform.localPosition.y, swarm.transform.localPosition.z);
        tweener.to = new Vector3(swarm.transform.localPosition.x, swarm.transform.localPosition.y - 8, swarm.transform.localPosition.z);

        yield return new WaitForSeconds(beforeNextCadr );
        console.C_ComixBaloon(-172, 400, 600, 300, "comix36_1", "BL");

        yield return new WaitForSeconds(beforeNextCadr);
        // The button comes on only after the balloon.
        EnableComixBtn(true);
    }
}
