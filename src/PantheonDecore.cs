/*
 * Builds a decorated scene from objects that already sit under this transform, mostly by finding
 * each one by name, reparenting it and placing it. Awake runs once, in order: the effect prefab,
 * the tilted ground group base0, the mountains, the loose grass, the nine hidden chest containers,
 * then one container per numbered point. Name suffixes are the link to PantheonGarbageBase.
 * "_AlphaV", "_Alpha" and "_PartSyst" are appended before that component is added to a point,
 * because its Awake reads them. GetChestIndex and GetChestGo expose the chest containers once
 * Awake has filled arrgo.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class PantheonDecore : LocDecoreBase
{
    /// <summary>
    /// Group for the ground layers and water, rotated and scaled as one unit at the end of the
    /// base0 region; Base0Parent needs it to exist already.
    /// </summary>
    GameObject base0;
    /// <summary>
    /// The chest containers in the fixed order C_Chest01..C_Chest09, so index 0 is chest01. It
    /// stays null until Awake has run C_Chest, so the chest accessors need Awake first.
    /// </summary>
    GameObject[] arrgo;

    public PantheonDecore()
    {
    }

    /// <summary>
    /// Order matters because transform.Find with a plain name only searches direct children. Each
    /// named object has to be found before any step moves it into another parent.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        FXPrefab("LocFX/Loc01", transform, 0, 0, 0);

        #region base0

        // Created at the world origin and parented with the keep-world-position setter. Children
        // are attached first, and the pose is applied afterwards.
        base0 = new GameObject();
        base0.name = "base0";
        base0.transform.parent = transform;

        GameObject far = transform.Find("far").gameObject;
        // The copy is taken before SetParallaxY adds a Parallax component to far, so far0b has
        // none. As a child of far it follows far's transform, offset 1000 along X.
        CopyObParent("far0b", far, far, 1, 1000.0f, 0, 0);
        SetParallaxY(far, -40, -408f, 44f, 998f, 0, 0, 0);

        var water = FXWater("_Water/waterIslandR", "P_Water2");
        water.transform.parent = base0.transform;
        water.transform.localPosition = new Vector3(3592f, -178f, 0f);
        // 2000 is the value of Unity's standard Geometry render queue, so this water gets a
        // material copy drawn in that queue.
        SetRenderQueue(water, 2000);

        var waterMask = FXWater("_Water/waterMask", "P_Water2");
        waterMask.transform.parent = base0.transform;
        waterMask.transform.localPosition = new Vector3(3044f, -187f, 0f);

        var base1 = Base0Parent("base1");
        Base0Parent("base2");
        Base0Parent("base3");
        Base0Parent("base3_1");
        Base0Parent("base4");

        // base6b is moved into base6 before base6 is copied below, so the mirrored copy base6b
        // under base0 carries its own duplicate of that child.
        GameObject base6 = transform.Find("base6").gameObject;
        var base6b = transform.Find("base6b").gameObject;
        base6b.transform.parent = base6.transform;
        base6b.transform.SetLocalZ(0);
        var base5 = Base0Parent("base5");
        Base0Parent("base6");
        var base7 = Base0Parent("base7");

        var water1 = FXWater("baseWater/water1", "P_Water1");
        var water2 = FXWater("baseWater/water2", "P_Water1");
        var water3 = FXWater("baseWater/water3", "P_Water1");
        var water4 = FXWater("baseWater/water4", "P_Water1");
        var water7 = FXWater("baseWater/water7", "P_Water1");
        water1.transform.parent = base0.transform;
        water2.transform.parent = base0.transform;
        water3.transform.parent = base0.transform;
        water4.transform.parent = base0.transform;
        water7.transform.parent = base0.transform;
        water1.transform.SetLocalZ(10);
        water2.transform.SetLocalZ(10);
        water3.transform.SetLocalZ(10);
        water4.transform.SetLocalZ(10);
        water7.transform.SetLocalZ(10);

        // An xs of -1 mirrors each copy horizontally, for example base1b is a flipped base1 at
        // x=-4024 inside base0. Z values are set to match the originals' layering, such as 10 for
        // water2b.
        CopyObParent("base1b", base0, base1, -1, -4024.0f, -339.91f, 0);
        CopyObParent("base6b", base0, base6, -1, 4142, -258, -10);
        CopyObParent("base5b", base0, base5, -1, 3428f, 186.78f, 0);
        CopyObParent("water2b", base0, water2, -1, 4016f, -173.51f, 10);
        CopyObParent("base7b", base0, base7, -1, -3137, -4, 5);

        // This comes after every child is attached, so the 56° X tilt and 1.7 Y stretch apply to
        // the whole group. Setting this pose first would make the parent setter counter-transform
        // each child to keep its world pose.
        base0.transform.localPosition = new Vector3(0f, 1562f, 806f);
        base0.transform.localEulerAngles = new Vector3(56.0f, 0, 0);
        base0.transform.localScale = new Vector3(1f, 1.7f, 1f);

        #endregion

        #region mount

        GameObject mount1 = transform.Find("mount1").gameObject;
        var mount2 = transform.Find("mount2").gameObject;
        GameObject mount3 = transform.Find("mount3").gameObject;

        // mount1b and mount3b are mirrored copies. mount3b is parented to mount1 as well, so it
        // moves with mount1 together with mount2 and mount3.
        CopyObParent("mount1b", mount1, mount1, -1, -803f, -0, 0);
        mount2.transform.parent = mount1.transform;
        mount3.transform.parent = mount1.transform;
        CopyObParent("mount3b", mount1, mount3, -1, 3753f, -27f, 0);

        SetParallaxY(mount1, -60, -408f, 0f, 1000, 0, 0, 0);
        #endregion

        // These stay direct children of this transform, and their positions are local to it.
        PosGO("grass2", -2328f, 1198f, 199f);
        PosGO("grass3", -2002f, 1418f, 549f);
        PosGO("grass5", -1721f, 1426f, 532f);
        PosGO("grass6", -1791f, 1506f, 588f);
        PosGO("grass7", -549f, 1137f, 78f);
        PosGO("grass8", -1520f, 1494f, 680f);

        var grass9 = PosGO("grass9", 2038f, 1153f, 85f);
        var grass10 = PosGO("grass10", 1560f, 1118f, 78f);
        // Same settings for both except the last argument (0 and 1), so the two tufts are set
        // apart in that value.
        ShaderSwiming.Set(grass9, ShaderSwiming.Mode.Top, 7, 16.0f, 0f);
        ShaderSwiming.Set(grass10, ShaderSwiming.Mode.Top, 7, 16.0f, 1f);

        PosGO("grass15", 1725f, 1647f, 884f);
        PosGO("grass1", -3262f, 1184f, 125f);

        // The copies are taken after ShaderSwiming.Set has run, so they are cloned from the
        // already configured grass9 and grass10.
        var grass9b_PosGO = CopyObParent("grass9b_PosGO", base.gameObject, grass9, 1, -3332f, 1153f, 65f);
        var grass10b_PosGO = CopyObParent("grass10b_PosGO", base.gameObject, grass10, 1, -2883f, 1118f, 78f);

        #region chest
        C_Chest();
        #endregion
        // Each point builds a container via C_Point, and all but C_point35 move named objects into
        // it. Each one ends by adding PantheonGarbageBase.
        C_point21();
        C_point13();
        C_point15();
        C_point18();
        C_point38();
        C_point34();

        C_point24();
        C_point25();
        C_point27();
        C_point33();
        C_point35();
        C_point37();
        
    }

    void C_Chest()
    {
        // The size 9 fixes the index range used by GetChestIndex and GetChestGo.
        arrgo = new GameObject[9];

        arrgo[0] = C_Chest01();
        arrgo[1] = C_Chest02();
        arrgo[2] = C_Chest03();
        arrgo[3] = C_Chest04();
        arrgo[4] = C_Chest05();
        arrgo[5] = C_Chest06();
        arrgo[6] = C_Chest07();
        arrgo[7] = C_Chest08();
        arrgo[8] = C_Chest09();

        // Every chest container starts inactive, and a caller activates the one returned by
        // GetChestGo. These containers get no PantheonGarbageBase here.
        for(int i = 0; i < arrgo.Length; i++)
        {
            arrgo[i].SetActive(false);
        }
    }

    public int GetChestIndex()
    {
        // The int overload of Random.Range excludes its upper bound. With 9 entries, the result is
        // 0..8, always a valid GetChestGo index.
        return UnityEngine.Random.Range(0, arrgo.Length);//0-8
    }

    public GameObject GetChestGo(int index)
    {
        // Out-of-range indices, negative or 9 and above, return null instead of throwing.
        if (index >= 0 && index < arrgo.Length)
        {
            return arrgo[index];
        }

        return null;
    }

    GameObject C_Chest01()
    {
        // Unlike the other chests, chest1 is found directly and gets its own water, parented first
        // so it moves with chest1 when chest1 is re-homed.
        var cont = C_Point("chest01", -1886f, 1400f, 527f);
        var chest1 = transform.Find("chest1").gameObject;
        var chest1Water = FXWater("_Water/chest1Water", "P_Water2");

        chest1Water.transform.parent = chest1.transform;
        chest1Water.transform.SetLocalZ(0);
        chest1.transform.parent = cont.transform;
        chest1.transform.localPosition = new Vector3(0f, 0f, 0f);

        // The water gets "_Alpha" and the chest "_AlphaV", so PantheonGarbageBase puts them in
        // different fade lists.
        chest1.name += "_AlphaV";
        chest1Water.name += "_Alpha";

        return cont;
    }

    GameObject C_Chest02()
    {
        var cont = C_Point("chest02", -2752f, 1160f, 180f);
        // A zero offset puts the chest at the container origin. Its name becomes "chest2_PosGO"
        // here and "chest2_PosGO_AlphaV" on the next line.
        var chest2 = PosGOparent("chest2", 0, 0, 0, cont);
        chest2.name += "_AlphaV";



        return cont;
    }

    GameObject C_Chest03()
    {
        var cont = C_Point("chest03", -2982f, 1177f, 200f);
        var chest3 = PosGOparent("chest3", 0, 0, 0, cont);
        chest3.name += "_AlphaV";

        return cont;
    }

    GameObject C_Chest04()
    {
        var cont = C_Point("chest04", -306f, 1164f, 182f);
        var chest4 = PosGOparent("chest4", 0, 0, 0, cont);
        chest4.name += "_AlphaV";

        return cont;
    }

    GameObject C_Chest05()
    {
        var cont = C_Point("chest05", 1745f, 1408f, 538f);
        var chest5 = PosGOparent("chest5", 0, 0, 0, cont);
        chest5.name += "_AlphaV";

        return cont;
    }

    GameObject C_Chest06()
    {
        var cont = C_Point("chest06", -443f, 1364f, 462f);
        var chest6 = PosGOparent("chest6", 0, 0, 0, cont);
        chest6.name += "_AlphaV";

        return cont;
    }

    GameObject C_Chest07()
    {
        var cont = C_Point("chest07", -3436f, 1183f, 189f);
        var chest7 = PosGOparent("chest7", 0, 0, 0, cont);
        chest7.name += "_AlphaV";

        return cont;
    }

    GameObject C_Chest08()
    {
        var cont = C_Point("chest08", -1522f, 1500f, 674f);
        var chest8 = PosGOparent("chest8", 0, 0, 0, cont);
        chest8.name += "_AlphaV";

        return cont;
    }

    GameObject C_Chest09()
    {
        var cont = C_Point("chest09", 3089f, 1122f, 100f);
        var chest9 = PosGOparent("chest9", 0, 0, 0, cont);
        chest9.name += "_AlphaV";

        return cont;
    }

    #region point27

    void C_point27()
    {
        var cont = C_Point("point27", 2300f,   1500f,200f);

        // Intermediate parent so the water pieces can be tilted like base0 without tilting the
        // point container itself.
        GameObject container = new GameObject();
        container.transform.parent = cont.transform;

        var waterVer2 = FXWater("_Water/waterT1", "WaterDownTop1024", 1, 1, 1);
        var waterVer3 = FXWater("_Water/waterT2", "WaterTopDown1024", 1, 1, 1);
        var waterVer4 = FXWater("_Water/waterT3", "WaterRightLeft1024", 1, 1, 1);
        var waterVer5 = FXWater("_Water/waterT4", "WaterLeftRight1024", 1, 1, 1);

        // The path argument is resolved by transform.Find below this transform. The renamed
        // objects are then placed relative to container.
        GameObject water2x = PosGOparent("_Water/waterT1", 0, -9, 0, container);
        GameObject water3x = PosGOparent("_Water/waterT2", 0, 0, 0, container);
        GameObject water4x = PosGOparent("_Water/waterT3", 142, -17, 0, container);
        GameObject water5x = PosGOparent("_Water/waterT4", -144f, -15f, 0, container);

        // The same 56° tilt and 1.7 Y stretch as base0, applied after the children are attached so
        // they inherit it.
        container.transform.localEulerAngles = new Vector3(56, 0, 0);
        container.transform.localPosition = new Vector3(69f, 2, 521);
        container.transform.localScale = new Vector3(1f, 1.7f, 1f);

        water2x.name += "_Alpha";
        water3x.name += "_Alpha";
        water4x.name += "_Alpha";
        water5x.name += "_Alpha";

        // Added last, so its Awake, which runs at once on an active object, sees the "_Alpha"
        // names appended just above.
        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point33

    void C_point33()
    {
        var cont = C_Point("point33", -1200   ,1200    ,200);
        // The "_PartSyst" suffix lets PantheonGarbageBase find it, and it adds the object only if
        // that transform has a ParticleSystem.
        var partsysGo = FXPrefab("Pantheon/FieldButterfly", cont.transform, -32, -50, -10);
        partsysGo.name += "_PartSyst";

        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point13

    void C_point13()
    {
        var cont = C_Point("point13", -500   ,1500   ,200);

        var tent1 = PosGOparent("tent1", -28f, -21f, 472f, cont);
        var tent2 = PosGOparent("tent2", -136f, 21f, 516f, cont);
        var tent3 = PosGOparent("tent3", -48f, 34f, 525f, cont);
        var tent4 = PosGOparent("tent4", 22f, 39f, 500f, cont);
        var tent5 = PosGOparent("tent5", 66f, -25f, 465f, cont);
        var tent6 = PosGOparent("tent6", 201f, 34f, 524f, cont);
        var tent7 = PosGOparent("tent7", 286f, 47f, 543f, cont);

        var tentGround = transform.Find("tentGround").gameObject;

        tentGround.transform.parent = cont.transform;
        tentGround.transform.localEulerAngles = new Vector3(56, 0, 0);
        tentGround.transform.localPosition = new Vector3(69f, 2, 521);
        tentGround.transform.localScale = new Vector3(1f, 1.7f, 1f);

        // The suffix order matters: a name like "tent1_PosGO_4500_AlphaV" still ends with
        // "_AlphaV", so it is collected.
        tentGround.name += "_PosGO_AlphaV";
        tent1.name += "_4500_AlphaV";
        tent2.name += "_4500_AlphaV";
        tent3.name += "_4000_AlphaV";
        tent4.name += "_4500_AlphaV";
        tent5.name += "_4500_AlphaV";
        tent6.name += "_4000_AlphaV";
        tent7.name += "_4000_AlphaV";

        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point35

    void C_point35()
    {
        // No children are claimed, so the component collects nothing and Show and Hide only toggle
        // activation.
        var cont = C_Point("point35", 1400f, 1200f, 200f);

        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point25

    void C_point25()
    {
        var cont = C_Point("point25", 1200f,1500f,200f);
        var ruins = PosGOparent("ruins", 109f, 29f, 418f, cont);

        // A 14° turn around Y, applied after PosGOparent has placed it.
        ruins.transform.localEulerAngles = new Vector3(0, 14f, 0);
        ruins.name += "_AlphaV";
        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point34

    void C_point34()
    {
        var cont = C_Point("point34", 500f,1200f,200f);
        var road = transform.Find("road").gameObject;
        road.transform.parent = cont.transform;

        road.transform.localEulerAngles = new Vector3(56, 0, 0);
        road.transform.localPosition = new Vector3(-110, 70f, 150f);
        road.transform.localScale = new Vector3(1f, 1.7f, 1f);
        // "_AlphaV" is appended after "_4000", so the name still ends with the suffix
        // PantheonGarbageBase matches.
        road.name += "_4000";

        road.name += "_AlphaV";

        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point21
    void C_point21()
    {
        var cont = C_Point("point21", -3200,1400,200);
        var cave1 = transform.Find("cave1").gameObject;

        // Parented to cave1 at z 10, while caveMask sits at z -40, so the two lie on opposite
        // sides of cave1 in depth.
        var caveWater = FXWater("_Water/caveWater", "WaterTopDown1024");
        caveWater.transform.parent = cave1.transform;
        caveWater.transform.SetLocalZ(10);

        var caveMask = transform.Find("caveMask").gameObject;
        caveMask.transform.parent = cave1.transform;
        caveMask.transform.SetLocalZ(-40);

        // cave1 and caveGrass get separate Parallax components with close correction values, and
        // depths -5 and 0.
        SetParallaxY(cave1, -5, 3132, 1655, 1500, 0, 0, 0);

        var caveGrass = transform.Find("caveGrass").gameObject;
        SetParallaxY(caveGrass, 0, 3180, 1630, 1500, 0, 0, 0);

        cave1.transform.parent = cont.transform;
        caveGrass.transform.parent = cont.transform;
        // The fire prefab is placed under cave1 so it follows it, and "_PartSyst" below makes it
        // start and stop with the point.
        var ps = FXPrefab("Pantheon/FireCave", cave1.transform, -152f, -132f, -10);

        cave1.name += "_AlphaV";
        caveMask.name += "_AlphaV";
        caveGrass.name += "_AlphaV";
        caveWater.name += "_Alpha";
        ps.name += "_PartSyst";
        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion

    #region point15
    void C_point15()
    {
        var cont = C_Point("point15",900,1700,200);
        var bones = PosGOparent("bones", 60f, -20f, 721f, cont);

        var grass11 = PosGOparent("grass11", -288, -38, 676f, cont);
        var grass12 = PosGOparent("grass12", -117f, 9f, 774f, cont);
        var grass14 = PosGOparent("grass14", 353, 16, 780f, cont);

        bones.name += "_AlphaV";
        grass11.name += "_AlphaV";
        grass12.name += "_AlphaV";
        grass14.name += "_AlphaV";

        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point18
    void C_point18()
    {
        var cont = C_Point("point18", 3000f, 1700f, 200);
        var grass16 = PosGOparent("grass16", -525f, 20f, 759f, cont);
        var grass17 = PosGOparent("grass17", -466f, 89f, 844f, cont);
        var grass18 = PosGOparent("grass18", -110f, 67f, 752f, cont);
        var grass19 = PosGOparent("grass19", 690f, 47f, 793f, cont);

        var grass20 = PosGOparent("grass20", 12f, -21f, 666f, cont);
        var grass21 = PosGOparent("grass21", -52f, -42f, 661f, cont);

        // An xs of 1 keeps these copies unmirrored. They are taken before the originals get
        // "_AlphaV", and their names are replaced by copyName anyway.
        var grass16b = CopyObParent("grass16b", cont, grass16, 1, 303f, -50f, 635f);
        var grass17b = CopyObParent("grass17b", cont, grass17, 1, 480f, 20f, 720f);
        var grass18b = CopyObParent("grass18b", cont, grass18, 1, 572, 69f, 781f);
        var grass19b = CopyObParent("grass19b", cont, grass19, 1, -192f, 1f, 685f);
        var grass20b = CopyObParent("grass20b", cont, grass20, 1, 398, 20f, 720f);

        var stonehenge1 = PosGOparent("stonehenge1", 25, 174f, 901f, cont);
        var stonehenge2 = PosGOparent("stonehenge2", 27f, 165f, 938f, cont);
        var stonehenge3 = PosGOparent("stonehenge3", 240f, -32f, 739f, cont);
        var stonehenge4 = PosGOparent("stonehenge4", 196f, 125f, 942f, cont);
        var stonehenge5 = PosGOparent("stonehenge5", 288f, 82f, 820f, cont);
        var stonehenge6 = PosGOparent("stonehenge6", 235f, 68f, 863f, cont);
        var stonehenge7 = PosGOparent("stonehenge7", -319f, 42f, 759f, cont);
        var stonehenge8 = PosGOparent("stonehenge8", -397f, 104f, 848f, cont);

        grass16.name += "_AlphaV";
        grass17.name += "_AlphaV";
        grass18.name += "_AlphaV";
        grass19.name += "_AlphaV";
        grass20.name += "_AlphaV";
        grass21.name += "_AlphaV";
        grass16b.name += "_AlphaV";
        grass17b.name += "_AlphaV";
        grass18b.name += "_AlphaV";
        grass19b.name += "_AlphaV";
        grass20b.name += "_AlphaV";
        stonehenge1.name += "_AlphaV";
        stonehenge2.name += "_AlphaV";
        stonehenge3.name += "_AlphaV";
        stonehenge4.name += "_AlphaV";
        stonehenge5.name += "_AlphaV";
        stonehenge6.name += "_AlphaV";
        stonehenge7.name += "_AlphaV";
        stonehenge8.name += "_AlphaV";

        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point38
    void C_point38()
    {
        var cont = C_Point("point38", 3600,1200,200);
        var stone1 = PosGOparent("stone1", -286, -10, -56, cont);

        stone1.name += "_AlphaV";

        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point24
    void C_point24()
    {
        var cont = C_Point("point24", 0   ,1500   ,200);

        var bridgeP1 = PosGOparent("bridgeP1", 184, -45, 364, cont);
        var bridgeP2 = PosGOparent("bridgeP2", -46, 14, 445, cont);
        var bridgeP3 = PosGOparent("bridgeP3", 48f, 23, 510, cont);
        var bridgeP4 = PosGOparent("bridgeP4", 85, -54, 415, cont);
        var bridgeP5 = PosGOparent("bridgeP5", 337, -39, 443, cont);

        var grass22 = PosGOparent("grass22", 375f, 7f, 468f, cont);
        var grass23 = PosGOparent("grass23", 115, 59, 558, cont);

        // Same mode and amounts for both tufts, with the last argument differing (0 and 10).
        ShaderSwiming.Set(grass22, ShaderSwiming.Mode.Top, 20, 4f, 0f);
        ShaderSwiming.Set(grass23, ShaderSwiming.Mode.Top, 20, 4f, 10f);

        bridgeP1.name += "_AlphaV";
        bridgeP2.name += "_AlphaV";
        bridgeP3.name += "_AlphaV";
        bridgeP4.name += "_AlphaV";
        bridgeP5.name += "_AlphaV";
        grass22.name += "_AlphaV";
        grass23.name += "_AlphaV";
        
        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion
    #region point37
    void C_point37()
    {
        var cont = C_Point("point37", 2900, 1280, 200);
        var Ships = transform.Find("ships").gameObject;
        // The water is parented to Ships before Ships moves into cont, so it travels with the
        // ships.
        var WaterShips = FXWater("_Water/shipsWater", "P_Water2");
        WaterShips.transform.parent = Ships.transform;
        Ships.transform.parent = cont.transform;

        var Flag = FXWater("_Water/shipsSail", "P_Flag");
        Flag.transform.parent = Ships.transform;
        // Set after parenting, so (-77, 92, 10) is relative to Ships.
        Flag.transform.localPosition = new Vector3(-77, 92, 10);

        SetParallaxY(Ships, 2, 107, 3089, 1500, 0, 0, 0);

        Ships.name += "_AlphaV";
        WaterShips.name += "_Alpha";
        Flag.name += "_Alpha";


        var ShipsBarrel = transform.Find("shipsBarrel").gameObject;
        var WaterShipsBarrel = FXWater("_Water/shipsBarrelWater", "P_Water2");
        WaterShipsBarrel.transform.parent = ShipsBarrel.transform;
        WaterShipsBarrel.transform.SetLocalZ(10);
        ShipsBarrel.transform.parent = cont.transform;

        // Unlike Ships, the barrel gets non-zero values for the last three Parallax fields: swingy
        // 1, swingspeedy 2, swingphasay 0.
        SetParallaxY(ShipsBarrel, 2.1f, 235f, 3089, 1500, 1f, 2, 0f);

        ShipsBarrel.name += "_AlphaV";
        WaterShipsBarrel.name += "_Alpha";

        cont.AddComponent<PantheonGarbageBase>();
    }
    #endregion

    /// <summary>
    /// Creates an empty named container under this transform at the given local position.
    /// </summary>
    GameObject C_Point(string name, float x, float y, float z)
    {
        // The initializer sets parent before localPosition, so the coordinates are local to this
        // transform.
        return new GameObject {
            name = name,
            transform = {
                parent = transform,
                localPosition = new Vector3(x, y, z)
            }
        };
    }

    #region Common Utilities

    /// <summary>
    /// Precondition: the named object must still be a direct child of this transform, or Find
    /// returns null and .gameObject throws. Its local Z is zeroed under base0.
    /// </summary>
    GameObject Base0Parent(string name)
    {
        GameObject prefitem = transform.Find(name).gameObject;
        prefitem.transform.parent = base0.transform;
        prefitem.transform.SetLocalZ(0);
        return prefitem;
    }

    /// <summary>
    /// Needs a direct child with that name. After the "_PosGO" rename the same name can't be found
    /// again, so each object can be claimed once.
    /// </summary>
    GameObject PosGO(string name, float x, float y, float z)
    {
        GameObject prefitem = transform.Find(name).gameObject;
        prefitem.name = name + "_PosGO";
        prefitem.transform.localPosition = new Vector3(x, y, z);
        return prefitem;
    }

    /// <summary>
    /// The parent setter keeps the world pose, so the localPosition written afterwards is what
    /// places the object inside parentOb.
    /// </summary>
    GameObject PosGOparent(string name, float x, float y, float z, GameObject parentOb)
    {
        GameObject prefitem = transform.Find(name).gameObject;
        prefitem.name = name + "_PosGO";
        prefitem.transform.parent = parentOb.transform;
        prefitem.transform.localPosition = new Vector3(x, y, z);
        return prefitem;
    }

    /// <summary>
    /// Adds a new Parallax component each time it is called and copies the arguments into its
    /// fields. It returns ob for chaining.
    /// </summary>
    GameObject SetParallaxY(GameObject ob, float d, float x, float y, float z, float swY, float swSpeed, float swFaza)
    {
        Parallax sc = ob.AddComponent<Parallax>();
        sc.depth = d;
        sc.correctionX = x; //x correction
        sc.correctionY = y; //y correction
        sc.correctionZ = z; //z correction
        sc.swingy = swY; //y swing
        sc.swingspeedy = swSpeed; //y swing speed
        sc.swingphasay = swFaza;
        return ob;
    }

    /// <summary>
    /// Clones original with its current children and components, forces the clone active even if
    /// the original is inactive, and places it under goParent.
    /// </summary>
    protected GameObject CopyObParent(string copyName, GameObject goParent, GameObject original, float xs, float x, float y, float z)
    {
        GameObject copyOb = Object.Instantiate(original);
        copyOb.SetActive(true);
        copyOb.name = copyName;
        copyOb.transform.parent = goParent.transform;
        copyOb.gameObject.transform.localPosition = new Vector3(x, y, z);
        // The scale is reset to (xs, 1, 1), so an xs of -1 mirrors along X and any scale the
        // original had is dropped.
        copyOb.gameObject.transform.localScale = new Vector3(xs, 1, 1);
        return copyOb;
    }

    protected void SetRenderQueue(GameObject go, int queue)
    {
        var wrend = go.GetComponent<Renderer>();
        // The material is cloned and assigned as sharedMaterial, so only this renderer draws in
        // the new queue. The name records the queue, for example "SetRenderQueue_2000".
        var mat = Object.Instantiate(wrend.material);
        mat.renderQueue = queue;
        mat.name = "SetRenderQueue_" + queue;
        wrend.sharedMaterial = mat;
    }
    #endregion
}
