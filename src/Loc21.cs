/*
 * Lays out another decorated level in Awake. It attaches the base effect prefab, starts water
 * effects on their scene paths, and assembles ground pieces, columns, statues, the chest and trees
 * under base1, base6, base7 and tree2. It then tiles these by copying, builds two grass rows and
 * sky copies, and applies parallax to each group. Start adds nothing beyond the base class. The
 * order of steps decides the result: a copy includes whatever children its source holds at that
 * moment, as the nested paths looked up after base1_02 is made show, and every path lookup from
 * this transform must happen before that object moves under another parent.
 */
using UnityEngine;

public class Loc21 : GameDecore {

	public Loc21(){
	}

	/// <summary>
	/// Start only defers to GameDecore; the layout is complete once Awake has run.
	/// </summary>
	protected override void Start ()  {
		base.Start ();
    }

    protected override void Awake()
    {
        base.Awake();

        FXPrefab("LocFX/Loc01", this.transform, 0, 0, 0);

        // These water effects start on the original scene paths before base7water, base2water,
        // base1water and the statue streams move under other parents below, after which these
        // paths no longer resolve from this transform.
        FXWater("base2water", "Loc03_Water1", 1, 1, 1, false, 0, 0, 0);
        FXWater("base7water", "Loc03_Water1", 1, 1, 1, false, 0, 0, 0);

        FXWater("_Water/base1water", "Loc13_WaterFlow", 1, 1, 1, false, 0, 0, 0);
        FXWater("_Water/statue1water1", "Loc13_WaterFlow", 1, 1, 1, false, 0, 0, 0);
        FXWater("_Water/statue1water2", "Loc03_Water1", 1, 1, 1, false, 0, 0, 0);

        GameObject base6 = this.transform.FindChild("base6").gameObject;
        // base6 receives a copy of itself as a child 1069 units across, and its parallax is set
        // only after that copy exists.
        CopyObParent("base6_02", base6, base6, 1, 1069, 0, 0);
        SetParallaxY("base6", -50, 1124, -74, 250, 0, 0, 0);

        GameObject base7 = this.transform.FindChild("base7").gameObject;
        GameObject base7water = this.transform.FindChild("base7water").gameObject;
        // base7water becomes part of base7 before any copies are taken from base7.
        base7water.transform.parent = base7.transform;

        // base7_02 is placed 800 units to the left and then serves as the source for base7_03 and
        // base7_04, so those two start from the copy.
        GameObject base7_02 = CopyObParent("base7_02", base7, base7, 1, -800, 0, 0);
        CopyObParent("base7_03", base7, base7_02, -1, 800, 0, 0);
        CopyObParent("base7_04", base7, base7_02, -1, 1556, 0, -10);
        SetParallaxY("base7", -60, 978, -77, 300, 0, 0, 0);

        GameObject base1 = this.transform.FindChild("base1").gameObject;
        CopyObParent("base1_Left", base1, base1, -1, -463, 0, 0);
        GameObject base2 = this.transform.FindChild("base2").gameObject;
        GameObject colonn = this.transform.FindChild("colonn").gameObject;
        GameObject base2water = this.transform.FindChild("base2water").gameObject;
        GameObject arfa = this.transform.FindChild("arfa").gameObject;
        GameObject chest = this.transform.FindChild("chest").gameObject;

        GameObject base1water = this.transform.FindChild("_Water/base1water").gameObject;

        // The four water copies are made while base1water is still at its original path. After
        // that, the source itself moves under base2 at local (106, 53, -10).
        CopyObParent("base1water_02", base2, base1water, -1, -240, 46, -10);
        CopyObParent("base1water_03", base2, base1water, 1, -125, 52, -10);
        CopyObParent("base1water_04", base2, base1water, -1, -7, 53, -10);
        CopyObParent("base1water_05", base2, base1water, -1, 225, 51, -10);
        base1water.transform.parent = base2.transform;
        base1water.transform.localPosition = new Vector3(106, 53, -10);
        base2water.transform.parent = base2.transform;

        // base2 and colonn join base1 before base2 is copied twice, and base1 is copied into
        // base1_02 only after that, so base1_02 carries base2, base2_02, base2_03 and the columns;
        // the paths looked up a few lines down depend on this order.
        base2.transform.parent = base1.transform;
        colonn.transform.parent = base1.transform;
        CopyObParent("colonn_02", base2, colonn, 1, 277, 130, 0);
        CopyObParent("base2_02", base1, base2, 1, 1110, 6, 0);
        CopyObParent("base2_03", base1, base2, 1, 1692, 6, 0);

        // base1_02 is taken before colonn_03, the chest, arfa, statue1 and tree1 are placed under
        // base1, so none of them appear in that copy.
        GameObject base1_02 = CopyObParent("base1_02", base1, base1, -1, 4700, 0, 0);
        GameObject colonn_03 = CopyObParent("colonn_03", base1, colonn, 1, 3307, 107, -10);
        colonn_03.transform.localEulerAngles = new Vector3(0, 0, -4);

        this.transform.FindChild("base1/base1_02/base2_02").gameObject.SetActive(false);
        this.transform.FindChild("base1/base1_02/base2/base1water_03").gameObject.SetActive(false);
        this.transform.FindChild("base1/base1_02/base2_03/base1water").gameObject.SetActive(false);
        this.transform.FindChild("base1/base2_02/base1water_03").gameObject.SetActive(false);
        GameObject base2_02_1 = this.transform.FindChild("base1/base2_02/base1water_04").gameObject;
        // A negative X scale flips the water piece horizontally and narrows it: -0.3 gives a
        // mirrored piece 30% as wide, and -0.6 gives one 60% as wide.
        base2_02_1.transform.localScale = new Vector3(-0.3f, 1, 1);
        GameObject base2_02_2 = this.transform.FindChild("base1/base2_02/base1water_05").gameObject;
        base2_02_2.transform.localScale = new Vector3(-0.6f, 1, 1);

        // The chest's position of (4512, -77, -50) is set after parenting, so it is measured in
        // base1's space.
        chest.transform.parent = base1.transform;
        chest.transform.localPosition = new Vector3(4512, -77, -50);
        arfa.transform.parent = base1.transform;

        GameObject statue1 = this.transform.FindChild("statue1").gameObject;
        GameObject statue1water2 = this.transform.FindChild("_Water/statue1water2").gameObject;
        GameObject statue1water1 = this.transform.FindChild("_Water/statue1water1").gameObject;
        // Both statue streams move into statue1 before statue1 is copied at X 2962, and the
        // statue's Z of -80 is set after it joins base1.
        statue1water2.transform.parent = statue1.transform;
        statue1water1.transform.parent = statue1.transform;
        statue1water2.transform.SetLocalZ(-20);
        statue1water1.transform.SetLocalZ(-30);
        statue1.transform.parent = base1.transform;
        statue1.transform.SetLocalZ(-80);
        CopyObParent("statue1_02", base1, statue1, 1, 2962, 26, -80);
        // SetParallaxY for base1 runs before tree1 and tree1_02 are added to base1 in the tree
        // section below.
        SetParallaxY("base1", -40, -286, 34, 200, 0, 0, 0);

        GameObject tree2 = this.transform.FindChild("tree2").gameObject;
        // tree2_02 is the source for the remaining tree copies; most go under tree2, and one goes
        // under base6 at (1059, 102, 40).
        GameObject tree2_02 = CopyObParent("tree2_02", tree2, tree2, 1, -58, -160, 0);
        CopyObParent("tree2_03", tree2, tree2_02, 1, 4553, 25, 0);
        CopyObParent("tree2_04", tree2, tree2_02, -1, 4626, -137, -10);
        CopyObParent("tree2_05", base6, tree2_02, 1, 1059, 102, 40);
        CopyObParent("tree2_06", tree2, tree2_02, -1, 1289, 83, 0);
        CopyObParent("tree2_07", tree2, tree2_02, -1, 4694, -214, 0);
        CopyObParent("tree2_08", tree2, tree2_02, -1, -167, -324, 0);
        CopyObParent("tree2_09", tree2, tree2_02, -1, -189, -179, -20);
        CopyObParent("tree2_10", tree2, tree2_02, 1, 4825, -160, 20);
        SetParallaxY("tree2", -46, -707, -77, 300, 0, 0, 0);

        // These reuse the names tree2_07 and tree2_08 under base6, while the earlier objects with
        // those names sit under tree2, so paths through the two parents stay distinct. Both are
        // halved in size after copying.
        GameObject tree2_07 = CopyObParent("tree2_07", base6, tree2_02, -1, -225, 23, -30);
        tree2_07.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        GameObject tree2_08 = CopyObParent("tree2_08", base6, tree2_02, -1, 844, 23, -30);
        tree2_08.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        GameObject tree1 = this.transform.FindChild("tree1").gameObject;
        tree1.transform.parent = base1.transform;
        tree1.transform.localPosition = new Vector3(4100, 75, -50);
        CopyObParent("tree1_02", base1, tree1, -1, 1766, 75, -50);

        GameObject grass1 = this.transform.FindChild("grass1").gameObject;
        GameObject grass2 = this.transform.FindChild("grass2").gameObject;
        GameObject grass3 = this.transform.FindChild("grass3").gameObject;
        GameObject grass4 = this.transform.FindChild("grass4").gameObject;
        GameObject grass5 = this.transform.FindChild("grass5").gameObject;

        // grass1p starts as a copy of grass1 and receives ten copies that cycle through grass1 to
        // grass5; grass2p repeats the pattern with the same child names under a separate parent.
        GameObject grass1p = CopyOb("grass1p", grass1);
        CopyObParent("grass2_01", grass1p, grass1, 1, 1969, 0, 0);
        CopyObParent("grass2_02", grass1p, grass2, 1, 1191, 6, 0);
        CopyObParent("grass2_03", grass1p, grass3, 1, 4465, -5, 0);
        CopyObParent("grass2_04", grass1p, grass4, 1, 3443, 14, 0);
        CopyObParent("grass2_05", grass1p, grass5, 1, 2278, -27, 0);
        CopyObParent("grass2_06", grass1p, grass1, 1, 3726, 9, 0);
        CopyObParent("grass2_07", grass1p, grass2, 1, 6025, 9, 0);
        CopyObParent("grass2_08", grass1p, grass3, 1, 6753, -5, 0);
        CopyObParent("grass2_09", grass1p, grass4, 1, 8563, 14, 0);
        CopyObParent("grass2_10", grass1p, grass5, 1, 8292, -18, 0);
        // Position, parallax and the 0.75 scale are applied after the children are placed, so the
        // scale shrinks their offsets too: local X 8563 ends about 6422 units from grass1p's
        // origin.
        grass1p.transform.localPosition = new Vector3(-3342, 1188, -50);
        SetParallax("grass1p", -4, -10, 0, 0, 0, 0);
        grass1p.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);

