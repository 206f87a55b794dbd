/*
 * Builds a decorated scene layer once in Awake and then plays random idle animations on two
 * figures. Awake finds named children and passes them, with offsets, to base-class helpers. It
 * also builds a pivot for the pers4 hand, caches the pers3 transforms and calls Grass to lay out a
 * tilted grass strip. Update uses timeAnim and animWork to start at most one coroutine at a time.
 * Each coroutine runs DOTween tweens on the cached transforms, then sets a new timeAnim and clears
 * animWork, which lets Update choose again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Loc31 : GameDecore {


	/// <summary>
	/// Pivot created in Awake; rotating it swings pers4hand around the pivot point rather than
	/// around the hand's own origin.
	/// </summary>
	Transform pers4handATr;
	Transform pers3Tr;
	Transform pers3shildTr;
	Transform pers3handTr;


	/// <summary>
	/// Earliest Time.time at which Update may start the next animation; Awake sets it first and
	/// every coroutine sets it again at its end.
	/// </summary>
	float timeAnim;
	float timeAnim2;
	/// <summary>
	/// True from the moment Update starts a coroutine until that coroutine finishes, so only one
	/// animation runs at a time.
	/// </summary>
	bool animWork;

	/// <summary>
	/// Effect object attached to pers4hand; it is created in Awake and told to emit in
	/// AnimActionCor3.
	/// </summary>
	GameObject pers4FX;



	protected override void Start () 	{
		base.Start ();
	}


	protected override void Awake () {
		base.Awake ();

		// TORCH [[
		FXPrefab ("LocFX/Loc05", transform, 0, 0, 0);

		// BASE 0 [[
			GameObject ob = transform.FindChild ("base0").gameObject;

			GameObject obB0_01 = CopyObParent ("base0_01", ob, ob, -1, -993, 0, 0);
			GameObject obB0_02 = CopyObParent ("base0_02", ob, ob, -1,  4282, 0, 0);
			GOParentPos ("base1", ob, 2095, 27, 0);
			GOParentPos ("base2", ob, 3240, 38, 0);
			GOParentPos ("base4", ob, 995, -122, 0);
			SetParallaxY ("base0", -42, -240, 7, 200, 0, 0, 0);
		// ]]

		// TREE 1 [[
			GameObject ob1 = transform.FindChild ("tree1").gameObject;

			GameObject obT1_01 = CopyObParent ("tree1_01", ob1, ob1, 1, -4373, -95, 0);
			GameObject obT1_02 = CopyObParent ("tree1_02", ob1, obT1_01, 1, -3212, -95, 0);
			obT1_02.transform.localEulerAngles = new Vector3 (0, 0, -6);
			SetParallaxY ("tree1", -22, 1840, 0, 100, 0, 0, 0);
		// ]]

		// TREE 2 [[
			GameObject ob2 = transform.FindChild ("tree2").gameObject;

			GameObject obT2_01 = CopyObParent ("tree2_01", ob2, ob2, 1, -1959, -41, 0);
			GameObject obT2_02 = CopyObParent ("tree2_02", ob2, obT2_01, 1, -1436, -41, 0);
			obT2_02.transform.localEulerAngles = new Vector3 (0, 0, -6);
			GameObject obT2_03 = CopyObParent ("tree2_03", ob2, obT2_01, 1, 2301, -41, 0);
			obT2_03.transform.localEulerAngles = new Vector3 (0, 0, -6);

			GameObject obT2_04 = CopyObParent ("tree2_04", ob2, obT2_01, 1, 2628, -10, 0);
			obT2_04.transform.localEulerAngles = new Vector3 (0, 0, -14);

			SetParallaxY ("tree2", -36, -1210, 0, 150, 0, 0, 0);
		// ]]


		// ANIM [[
			GameObject ob3 = transform.FindChild ("base3").gameObject;

			GameObject obFire1 = FXPrefab ("LocFX/Loc31Torch", ob3.transform, -403, -23, -10); obFire1.name = "fire1";
			GameObject obFire2 = FXPrefab ("LocFX/Loc31Torch", ob3.transform, 235, -24, -10);   obFire2.name = "fire2";
			obFire1.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			obFire2.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

			GameObject obP3Shild = GOParentPos ("pers3shild", ob3, -296, 58, -30);
			GameObject obP3 = GOParentPos ("pers3", ob3, -271, 137, -20);
			GameObject obP3Hand = GOParentPos ("pers3hand", ob3, -201, 106, -10);

			// All three coroutines tween these cached transforms, so Awake must have run before
			// Update starts any of them.
			pers3Tr = obP3.transform;
			pers3shildTr = obP3Shild.transform;
			pers3handTr = obP3Hand.transform;


			Vector3 per4angle1 = new Vector3 (0, 0, 55);

			GameObject objP4 = transform.FindChild ("pers4").gameObject;

			GameObject objP4hand = transform.FindChild ("pers4hand").gameObject;

			// Empty pivot under pers4 at (22.7, 30.3, -20), with the hand offset (-48, 10, 0) from
			// it, so a Z rotation of the pivot moves the hand on an arc.
			GameObject objP4handA = new GameObject (); pers4handATr = objP4handA.transform;

			objP4handA.transform.parent = objP4.transform;
			objP4hand.transform.parent = objP4handA.transform;

			objP4handA.transform.localPosition = new Vector3 (22.7f, 30.3f, -20);

			objP4hand.transform.localPosition = new Vector3 (-48, 10, 0);

			// 55 degrees is the rest angle that AnimActionCor3 swings away from (to 12) and back
			// to.
			pers4handATr.localEulerAngles = per4angle1;

			// Being a child of the hand, the effect follows the hand's swing.
			pers4FX = FXPrefab ("LocFX/Loc08Asterisk", objP4hand.transform, -36, 19, -30);
			pers4FX.transform.localEulerAngles = new Vector3 (0, 0, 35);

			// pers4 is placed under base3 only after its hand rig is built, so the whole rig moves
			// with base3 from here on.
			objP4.transform.parent = ob3.transform;
			objP4.transform.localPosition = new Vector3 (14, 73, -20);
			SetParallaxY ("base3", -28, -12, 26, 100, 0, 0, 0);
		// ]]



		// SKY [[
			CopyObMultiply ("sky1", 10, -66, -1000, -36, 900);
			CopyObMultiply ("sky2", 10, -76, -1000, -34, 1000);
		// ]]

		timeAnim = Time.time + Random.Range (2, 6); // timing anim1-2



		Grass ();


	}

	/// <summary>
	/// Gathers sixteen copies of grass1 under a new container, grass01, tilts that container and
	/// counter-rotates its children, then passes grass1 to DisOb.
	/// </summary>
	void Grass(){


		GameObject obCopy = new GameObject (); obCopy.name = "grass01";
		obCopy.transform.parent = transform;
		obCopy.transform.localPosition = new Vector3 (-2000, 1134, -11);


		GameObject ob = transform.FindChild ("grass1").gameObject;

		// The torch effect and the render queue value are applied to grass1 before any copies are
		// taken from it.
		FXPrefab ("LocFX/Loc31Torch", ob.transform, 0, 47, 0);

		SetRenderQueue(ob, 3600);


		CopyObParent ("grass1_01", obCopy, ob, 1,  -725, 950, 0);
		CopyObParent ("grass1_02", obCopy, ob, 1, -1366, 14, 0);
		CopyObParent ("grass1_03", obCopy, ob, 1,  1717, 20, 0);
		CopyObParent ("grass1_04", obCopy, ob, 1,  -509, 15, 0);
		CopyObParent ("grass1_05", obCopy, ob, 1,  4177, 32, 0);
		CopyObParent ("grass1_06", obCopy, ob, 1, -1811, 397, 0);

		CopyObParent ("grass1_07", obCopy, ob, 1,  674, 950, 0);
		CopyObParent ("grass1_08", obCopy, ob, 1, 1560, 950, 0);
		CopyObParent ("grass1_09", obCopy, ob, 1, 3009, 950, 0);
		CopyObParent ("grass1_10", obCopy, ob, 1, 3915, 950, 0);
		CopyObParent ("grass1_11", obCopy, ob, 1, 5270, 950, 0);
		CopyObParent ("grass1_12", obCopy, ob, 1, 4931, 32, 0);
		CopyObParent ("grass1_14", obCopy, ob, 1, 6223, 32, 0);
		CopyObParent ("grass1_15", obCopy, ob, 1, 6848, 495, 0);
		CopyObParent ("grass1_16", obCopy, ob, 1, 2706, 32, 0);
		CopyObParent ("grass1_17", obCopy, ob, 1, 431, 32, 0);

		// The container is scaled to 0.8 and tilted 66 degrees on X, which lays its local Y axis
		// partly into depth; a child at local y 950 ends up near y 950·cos66·0.8 ≈ 309 and z
		// 950·sin66·0.8 ≈ 694 relative to the container.
		Transform obCopyTr = obCopy.transform;
		obCopyTr.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		obCopyTr.localEulerAngles = new Vector3 (66, 0, 0);
		// Each child gets -66 on X, which cancels the container's tilt, so the sprites keep their
		// orientation while their positions stay on the tilted plane.
		for (int i = 0; i < obCopyTr.childCount; i++) {
			obCopyTr.GetChild (i).localEulerAngles = new Vector3 (-66, 0, 0);
		}

		// Called only after all copies have been taken from grass1.
		DisOb ("grass1");

	}

	/// <summary>
	/// Once timeAnim has passed and nothing is playing, picks an animation. animWork stays set
	/// until the coroutine ends, so later frames do nothing in the meantime.
	/// </summary>
	void Update(){
		if (Time.time - timeAnim > 0) {
			if (!animWork) {
				animWork = true;


				// Random.Range with ints excludes the upper bound, giving 0..6: values 1–3 pick
				// AnimActionCor1 and 4–6 pick AnimActionCor2, each with a 3/7 chance, while only 0
				// picks AnimActionCor3 (1/7).
				switch (Random.Range (0, 7)) {
				case 1:
				case 2:
				case 3:
					StartCoroutine ("AnimActionCor1");
					break;
				case 4:
				case 5:
				case 6:
					StartCoroutine ("AnimActionCor2");
					break;
				default:
					StartCoroutine ("AnimActionCor3");
					break;
				}


			}


		}
	}


	/// <summary>
	/// Leans pers3 to 6 degrees, then bobs its hand three times between y 106, the Awake position,
	/// and y 118. It waits 3.6 s in total before it leans back.
	/// </summary>
	IEnumerator AnimActionCor1(){


								yield return new WaitForSeconds(1.0f);
								pers3Tr.DOLocalRotate(new Vector3(0,0,6), 0.6f, RotateMode.Fast);

								yield return new WaitForSeconds(1.0f);
								pers3handTr.DOLocalMove(new Vector3 (-201, 118, -10), 0.2f);
								pers3handTr.DOLocalRotate(new Vector3(0,0, 6), 0.2f, RotateMode.Fast);
								yield return new WaitForSeconds(0.2f);
								pers3handTr.DOLocalMove(new Vector3 (-201, 106, -10), 0.2f);
								pers3handTr.DOLocalRotate(new Vector3(0,0, 0), 0.2f, RotateMode.Fast);
								yield return new WaitForSeconds(0.2f);
								pers3handTr.DOLocalMove(new Vector3 (-201, 118, -10), 0.2f);
								pers3handTr.DOLocalRotate(new Vector3(0,0, 6), 0.2f, RotateMode.Fast);
								yield return new WaitForSeconds(0.2f);
								pers3handTr.DOLocalMove(new Vector3 (-201, 106, -10), 0.2f);
								pers3handTr.DOLocalRotate(new Vector3(0,0, 0), 0.2f, RotateMode.Fast);
								yield return new WaitForSeconds(0.2f);
								pers3handTr.DOLocalMove(new Vector3 (-201, 118, -10), 0.2f);
								pers3handTr.DOLocalRotate(new Vector3(0,0, 6), 0.2f, RotateMode.Fast);
								yield return new WaitForSeconds(0.2f);
								pers3handTr.DOLocalMove(new Vector3 (-201, 106, -10), 0.2f);
								pers3handTr.DOLocalRotate(new Vector3(0,0, 0), 0.2f, RotateMode.Fast);

								yield return new WaitForSeconds(0.6f);

								// This last 0.6 s tween still runs after animWork is cleared. The
								// next start is at least 2 s away, so it ends first.
								pers3Tr.DOLocalRotate(new Vector3(0,0,0), 0.6f, RotateMode.Fast);


		// Random.Range(2, 8) gives a whole-second pause of 2 to 7 before Update may pick again.
		timeAnim = Time.time + Random.Range (2, 8);
		animWork = false;
	}



	/// <summary>
	/// Leans pers3 back and forth, raises the hand slowly over 1.2 s, then tilts shield and hand.
	/// The final 1 s tweens return pers3, shield and hand to zero rotation; the hand is already
	/// back at y 106.
	/// </summary>
	IEnumerator AnimActionCor2(){

								yield return new WaitForSeconds(1.0f);
								pers3Tr.DOLocalRotate(new Vector3(0,0, -6), 0.6f, RotateMode.Fast);

								yield return new WaitForSeconds(0.6f);
								pers3handTr.DOLocalMove(new Vector3 (-201, 118, -10), 1.2f);
								pers3handTr.DOLocalRotate(new Vector3(0,0,  6), 1.2f, RotateMode.Fast);

								yield return new WaitForSeconds(1f);

								pers3Tr.DOLocalRotate(new Vector3(0,0, 5), 1f, RotateMode.Fast);
								pers3handTr.DOLocalMove(new Vector3 (-201, 106, -10), 0.2f);
								pers3handTr.DOLocalRotate(new Vector3(0,0,  0), 0.2f, RotateMode.Fast);

								yield return new WaitForSeconds(0.6f);

								pers3shildTr.DOLocalRotate(new Vector3(0,0, -14), 1f, RotateMode.Fast);
								pers3handTr.DOLocalRotate (new Vector3(0,0, -10), 1f, RotateMode.Fast);

								yield return new WaitForSeconds(1f);

								pers3Tr.DOLocalRotate(new Vector3(0,0,0), 1f, RotateMode.Fast);
								pers3shildTr.DOLocalRotate (new Vector3(0,0,0), 1f, RotateMode.Fast);
								pers3handTr.DOLocalRotate (new Vector3 (0,0,0), 1f, RotateMode.Fast);


		timeAnim = Time.time + Random.Range (2, 8);
		animWork = false;
	}


	/// <summary>
	/// Longest sequence, about 10.5 s of waits: pers3 leans with shield and hand, then the pers4
	/// pivot swings from 55 to 12 degrees, the effect emits, and everything returns in reverse
	/// order.
	/// </summary>
	IEnumerator AnimActionCor3(){

		float tmMove = 2f;

		Vector3 per4angle1 = new Vector3 (0, 0, 55);
		Vector3 per4angle2 = new Vector3 (0, 0, 12);



								yield return new WaitForSeconds(1.0f);
								pers3Tr.DOLocalRotate(new Vector3(0,0, 12), 1, RotateMode.Fast);
								pers3shildTr.DOLocalRotate (new Vector3(0,0,-24), 1f, RotateMode.Fast);
								pers3handTr.DOLocalRotate (new Vector3(0,0,-70), 1f, RotateMode.Fast);

								yield return new WaitForSeconds(1.2f);
								pers4handATr.DOLocalRotate (new Vector3(0,0, 12), 1f, RotateMode.Fast);

								yield return new WaitForSeconds(0.9f);
								// SendMessage calls a method named StartEmit1 on components of the
								// effect object, passing 5.6; the 5 s wait below keeps the pose
								// during emission.
								pers4FX.SendMessage ("StartEmit1", 5.6f);

								yield return new WaitForSeconds(5.0f);

								pers3Tr.DOLocalRotate(new Vector3(0,0, 0), 1f, RotateMode.Fast);
								pers3shildTr.DOLocalRotate (new Vector3(0,0,0), 1f, RotateMode.Fast);
								pers3handTr.DOLocalRotate (new Vector3 (0,0,0), 1f, RotateMode.Fast);

								yield return new WaitForSeconds(1.2f);
								// The final 1.2 s wait lets this 1 s tween finish before animWork
								// is cleared.
								pers4handATr.DOLocalRotate (new Vector3(0,0, 55), 1f, RotateMode.Fast);

								yield return new WaitForSeconds(1.2f);



		timeAnim = Time.time + Random.Range (2, 8);
		animWork = false;
	}

}
