/*
 * Builds a parallax scene in Awake and plays a hand gesture in Update. Awake finds named children,
 * moves them under new parents at fixed local offsets, clones the sky2, base1 and base3 templates
 * with their own Parallax settings, and adds reflections, torches and grass. CopyOb, ConnectOb and
 * the Create helpers share one pattern: find or instantiate, activate, rename, reparent. Update
 * watches the pers4 hand pivot and, with the interactive state at Start in point mode, turns the
 * hand to zero, starts its FX and later turns it back.
 */
using DG.Tweening;
using UnityEngine;

public class Loc99 : GameDecore
{
	GameObject pers4;
	GameObject pers4hand;
	/// <summary>
	/// Empty pivot made in Awake under pers4; the hand hangs from it, so turning this one transform
	/// swings the hand and its FX.
	/// </summary>
	GameObject pers4handA;
	Transform pers4handATr;
	GameObject pers4FX;
	/// <summary>
	/// Set when a gesture starts and cleared by the 10-second callback; it keeps Update from
	/// restarting the gesture every frame.
	/// </summary>
	bool ispers4hendstart;
	Vector3 per4angle;

	protected override void Start()
	{
		base.Start ();		
	}
	
	protected override void Awake()
	{
		base.Awake();
		per4angle = new Vector3 (0,0,56);
		FXPrefab("LocFX/Loc07",transform,0,0,0);
		FXWater("_Water/mirrorReflect","Comix01_Mirror",1,1,1,false,0,0,0);

		pers4 = transform.FindChild("pers4").gameObject;
		pers4hand = transform.FindChild("pers4hand").gameObject;
		// The pivot sits at (40,0,-20) in pers4 space and the hand at (-82,20,0) from it, so
		// rotations turn the hand around the pivot, starting from the 56-degree rest angle.
		pers4handA = new GameObject ();pers4handATr = pers4handA.transform;
		pers4handA.transform.parent = pers4.transform;
		pers4hand.transform.parent = pers4handA.transform;
		pers4handA.transform.localPosition = new Vector3 (40, 0, -20);
		pers4hand.transform.localPosition = new Vector3 (-82, 20, 0);
		pers4handATr.localEulerAngles = per4angle;
		SetParallaxY("pers4", -28, 132, 57, 100,6,1.4f,2);
		pers4FX = FXPrefab("LocFX/Loc08Asterisk",pers4hand.transform,-68,35,-30);pers4FX.transform.localEulerAngles = Vector3.zero;

		SetParallaxY("mirror", -36, 132, 46, 200);
		GameObject mirror =  transform.FindChild("mirror").gameObject;
		FXPrefab("LocFX/Loc08Torch",mirror.transform,-259,-179,-20);

		GameObject base2 = transform.FindChild("base2").gameObject;
		// base2 is cloned before chest, arfa, posters and vases are moved under it, so those stay
		// only on base2; the clone is mirrored by x scale -1.
		GameObject base2b = CopyOb("base2b", base2);
		base2b.transform.localScale = new Vector3(-1,1,1);

		ConnectOb ("chest",base2, -347, -158);
		GameObject arfa = transform.FindChild("arfa").gameObject;arfa.transform.parent = base2.transform;arfa.transform.localPosition = new Vector3(14,-155,-20);
		GameObject poster1 = transform.FindChild("poster1").gameObject;poster1.transform.parent = base2.transform;poster1.transform.localPosition = new Vector3(-471,236,-20);
		GameObject poster2 = transform.FindChild("poster2").gameObject;poster2.transform.parent = base2.transform;poster2.transform.localPosition = new Vector3(844,228,-20);
		GameObject poster3 = transform.FindChild("poster3").gameObject;poster3.transform.parent = base2.transform;poster3.transform.localPosition = new Vector3(1389,228,-20);
		GameObject poster4 = transform.FindChild("poster4").gameObject;poster4.transform.parent = base2.transform;poster4.transform.localPosition = new Vector3(-2270,228,-20);
		GameObject poster5 = transform.FindChild("poster5").gameObject;poster5.transform.parent = base2.transform;poster5.transform.localPosition = new Vector3(-1770,228,-20);

		GameObject vase = ConnectOb ("vase",base2, 295, -190);
		// The torch is attached before the copies, so each vase clone carries its own; ConnectOb
		// then finds the clone under this transform, where CopyOb put it, and moves it under
		// base2.
		FXPrefab("LocFX/Loc08Torch",vase.transform,0,47,-20);
		ConnectOb (CopyOb("vase2",vase).name,base2, 822, -216);
		ConnectOb (CopyOb("vase3",vase).name,base2, 1366, -216);
		ConnectOb (CopyOb("vase4",vase).name,base2, -1216, -190);
		ConnectOb (CopyOb("vase5",vase).name,base2, -1775, -216);
		ConnectOb (CopyOb("vase6",vase).name,base2, -2270, -216);

		SetParallax ("base2", -46, 436, 300);
		SetParallax ("base2b", -46, -500, 300);


		//Пачки
		float x = 1400, y = 179, z = -66;
		// Arguments fill the slots x, y, z, depth, correctionX in order: 0 is x, y=179 the y, the
		// local x=1400 the z position, z=-66 the Parallax depth, the last number the correctionX.
		CreateSky2 ("sky2_01",0,y,x,z,-1540);
		CreateSky2 ("sky2_02",0,y,x,z,-608);
		CreateSky2 ("sky2_03",0,y,x,z,324);
		CreateSky2 ("sky2_04",0,y,x,z,1258);
		CreateSky2 ("sky2_05",0,y,x,z,2192);

		x = 1200;y = 202;z = -46;
		CreateBase1 ("base1_01",0,y,x,z,1069);
		CreateBase1 ("base1_02",0,y,x,z,1526);
		CreateBase1 ("base1_03",0,y,x,z,1984);
		CreateBase1 ("base1_04",0,y,x,z,2440);

		CreateBase1 ("base1_05",0,y,x,z,-1256);
		CreateBase1 ("base1_06",0,y,x,z,-1714);
		CreateBase1 ("base1_07",0,y,x,z,-2172);
		CreateBase1 ("base1_08",0,y,x,z,-2630);

		x = 1000;y = 202;z = -36;
		// The last argument is the x scale, so -1 mirrors that clone; each girl below is attached
		// to one of these clones.
		GameObject base3_01 = CreateBase3 ("base3_01",0,y,x,z,1240,1);
		GameObject base3_02 = CreateBase3 ("base3_02",0,y,x,z,-1456,-1);
		GameObject base3_03 = CreateBase3 ("base3_03",0,y,x,z,1700,-1);
		GameObject base3_04 = CreateBase3 ("base3_04",0,y,x,z,2323,1);
		GameObject base3_05 = CreateBase3 ("base3_05",0,y,x,z,-2452,-1);
		GameObject base3_06 = CreateBase3 ("base3_06",0,y,x,z,-1894,1);

		GameObject girl1 = transform.FindChild("girl1").gameObject; girl1.transform.parent = base3_01.transform;girl1.transform.localPosition = new Vector3(-35,14,-20); girl1.transform.localScale = new Vector3(-1,1,1);
		GameObject girl2 = transform.FindChild("girl2").gameObject; girl2.transform.parent = base3_02.transform;girl2.transform.localPosition = new Vector3(-33,10,-20);girl2.transform.localScale = new Vector3(1,1,1);
		GameObject girl3 = transform.FindChild("girl3").gameObject; girl3.transform.parent = base3_03.transform;girl3.transform.localPosition = new Vector3(-25,51,-20);
		GameObject girl4 = CopyOb("girl4",girl2); girl4.transform.parent = base3_04.transform; girl4.transform.localPosition = new Vector3(-33,25,-20);girl4.transform.localScale = new Vector3(1,1,1);
		GameObject girl5 = CopyOb("girl5",girl3); girl5.transform.parent = base3_05.transform; girl5.transform.localPosition = new Vector3(-21,42,-20);girl5.transform.localScale = new Vector3(-1,1,1);
		GameObject girl6 = CopyOb("girl6",girl1); girl6.transform.parent = base3_06.transform;girl6.transform.localPosition = new Vector3(-38,19,-20);girl6.transform.localScale = new Vector3(-1,1,1);


		//портал
		GameObject portalReflect = transform.FindChild("portalReflect").gameObject;
		portalReflect.transform.localPosition = new Vector3 (3304,1312,72);
		portalReflect.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		SetParallax("portalReflect",-22,130,0);

		CreateGrassL();

		// The templates reach DisOb only after every clone exists; the clones were set active and
		// parented to this transform, not to the templates.
		DisOb ("base3");
		DisOb ("base1");
		DisOb ("sky2");
	}