        GameObject grass2p = CopyOb("grass2p", grass1);
        CopyObParent("grass2_01", grass2p, grass1, 1, 4474, -1, 0);
        CopyObParent("grass2_02", grass2p, grass2, 1, 2695, 6, 0);
        CopyObParent("grass2_03", grass2p, grass3, 1, 5357, -11, 0);
        CopyObParent("grass2_04", grass2p, grass4, 1, 1762, 7, 0);
        CopyObParent("grass2_05", grass2p, grass5, 1, 4245, -30, 0);
        CopyObParent("grass2_06", grass2p, grass1, 1, 7933, -25, 0);
        CopyObParent("grass2_07", grass2p, grass2, 1, 7107, -5, 0);
        CopyObParent("grass2_08", grass2p, grass3, 1, 8809, -209, 0);
        CopyObParent("grass2_09", grass2p, grass4, 1, 8992, -170, 0);
        // The offset of -1366 puts this piece left of grass2p's origin, about 683 units left of it
        // after the 0.5 scale.
        CopyObParent("grass2_10", grass2p, grass5, 1, -1366, -270, 0);
        grass2p.transform.localPosition = new Vector3(-2666, 1446, -50);
        SetParallax("grass2p", -28, 3, 0, 0, 0, 0);
        grass2p.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        CopyObMultiply("sky1", 7, -70, -1000, -12, 1000);
        CopyObMultiply("sky2", 8, -64, -1000, -18, 600);

        // The grass templates are passed to DisOb only after every copy has been taken from them,
        // because both grass rows use them as sources.
        DisOb("grass1");
        DisOb("grass2");
        DisOb("grass3");
        DisOb("grass4");
        DisOb("grass5");
    }
}
