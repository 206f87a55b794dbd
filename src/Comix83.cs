/*
 * Builds and plays a comic page in which a character sweeps a broom and ice pieces bounce up from
 * below. Decore hangs the head and both hands on new anchor objects placed at the joints, so that
 * rotating an anchor swings its limb around that point. It also attaches the broom to one hand and
 * clones the ice pieces into two extra sets via CopyOb. ComixActionCor then swings the hand anchor
 * back and forth with a broom effect running, and raises the ice pieces one after another with
 * bouncing tweens and a sound for each. It closes with a head tilt, an eye fade, a speech balloon
 * and a joyful face, then enables the comic button. ComixGoNextScreen uses the same debounced
 * countdown as the previous page.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Comix83 : BaseComix {
	private GameObject pers3;
	private GameObject pers3head;
	private GameObject pers3hand1;
	private GameObject pers3hand2;
	private GameObject pers3eyes;
	private GameObject pers3joy;

	private GameObject hand1Anchor;	
	private GameObject hand2Anchor;
	private GameObject headAnchor;
	
	private GameObject ice1;
	private GameObject ice2;
	private GameObject ice3;
	private GameObject ice4;
	
	private GameObject ice1b;
	private GameObject ice2b;
	private GameObject ice3b;
	private GameObject ice4b;
	
	private GameObject ice1c;
	private GameObject ice2c;
	private GameObject ice3c;
	private GameObject ice4c;

	private GameObject base1;
	private GameObject water1;

	private GameObject metla;
	private GameObject iceSmall;
	
	private GameObject pers3FX;
	private GameObject base1SkyFX;
	
	private AudioClip persAppearance;
	private AudioClip iceSound;

	private float timeBtnHit;

	protected override void SetSettings () {
		backName = "Comix10";
		base.SetSettings();		
		
		persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
		iceSound = Resources.Load("Audio/Game/Bonus/sparksLeaf") as AudioClip;
	}
	
	protected override void Decore () {
		base.Decore();	

		Sound.PlayMusic ("intro2");
		
		EnableAllChild (false);
		
		//-----------
        base1 = FindGO("base1");       
		BaseWide1820(base1);	
		
		base1.transform.SetLocalZ (1200);
		base1SkyFX = FXPrefab("Comix/C10/Base1Sky", base1.transform, 0, 0, 280);
		
		//-----------		
		pers3 = FindGO("pers3");		
		
		pers3head = FindGO ("pers3head");
		// Empty pivot for the head, placed at the neck relative to pers3. The head sits offset
		// from it, so the DORotate on headAnchor tilts the head about the neck.
		headAnchor = new GameObject ();
		headAnchor.transform.parent = pers3.transform;
		headAnchor.name = "headAnchor";	
		headAnchor.transform.localPosition = new Vector3(7, 357.7f, -50);
		pers3head.transform.parent = headAnchor.transform;
		pers3head.transform.localPosition = new Vector3(-12.22f, 60.97f, 0);
		
		pers3eyes = FindGO ("pers3eyes");
		pers3eyes.transform.parent = pers3head.transform;
		pers3eyes.transform.SetLocalZ(-20); 
		
		pers3joy = FindGO ("pers3joy");
		pers3joy.transform.parent = pers3head.transform;
		pers3joy.transform.SetLocalZ(-40);
		// The joy face starts at zero and fades in only at the end, after the eyes fade out.
		pers3joy.transform.MoveAlphaVertex (0, 0, null);		
		
		pers3hand1 = FindGO ("pers3hand2");
		pers3hand2 = FindGO ("pers3hand13");
		
		hand1Anchor = new GameObject ();
		hand1Anchor.transform.parent = pers3.transform;
		hand1Anchor.name = "hand1Anchor";	
		hand1Anchor.transform.localPosition = new Vector3(-171.7f, 230.4f, -100);
		pers3hand1.transform.parent = hand1Anchor.transform;
		pers3hand1.transform.localPosition = new Vector3(1.3f, -98.3f, 0);
		// The hand starts at 49 degrees. The sweep later rotates this anchor between 65 degrees
		// and lower angles.
		hand1Anchor.transform.localEulerAngles = new Vector3(0, 0, 49);
		
		hand2Anchor = new GameObject ();
		hand2Anchor.transform.parent = pers3.transform;
		hand2Anchor.name = "hand2Anchor";	
		hand2Anchor.transform.localPosition = new Vector3(161.3f, 188.6f, -50);
		pers3hand2.transform.parent = hand2Anchor.transform;
		pers3hand2.transform.localPosition = new Vector3(2.33f, -100.99f, 0);
		hand2Anchor.transform.localEulerAngles = new Vector3(0, 0, -35);
		
		metla = FindGO ("metla");
		// Parented to the first hand, so the broom and its effect follow every hand1Anchor
		// rotation.
		metla.transform.parent = pers3hand1.transform;
		metla.transform.localPosition = new Vector3(176.6f, -151, 20);
		metla.transform.localEulerAngles = new Vector3 (0, 0, -12);
		pers3FX = FXPrefab("Comix/C10/Metla", metla.transform, 238, 12, -60);
		
		//-----------
		ice1 = FindGO("ice1");
		// The ice starts low, around y -780, and the coroutine raises each piece to roughly y -340
		// to -500.
		ice1.transform.SetLocalY (-780f);
		ice2 = FindGO("ice2");
		ice2.transform.SetLocalY (-740f);
		ice3 = FindGO("ice3");
		ice3.transform.SetLocalY (-780f);
		ice4 = FindGO("ice4");
		ice4.transform.SetLocalY (-780f);		
		
		// The b copies get 0.8 arguments at depth 880. The c copies below get 0.6 arguments, and
		// two of them sit far nearer, at z 200.
		ice1b = CopyOb("ice1b", ice1, bodytr.gameObject, 365,-800, 880, 0.8f, 0.8f);
		ice2b = CopyOb("ice2b", ice2, bodytr.gameObject, 365,-800, 880, 0.8f, 0.8f);
		ice3b = CopyOb("ice3b", ice3, bodytr.gameObject, 7,  -800, 880, 0.8f, 0.8f);
		ice4b = CopyOb("ice4b", ice4, bodytr.gameObject, 188, -800, 880, 0.8f, 0.8f);
		
		ice1c = CopyOb("ice1c", ice1, bodytr.gameObject, -672,-800, 900, 0.6f, 0.6f);
		ice2c = CopyOb("ice2c", ice2, bodytr.gameObject, 676,-800, 860, 0.6f, 0.6f);
		ice3c = CopyOb("ice3c", ice3, bodytr.gameObject, -56,  -800, 200, 0.6f, 0.6f);
		ice4c = CopyOb("ice4c", ice4, bodytr.gameObject, -177, -800, 200, 0.6f, 0.6f);
		
		iceSmall = FindGO ("iceSmall");
		iceSmall.transform.parent = pers3.transform;

		//-----------
		water1 = FindGO ("water");
		water1.transform.SetLocalZ (1300);
		FXWater ("ComixBody/water", "C10_Jelly", 1f, 1f, 1f, false, 0, 0, 0);
		
		BaseWide1820(water1);
	}

	protected override IEnumerator ComixActionCor() {		
		float duration = durationCadr;
		// 9999991 keeps the broom effect going through the whole sweep. It is sent again with 0.1
		// once the swings finish.
		pers3FX.SendMessage ("StartEmit1", 9999991f);
		Sound.PlaySound (persAppearance);
		
		float dur = 1.4f;
		yield return new WaitForSeconds (beforeNextCadr);
		// Six swings alternate up to 65 degrees and down to 36, 26, then 9, with each one shorter:
		// 1.4, 1, 0.8, 0.7, 0.6 and 0.5 seconds. Each wait is the swing's length plus 0.06, so a
		// rotation finishes before the next starts. The whole sweep takes 5.0 + 6 × 0.06 = 5.36
		// seconds.
		hand1Anchor.transform.DORotate (new Vector3(0, 0, 65f), dur, RotateMode.Fast).SetEase(Ease.InOutSine);
		yield return new WaitForSeconds (dur + 0.06f);
		dur = 1;
		hand1Anchor.transform.DORotate (new Vector3(0, 0, 36f), dur, RotateMode.Fast).SetEase(Ease.InOutSine);
		yield return new WaitForSeconds (dur + 0.06f);
		
		dur = 0.8f;
		hand1Anchor.transform.DORotate (new Vector3(0, 0, 65f), dur, RotateMode.Fast).SetEase(Ease.InOutSine);
		yield return new WaitForSeconds (dur + 0.06f);
		dur = 0.7f;
		hand1Anchor.transform.DORotate (new Vector3(0, 0, 26), dur, RotateMode.Fast).SetEase(Ease.InOutSine);
		yield return new WaitForSeconds (dur + 0.06f);
		
		dur = 0.6f;
		hand1Anchor.transform.DORotate (new Vector3(0, 0, 65f), dur, RotateMode.Fast).SetEase(Ease.InOutSine);
		yield return new WaitForSeconds (dur + 0.06f);		
		dur = 0.5f;
		hand1Anchor.transform.DORotate (new Vector3(0, 0, 9), dur, RotateMode.Fast).SetEase(Ease.InOutSine);
		yield return new WaitForSeconds (dur + 0.06f);
		pers3FX.SendMessage ("StartEmit1", 0.1f);
		
		// Every ice rise below uses this bouncing ease.
		Ease es = Ease.InOutBounce;
		yield return new WaitForSeconds (beforeNextCadr);
		ice4.transform.DOLocalMove(new Vector3(128, -412, 880f), 0.8f).SetEase(es);
		ice3b.transform.DOLocalMove(new Vector3(7, -360, 890f), 0.4f).SetEase(es);
		Sound.PlaySound (iceSound);
		
		// The gaps between ice rises shrink so the pieces cascade faster. With beforeNextCadr at 1
		// second, the gaps would be 0.5, 1, 0.5, 0.45, 0.42, 0.19, 0.14 and 0.16 seconds.
		yield return new WaitForSeconds (beforeNextCadr/2);
		ice1.transform.DOLocalMove(new Vector3(-495, -378f, 850f), 0.7f).SetEase(es);
		ice2c.transform.DOLocalMove(new Vector3(676, -444f, 860f), 0.8f).SetEase(es);
		Sound.PlaySound (iceSound);
		
		yield return new WaitForSeconds (beforeNextCadr);
		ice3.transform.DOLocalMove(new Vector3(554, -344f, 870f), 0.6f).SetEase(es);
		Sound.PlaySound (iceSound);
		yield return new WaitForSeconds (beforeNextCadr/2);
		ice2.transform.DOLocalMove(new Vector3(-800, -363f, 860f), 0.7f).SetEase(es);
		ice1c.transform.DOLocalMove(new Vector3(-672, -411f, 860f), 0.4f).SetEase(es);
		Sound.PlaySound (iceSound);
		
		yield return new WaitForSeconds (beforeNextCadr/2.2f);	
		ice1b.transform.DOLocalMove(new Vector3(365, -374f, 880f), 0.6f).SetEase(es);		
		Sound.PlaySound (iceSound);
		
		yield return new WaitForSeconds (beforeNextCadr/2.4f);	
		ice2b.transform.DOLocalMove(new Vector3(753, -367f, 880f), 0.6f).SetEase(es);
		Sound.PlaySound (iceSound);
		
		yield return new WaitForSeconds (beforeNextCadr/5.4f);	
		ice4b.transform.DOLocalMove(new Vector3(188, -216, 890f), 0.4f).SetEase(es);		
		Sound.PlaySound (iceSound);
		
		yield return new WaitForSeconds (beforeNextCadr/7.4f);	
		ice4c.transform.DOLocalMove(new Vector3(-177, -503f, 200f), 0.4f).SetEase(es);
		Sound.PlaySound (iceSound);
		
		yield return new WaitForSeconds (beforeNextCadr/6.4f);	
		ice3c.transform.DOLocalMove(new Vector3(-56, -500f, 200f), 0.4f).SetEase(es);
		Sound.PlaySound (iceSound);
		
		yield return new WaitForSeconds (beforeNextCadr);
		
		dur = 0.6f;
		// Tilts the head 7.75 degrees about the neck anchor.
		headAnchor.transform.DORotate (new Vector3(0, 0, 7.75f), dur, RotateMode.Fast).SetEase(Ease.InOutSine);
		
		yield return new WaitForSeconds (beforeNextCadr);
		// The eyes fade out over half the frame duration, and the joy face later fades in over the
		// same half.
		pers3eyes.transform.MoveAlphaVertex (1, 0, duration/2, null);
		
		yield return new WaitForSeconds (beforeText);
		console.C_ComixBaloon (-192, 386, 620, 222, "comix26_1", "BL");
		yield return new WaitForSeconds (beforeNextCadr + 1);
		
		//-----------------------------
		pers3joy.transform.MoveAlphaVertex (0, 1, duration/2, null);
		
		yield return new WaitForSeconds (beforeNextCadr);
		
		EnableComixBtn (true);
	}
	
	private void ComixGoNextScreen () {
		if (Time.time - timeBtnHit > 0.3f) {			
			switch (levelComix) {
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