	void Update()
	{
		// Checked every frame; ispers4hendstart lets the gesture start once and blocks it until
		// cleared.
		if (gameloc.GetInteractiveState () == BaseObject.InteractiveState.Start && 
			gameloc.GetGameMode() == GameLocation.LocMode.point &&
			!ispers4hendstart && IsCenterPos(pers4handATr,0.2f))
		{
			float tmEmit = 3f;
			float tmMove = 0.6f;
			ispers4hendstart = true;
			// Turns to zero over 0.6 s; StartEmit1 is sent to the FX with 3 only when that tween
			// completes.
			pers4handATr.DOLocalRotate(Vector3.zero,tmMove).OnComplete(()=> 
				{
					pers4FX.SendMessage("StartEmit1",tmEmit);
				});

			// WaitCor is called at the trigger, so its tmEmit+1 = 4 s delay is not added to the
			// 0.6 s rotation.
			this.WaitCor(tmEmit+1, () =>
				{
					pers4handATr.DOLocalRotate(per4angle,tmMove);
				});

			// Ten seconds bounds how often the gesture repeats, longer than the 4 s wait plus the
			// 0.6 s return.
			this.WaitCor(10f, () =>
				{
					ispers4hendstart = false;
				});
		}

	}
	/// <summary>
	/// Instantiate copies the original with its children; the copy gets the original's local
	/// position numbers under this transform, which match the original's place only when both share
	/// this parent.
	/// </summary>
	GameObject CopyOb(string copyName, GameObject original)
	{
		GameObject copy = GameObject.Instantiate(original);
		copy.SetActive (true);
		copy.name = copyName;
		copy.transform.parent = transform;
		copy.gameObject.transform.localPosition = new Vector3 (original.transform.localPosition.x, original.transform.localPosition.y, original.transform.localPosition.z);
		return copy;
	}

