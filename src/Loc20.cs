/*
 * Builds one decorated level's layout when Unity awakes the object. It attaches effect prefabs,
 * starts water effects on their scene paths, gathers scene children under the castle nodes,
 * duplicates props and grass into rows, and applies parallax settings to each group. All the work
 * happens in Awake through helpers inherited from GameDecore, and Start only defers to the base
 * class. The order of steps matters. Objects are looked up by path from this transform, so each
 * lookup must come before the object moves under another parent, and copies are taken before their
 * sources are rescaled or switched off.
 */
using UnityEngine;

public class Loc20 : GameDecore {

	public Loc20(){
	}

	/// <summary>
	/// Unity runs Awake before Start, so the whole layout below is already built when this runs.
	/// </summary>
	protected override void Start ()  {
		base.Start ();
    }

    protected override void Awake()
    {
        base.Awake();

        FXPrefab("LocFX/Loc02", this.transform, 0, 0, 0);

        // Transform.FindChild returns null when no child matches, so .gameObject throws if the
        // scene has no child of this name; every lookup in Awake has the same requirement.
        GameObject tree1 = this.transform.FindChild("tree1").gameObject;
        // The copy becomes a child of its own source, 5102 units to the right in tree1's local
        // space, so it moves with tree1 and is the source for the two copies below.
        GameObject tree1_00 = CopyOb("tree1_00", tree1);
        tree1_00.transform.parent = tree1.transform;
        tree1_00.transform.localPosition = new Vector3(5102, 0, 0);
        CopyObParent("tree1_01", tree1, tree1_00, -1, -372, 34, 0);
        CopyObParent("tree1_02", tree1, tree1_00, -1, 4730, 34, 0);
        SetParallax("tree1", -40, -282, 200, 0, 0, 0);

        GameObject tree2 = this.transform.FindChild("tree2").gameObject;
        CopyObParent("tree2_01", tree2, tree2, -1, -2380, 0, 0);
        SetParallaxY("tree2", -34, 1776, 2, 0, 0, 0, 0);

        GameObject castle2 = this.transform.FindChild("castle2").gameObject;
        FXPrefab("LocFX/Loc20Castle2", castle2.transform, 0, 0, -560);
        SetParallaxY("castle2", -40, 290, 2, 200, 0, 0, 0);

        // FXWater gets the objects' current paths. Later, water4 and the three _Water children
        // move under castle1, and after that these paths no longer resolve through
        // this.transform.FindChild, so these calls must stay ahead of those moves.
        FXWater("water4", "Loc03_Water1", 1, 1, 1, false, 0, 0, 0);

        FXWater("_Water/water1", "Loc13_WaterFlow", 1, 1, 1, false, 0, 0, 0);
        FXWater("_Water/water2", "Loc13_WaterFlow", 1, 1, 1, false, 0, 0, 0);
        FXWater("_Water/water3", "Loc13_WaterFlow", 1, 1, 1, false, 0, 0, 0);
        GameObject castle1 = this.transform.FindChild("castle1").gameObject;
        // An empty pivot under castle1 holds both wheels. Its local position and 41-degree turn
        // about Y are set after parenting, so they are measured in castle1's space and the wheels
        // move with the castle.
        GameObject wheel_parent1 = new GameObject();
        wheel_parent1.name = "wheelP1";
        wheel_parent1.transform.parent = castle1.transform;
        wheel_parent1.transform.localPosition = new Vector3(222, -219, -240);
        wheel_parent1.transform.localEulerAngles = new Vector3(0, 41, 0);
        GameObject wheel = this.transform.FindChild("wheel").gameObject;
        wheel.transform.parent = wheel_parent1.transform;
        wheel.transform.localPosition = new Vector3(0, 0, -10);

        // The NGUI tween loops the wheel's Z rotation from 0 to 360 degrees over 8 seconds, which
        // is one full turn or 45 degrees per second; because 0 and 360 are the same angle, each
        // restart of the Loop style is seamless.
        TweenRotation rot = UITweener.Begin<TweenRotation>(wheel, 8.0f, 0f);
        rot.style = UITweener.Style.Loop;
        rot.from = new Vector3(0, 0, 0);
        rot.to = new Vector3(0, 0, 360);
        // wheel2 is copied after the tween is attached and sits beside the first wheel under the
        // same pivot, at local (-116, 0, 59).
        GameObject wheel2 = CopyOb("wheel2", wheel);
        wheel2.transform.parent = wheel_parent1.transform;
        wheel2.transform.localPosition = new Vector3(-116, 0, 59);

        FXPrefab("LocFX/Loc20Castle1", castle1.transform, 0, 0, -560);

        // water4 is found at the root before it is reparented, because once it is under castle1 a
        // root lookup for "water4" returns null. Its copy water4b is then made with castle1 as
        // parent.
        GameObject water4 = this.transform.FindChild("water4").gameObject;
        water4.transform.parent = castle1.transform;
        CopyObParent("water4b", castle1, water4, -1, 1348, -200, 50);

        GameObject water1 = this.transform.FindChild("_Water/water1").gameObject;
        water1.transform.parent = castle1.transform;
        GameObject water2 = this.transform.FindChild("_Water/water2").gameObject;
        water2.transform.parent = castle1.transform;
        GameObject water3 = this.transform.FindChild("_Water/water3").gameObject;
        water3.transform.parent = castle1.transform;

        // The stump, both detail layers and base1 join castle1 before the SetParallaxY call for
        // castle1 below, so that call happens on the assembled group; the SetLocalZ values put the
        // two detail layers at different depths, -370 and -50, inside it.
        GameObject stump = this.transform.FindChild("stump").gameObject;
        stump.transform.parent = castle1.transform;
        GameObject castle1det = this.transform.FindChild("castle1det").gameObject;
        castle1det.transform.parent = castle1.transform;
        castle1det.transform.SetLocalZ(-370);

        GameObject castle1det2 = this.transform.FindChild("castle1det2").gameObject;
        castle1det2.transform.parent = castle1.transform;
        castle1det2.transform.SetLocalZ(-50);

        GameObject base1 = this.transform.FindChild("base1").gameObject;
        base1.transform.parent = castle1.transform;

        SetParallaxY("castle1", -40, 1090, 2, 200, 0, 0, 0);

        CopyObMultiply("sky1", 10, -60, -1000, 0, 1200);
        CopyObMultiply("sky2", 14, -50, -1000, 0, 600);
        CopyObMultiply("sky3", 14, -40, -1000, 0, 500);

        // sky2_00 is looked up only after the sky2 CopyObMultiply call. The leaf effect hangs from
        // it at local (2446, 366, 100), so it moves with that sky piece.
        GameObject sky2_00 = this.transform.FindChild("sky2_00").gameObject;
        FXPrefab("LocFX/Loc20Leaf", sky2_00.transform, 2446, 366, 100);

        GameObject grass1 = this.transform.FindChild("grass1").gameObject;

        FXPrefab("LocFX/Loc02Sparks", grass1.transform, 0, 10, -30);
        GrassSwim(grass1, 1, 3, 2);

        // grass1p is copied from grass1 after grass1's sway and sparks are set up, and then grass1
        // is hidden. grass1 still serves as a copy source below and is not switched back on in
        // this method.
        GameObject grass1p = CopyOb("grass1p", grass1);
        grass1.SetActive(false);
        GameObject grass2 = this.transform.FindChild("grass2").gameObject;
        GameObject grass3 = this.transform.FindChild("grass3").gameObject;

        GrassSwim(grass2, 1, 3, 6);
        GrassSwim(grass3, 1, 3, 8);
        FXPrefab("LocFX/Loc02Sparks", grass2.transform, 0, 10, -30);
        FXPrefab("LocFX/Loc02Sparks", grass3.transform, 0, 10, -30);

        // The row of copies under grass1p cycles through grass1, grass2 and grass3 as sources,
        // with X offsets from 338 to 9307 and small Y offsets between -5 and 16.
        CopyObParent("grass1_01", grass1p, grass1, 1, 997, 0, 0);
        CopyObParent("grass1_02", grass1p, grass2, 1, 338, 7, 0);
        CopyObParent("grass1_03", grass1p, grass3, 1, 581, 9, 0);
        CopyObParent("grass1_04", grass1p, grass1, 1, 1604, 3, 0);
        CopyObParent("grass1_05", grass1p, grass2, 1, 1307, 16, 0);
        CopyObParent("grass1_06", grass1p, grass3, 1, 1918, 10, 0);
        CopyObParent("grass1_07", grass1p, grass1, 1, 2357, -5, 0);
        CopyObParent("grass1_08", grass1p, grass2, 1, 2565, 2, 0);
        CopyObParent("grass1_09", grass1p, grass3, 1, 2940, 9, 0);
        CopyObParent("grass1_10", grass1p, grass1, 1, 3336, -2, 0);
        CopyObParent("grass1_11", grass1p, grass2, 1, 4000, 14, 0);
        CopyObParent("grass1_12", grass1p, grass3, 1, 3686, 10, 0);
        CopyObParent("grass1_13", grass1p, grass1, 1, 4386, -5, 0);
        CopyObParent("grass1_14", grass1p, grass2, 1, 4611, 2, 0);
        CopyObParent("grass1_15", grass1p, grass3, 1, 4967, 9, 0);
        CopyObParent("grass1_16", grass1p, grass1, 1, 5271, -2, 0);
        CopyObParent("grass1_17", grass1p, grass2, 1, 5621, 14, 0);
        CopyObParent("grass1_18", grass1p, grass3, 1, 5945, 10, 0);
        CopyObParent("grass1_19", grass1p, grass1, 1, 6425, -5, 0);
        CopyObParent("grass1_20", grass1p, grass2, 1, 6787, 2, 0);
        CopyObParent("grass1_21", grass1p, grass3, 1, 7024, 9, 0);
        CopyObParent("grass1_22", grass1p, grass1, 1, 7472, -2, 0);
        CopyObParent("grass1_23", grass1p, grass2, 1, 7835, 14, 0);
        CopyObParent("grass1_24", grass1p, grass3, 1, 8087, 10, 0);
        CopyObParent("grass1_26", grass1p, grass1, 1, 8764, -2, 0);
        CopyObParent("grass1_27", grass1p, grass2, 1, 8984, 14, 0);
        CopyObParent("grass1_28", grass1p, grass3, 1, 9307, 10, 0);

        // Position and scale are set on grass1p after its children are added. Unity applies the
        // parent's 0.8 scale to the children's local offsets, so a child at local X 1000 ends up
        // 800 units from grass1p's origin in its parent's space.
        grass1p.transform.localPosition = new Vector3(-3320, 1150, -60);
        SetParallax("grass1p", 15, 80, 0, 0, 0, 0);
        grass1p.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        GameObject grass4 = this.transform.FindChild("grass4").gameObject;
        GrassSwim(grass4, 1, 3, 0);
        GameObject grass4p = CopyOb("grass4p", grass4);
        // grass4 is hidden while grass4p's row is built from it and grass5, and it is switched on
        // again at the end of Awake.
        grass4.SetActive(false);
        GameObject grass5 = this.transform.FindChild("grass5").gameObject;
        GrassSwim(grass5, 1, 3, 4);

        CopyObParent("grass2_01", grass4p, grass4, 1, 1107, -11, 0);
        CopyObParent("grass2_02", grass4p, grass5, 1, 1801, -20, 0);
        CopyObParent("grass2_03", grass4p, grass4, 1, 3703, 34, 0);
        CopyObParent("grass2_04", grass4p, grass5, 1, 3425, -32, 0);
        CopyObParent("grass2_05", grass4p, grass4, 1, 2278, 3, 0);
        CopyObParent("grass2_06", grass4p, grass5, 1, 4847, -24, 0);
        CopyObParent("grass2_07", grass4p, grass4, 1, 6506, -24, 0);
        CopyObParent("grass2_08", grass4p, grass5, 1, 7819, -24, 0);
        CopyObParent("grass2_09", grass4p, grass4, 1, 8622, 3, 0);
        CopyObParent("grass2_10", grass4p, grass5, 1, 9023, -24, 0);

        grass4p.transform.localPosition = new Vector3(-3342, 1174, 10);
        SetParallax("grass4p", 12, 80, 0, 0, 0, 0);
        grass4p.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // These scales are set after grass2 through grass5 served as copy sources above, so every
        // copy was made before this change.
        grass2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        grass3.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        grass4.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        grass5.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        SetParallaxY("grass2", -26, -144, 1900, -613, 0, 0, 0);
        SetParallaxY("grass3", -22, 3274, 1900, -613, 0, 0, 0);
        SetParallaxY("grass4", -26, 4620, 1660, -825, 0, 0, 0);
        SetParallaxY("grass5", -22, 2072, 1900, -613, 0, 0, 0);

        // Only grass4 is reactivated here; grass1 stays inactive from when it was hidden earlier.
        grass4.SetActive(true);
    }
}
