/*
 * Arranges a static scene layer once in Awake and keeps no state for later frames. Awake groups
 * named children under base1, castle1 and tree1 through base-class helpers, and each group gets
 * its own SetParallaxY values. It also builds a spinning wheel on castle2 and passes the sky
 * objects to CopyObMultiply. Grass3 then builds a grass row from copies of five grass sources and
 * scales them.
 */
using UnityEngine;

public class Loc97 : GameDecore {



	protected override void Start () 	{
		base.Start ();
	}


	protected override void Awake () {
		base.Awake ();



		// base1 gathers the base2 and base3 strips, their copies, castle3 and trees before its
		// parallax is set.
		GameObject ob = transform.FindChild ("base1").gameObject;
			
		GameObject obB1_01 = CopyObParent ("base1_01", ob, ob, 1,  2114, 0, 0);
		GameObject obB1_02 = CopyObParent ("base1_02", ob, obB1_01, 1, 4328,	 0, 0);
		GameObject obB2 = GOParentPos ("base2", ob, 462, -73, 0);
		GameObject obB3 = GOParentPos ("base3", ob, -368, 4, 0);
			CopyObParent ("base3_01", ob, obB3, 1, 3960,     4, 0);
			CopyObParent ("base3_02", ob, obB3, 1, 1747,     4, 0);
		CopyObParent ("base2_01", ob, obB2, 1, 1242,  -73, 0);
		CopyObParent ("base2_02", ob, obB2, 1, 2852,  -73, 0);
		CopyObParent ("base2_03", ob, obB2, 1, 3454,  -73, 0);
		CopyObParent ("base2_04", ob, obB2, 1, 2577,  -73, 0);
		GOParentPos ("castle2tree", ob, 2596, 222, -40);

		GameObject obCast3 = GOParentPos ("castle3", ob, 3570, 106, -50);

		GOParentPos ("tree5", ob, 594, 0, -40);

		SetParallaxY ("base1", -52, -372, 14, 650, 0, 0, 0);





		// castle1 holds castle2 and tree4; the wheel below hangs on castle2.
		GameObject obCast1 = transform.FindChild ("castle1").gameObject;

		GameObject obCast2 = GOParentPos ("castle2", obCast1, 2106,  -58, -40);

		GOParentPos ("tree4", obCast1, 1020, -132, -50);

		SetParallaxY ("castle1", -44, 36, 52, 650, 0, 0, 0);

			// wheel

				GameObject obWheelP1 = new GameObject (); obWheelP1.name = "wheelP1";
					// Pivot placed on castle2 and turned 41 degrees on Y, so the wheel's Z spin is
					// seen at an angle.
					obWheelP1.transform.parent = obCast2.transform;
					obWheelP1.transform.localPosition = new Vector3 (-17, 228, -123);
					obWheelP1.transform.localEulerAngles = new Vector3 (0, 41, 0); 

					GameObject obWheel = transform.FindChild ("rotor").gameObject;
					obWheel.transform.parent = obWheelP1.transform;
					obWheel.transform.localPosition = new Vector3 (0, 0, -10);

				// NGUI rotation tween on the rotor: Loop style repeats 0 to -360 degrees on Z
				// every 8 s, one full turn at 45 degrees per second.
				UITweener uit7 = UITweener.Begin<TweenRotation> (obWheel, 8, 0);
				uit7.style = UITweener.Style.Loop;
				TweenRotation uit7r = (TweenRotation)uit7;
				uit7r.from = new Vector3 (0, 0, 0);
				uit7r.to = new Vector3 (0, 0, -360);

		// wheel 2
		GameObject obWheelP2 = CopyObParent ("wheelP2", obCast3, obWheelP1,  1, -42, 204, -123);

		// castle
		GameObject obCast3_1 = CopyObParent ("castle3_01", ob, obCast3,  1, 338, 114, -40);
			// The castle3 copy is shrunk to 0.7 of its scale.
			obCast3_1.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		




		GameObject obTree1 = transform.FindChild ("tree1").gameObject;
		GOParentPos ("tree2", obTree1, 1142, -15, 0);
		GOParentPos ("tree3", obTree1, 3900, 32, 0);


		SetParallaxY ("tree1", -37, -2929, -21, 650, 0, 0, 0);




		// Sky layers are handed to CopyObMultiply with different counts and offsets per layer.
		CopyObMultiply ("sky3", 23, -60, -1800, 20, 800);
		CopyObMultiply ("sky2", 7, -70, -1800, 40, 850);
		CopyObMultiply ("sky1", 7, -80, -1800, 0, 900);


		Grass3 ();











	}

	/// <summary>
	/// Builds grass1p from grass1, deactivates grass1 and fills grass1p with copies taken from
	/// grass1 to grass5. It then places and scales the container and scales the separate grass
	/// objects.
	/// </summary>
	void Grass3(){


		GameObject ob01 = transform.FindChild ("grass1").gameObject;
		GameObject objCopy1 = CopyOb ("grass1p", ob01);

			// grass1 is deactivated right after grass1p is made, but it still serves as a copy
			// source below.
			ob01.SetActive (false);

		GameObject ob02 = transform.FindChild ("grass2").gameObject;

		GameObject ob03 = transform.FindChild ("grass3").gameObject;

		GameObject ob04 = transform.FindChild ("grass4").gameObject;

		GameObject ob05 = transform.FindChild ("grass5").gameObject;

		GameObject ob06 = transform.FindChild ("grass6").gameObject;




			// Copies mix sources grass1 to grass5; grass6 is never copied and only gets scaled.
			CopyObParent ("grass1_01", objCopy1, ob05, 1,   990,	24, -60);
			CopyObParent ("grass1_03", objCopy1, ob01, 1,  1916,	 8,   0);
			CopyObParent ("grass1_05", objCopy1, ob03, 1,  1190,	-14,   0);
			CopyObParent ("grass1_06", objCopy1, ob05, 1,  3080,	 2,   0);
			CopyObParent ("grass1_07", objCopy1, ob04, 1,  3260,	-23,   0);

			CopyObParent ("grass1_10", objCopy1, ob02, 1,  6282,	2,   0);
			CopyObParent ("grass1_11", objCopy1, ob05, 1,  5430,  -18,    0);
			CopyObParent ("grass1_12", objCopy1, ob03, 1,  7546, -14,    0);
			CopyObParent ("grass1_13", objCopy1, ob04, 1,  6090, -35,    0);
			CopyObParent ("grass1_15", objCopy1, ob01, -1, 4010,     9,    0);
			CopyObParent ("grass1_17", objCopy1, ob04, 1,  4277, -34,    0);
			CopyObParent ("grass1_22", objCopy1, ob01,     -1, 7757,     39,    0);



			// Position, parallax and scale of grass1p are set only after all copies are in place.
			objCopy1.transform.localPosition = new Vector3 (-3320, 1200, -60);
			SetParallaxY ("grass1p", -6, 28, -9, -33, 0, 0, 0);
			objCopy1.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		ob02.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		ob03.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		ob04.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
		ob05.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		ob06.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

		// Only grass2 to grass4 get their own parallax here; grass5 and grass6 are scaled only.
		SetParallaxY ("grass2", -22, -1289, 1922, -613, 0, 0, 0);
		SetParallaxY ("grass3", -28,  1684, 1828, -748, 0, 0, 0);
		SetParallaxY ("grass4", -28,   190, 1768, -748, 0, 0, 0);


	}
}