	/// <summary>
	/// Looks up a direct child of this transform by name (a missing name makes .gameObject throw),
	/// reparents it and fixes its local z at -20.
	/// </summary>
	GameObject ConnectOb(string name,GameObject parent, float x,float y)
	{
		GameObject obj = transform.FindChild(name).gameObject;
		obj.transform.parent = parent.transform;
		obj.gameObject.transform.localPosition = new Vector3 (x, y, -20);
		return obj;
	}

	/// <summary>
	/// Clones the direct child named base3 and adds a Parallax with the given depth and
	/// correctionX.
	/// </summary>
	GameObject CreateBase3(string name,float x,float y,float z,float parD,float parX,float scaleX)
	{
		GameObject copy = GameObject.Instantiate(transform.FindChild("base3").gameObject);
		copy.SetActive (true);
		copy.name = name;
		copy.transform.parent = transform;
		copy.gameObject.transform.localPosition = new Vector3 (x,y,z);
		copy.gameObject.transform.localScale = new Vector3 (scaleX, 1, 1);
		Parallax par = copy.gameObject.AddComponent<Parallax> ();
		par.depth = parD;par.correctionX = parX;
		return copy;
	}

	/// <summary>
	/// Same as CreateBase3 for base1, without the x scale or a returned clone.
	/// </summary>
	void CreateBase1(string name,float x,float y,float z,float parD,float parX)
	{
		GameObject copy = GameObject.Instantiate(transform.FindChild("base1").gameObject);
		copy.SetActive (true);
		copy.name = name;
		copy.transform.parent = transform;
		copy.gameObject.transform.localPosition = new Vector3 (x,y,z);
		Parallax par = copy.gameObject.AddComponent<Parallax> ();
		par.depth = parD;par.correctionX = parX;
	}

	/// <summary>
	/// Same pattern for the sky2 template.
	/// </summary>
	void CreateSky2(string name,float x,float y,float z,float parD,float parX)
	{
		GameObject copy = GameObject.Instantiate(transform.FindChild("sky2").gameObject);
		copy.SetActive (true);
		copy.name = name;
		copy.transform.parent = transform;
		copy.gameObject.transform.localPosition = new Vector3 (x,y,z);
		Parallax par = copy.gameObject.AddComponent<Parallax> ();
		par.depth = parD;par.correctionX = parX;
	}

	/// <summary>
	/// Keeps an active copy grass1p of grass1 before deactivating grass1; each CopyObParent call
	/// passes grass1p with one of grass1 to grass6, and afterwards the grass objects get their
	/// final position, scale and parallax, with grass4 switched on last.
	/// </summary>
	void CreateGrassL()
	{
		GameObject grass1 = transform.FindChild("grass1").gameObject;
		GameObject grass1p = CopyOb ("grass1p", grass1);
		grass1.SetActive (false);

		GameObject grass2 = transform.FindChild("grass2").gameObject;
		GameObject grass3 = transform.FindChild("grass3").gameObject;
		GameObject grass4 = transform.FindChild("grass4").gameObject;
		GameObject grass5 = transform.FindChild("grass5").gameObject;
		GameObject grass6 = transform.FindChild("grass6").gameObject;

		CopyObParent ("grass1_01", grass1p, grass5, 1, -108, -16, -60);
		CopyObParent ("grass1_02", grass1p, grass6, 1, 252, -34,0);
		CopyObParent ("grass1_03", grass1p, grass1, 1, 2021, -37, 0);
		CopyObParent ("grass1_04", grass1p, grass2, 1, 1208, -29,0);
		CopyObParent ("grass1_05", grass1p, grass3, 1, 610, -82,0);
		CopyObParent ("grass1_06", grass1p, grass5, 1, 940, -72,0);
		CopyObParent ("grass1_07", grass1p, grass4, 1, 1661, -66,0);
		CopyObParent ("grass1_08", grass1p, grass1, 1, 2976, -61,0);
		CopyObParent ("grass1_09", grass1p, grass6, 1, 2744, -52,0);
		CopyObParent ("grass1_10", grass1p, grass2, 1, 4023, -47,0);
		CopyObParent ("grass1_11", grass1p, grass5, 1, 3227, -56,0);
		CopyObParent ("grass1_12", grass1p, grass3, 1, 3473, -64,0);
		CopyObParent ("grass1_13", grass1p, grass4, 1, 4435, -78,0);
		CopyObParent ("grass1_14", grass1p, grass6, 1, 4640, -63,0);
		CopyObParent ("grass1_15", grass1p, grass1, 1, 6150, -20,0);
		CopyObParent ("grass1_16", grass1p, grass5, 1, 5271, -2,80);
		CopyObParent ("grass1_17", grass1p, grass2, 1, 5621, 14,0);
		CopyObParent ("grass1_18", grass1p, grass3, 1, 5082, -60,0);
		CopyObParent ("grass1_19", grass1p, grass6, 1, 6409, -83,0);
		CopyObParent ("grass1_20", grass1p, grass4, 1, 6616, -63,0);
		CopyObParent ("grass1_21", grass1p, grass1, 1, 8043, 21,0);
		CopyObParent ("grass1_22", grass1p, grass5, 1, 7447, -76,0);
		CopyObParent ("grass1_23", grass1p, grass2, 1, 7700, 14,0);
		CopyObParent ("grass1_24", grass1p, grass3, 1, 7121, -72,0);
		CopyObParent ("grass1_26", grass1p, grass5, 1, 9362, 128,40);
		CopyObParent ("grass1_27", grass1p, grass6, 1, 8984, 14,0);
		CopyObParent ("grass1_28", grass1p, grass5, 1, 9307, 10,0);

		grass1p.transform.localPosition = new Vector3(-3320, 1200, -60);
		SetParallax ("grass1p", -2, 80, 0);
		grass1p.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		grass2.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		grass3.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		grass4.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
		grass5.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		grass6.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		SetParallaxY ("grass2", -22, -1919, 1862,-613);
		SetParallaxY ("grass3", -22, 1840, 1518,-748);
		SetParallaxY ("grass4", -31, -139, 1878,-825);
		SetParallaxY ("grass5", -25, 1831, 1548,-613);
		SetParallaxY ("grass6", -22, 2180, 1876,-613);
		grass4.SetActive (true);
	}
}
