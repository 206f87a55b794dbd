/*
 * Builds and plays one animated comic page. SetSettings picks the backdrop name and loads two
 * clips, and Decore finds the scene objects, attaches effect prefabs and starts two looping
 * rotation tweens. Decore also calls MoveAlphaVertex(0, 0, ...) on the pieces the coroutine later
 * fades with 0-to-1 calls. ComixActionCor then runs the timed sequence of effects, fades, sounds,
 * tweens and speech balloons, and enables the comic button at the end. The coroutine uses fields
 * that Decore assigns, so Decore must run first. ComixGoNextScreen counts levelComix down on
 * button presses.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Comix82 : BaseComix {	
	private GameObject pers1;
	private GameObject pers2;
	private GameObject pers2smile;
	private GameObject pers3;
	private GameObject pers3smile;
	private GameObject base1;
	private GameObject chain;
	private GameObject pers2b;
	private GameObject portalMagic2;
	private GameObject portalFX;
	private GameObject booster;
	private GameObject base1SkyFX;
	private GameObject pers1FX;
	private GameObject pers2FX;
	private GameObject chainFX;
	private GameObject portalDisabledFX;
	private GameObject portalEnabledFX;
	private GameObject elixirFlowFX;
	
	private AudioClip persAppearance;
	private AudioClip chainCreak;

	/// <summary>
	/// Time.time of the last press ComixGoNextScreen accepted, used to ignore presses that come
	/// within 0.3 seconds of it.
	/// </summary>
	private float timeBtnHit;


	protected override void SetSettings () {
		// Set before base.SetSettings runs, so the base call already sees this backdrop name.
		backName = "Comix81";
		base.SetSettings();	
		
		persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
		chainCreak = Resources.Load("Audio/Comix/mirrorBroken") as AudioClip;
	}
	
	protected override void Decore () {
		base.Decore();	
		
		Sound.PlayMusic ("intro1");
		
		EnableAllChild (false);
		
		pers2b = FindGO ("_Water/pers2b");
		FXWater ("ComixBody/_Water/pers2b", "Loc01_PortalPers", 1f, 1f, 1f, false, 0, 0, 0);
		
		//-----------------------------------------
		pers1 = FindGO ("pers1");
		pers1FX = FXPrefab("Comix/PersAppeared", pers1.transform, 0, 0, 50);
		pers1.transform.MoveAlphaVertex (0, 0, null);
		
		//-----------------------------------------
		pers2 = FindGO ("pers2");
		pers2FX = FXPrefab("Comix/PersAppeared", pers2.transform, 0, 0, 50);
		pers2.transform.MoveAlphaVertex (0, 0, null);
		
		pers2smile = FindGO ("pers2smile");
		pers2smile.transform.MoveAlphaVertex (0, 0, null);
		// Parenting the smile under pers2 makes it follow pers2, including the localPosition set
		// just below.
		pers2smile.transform.parent = pers2.transform;
		
		pers2.transform.localPosition = new Vector3 (178f , -76f, 870f);
		//-----------------------------------------
		chain = FindGO ("portal2chain");
		chainFX = FXPrefab("Comix/C01/MirrorCrack", chain.transform, 0, 0, -60);
		
		//-----------------------------------------
		portalMagic2 = FindGO ("portalMagic");
		// The portal is moved under bodytr and renamed, then starts at 0.2 scale and y -95. The
		// coroutine later grows it to 1.4 and drops it to y -273.
		portalMagic2.transform.parent = bodytr;
		portalMagic2.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		portalMagic2.transform.localPosition = new Vector3(20f, -95f, 800);
		portalMagic2.name = "portalMagic2";
		portalMagic2.transform.MoveAlphaVertex (0, 0, null);
		
		// Spins the portal a full -360 degrees around Z every 6 seconds, looping for as long as
		// the tweener runs.
		TweenRotation tr2 = UITweener.Begin <TweenRotation> (portalMagic2, 6, 0);
		tr2.style = UITweener.Style.Loop ;
		tr2.from = new Vector3(0, 0, 0f);
		tr2.to = new Vector3(0, 0, -360f);
		
		//-----------------------------------------
		booster = bodytr.FindChild ("booster").gameObject;
		booster.SetActive(true);
		portalFX = FXPrefab("Comix/C02/PortalRing", booster.transform, 11, 17, 50);
		booster.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		booster.transform.localPosition = new Vector3(0f, -95f, 700f);
		booster.transform.MoveAlphaVertex (0, 0, null);
		
		// Rocks the booster back and forth every 2 seconds, between -10 degrees around Y and +10
		// around Z, easing in and out at each end.
		TweenRotation tr = UITweener.Begin <TweenRotation> (booster, 2f, 0);
		tr.style = UITweener.Style.PingPong ;
		tr.from = new Vector3(0, -10f, 0f);
		tr.to = new Vector3(0, 0, 10f);
		tr.method = UITweener.Method.EaseInOut;
		
		//-----------------------------------------
		base1 = FindGO ("base1");
		BaseWide1820(base1);
		base1.transform.SetLocalZ (1200);
		base1SkyFX = FXPrefab("Comix/C02/Base1Sky", base1.transform, 0, 0, 800);
		
		//-----------------------------------------
		portalDisabledFX = FXPrefab("Comix/C05/Portal_Disabled", base1.transform, -8, 37, -100);
		portalEnabledFX = FXPrefab("Comix/C05/Portal_Enabled", base1.transform, -8, 37, -100);
		elixirFlowFX = FXPrefab("Comix/C05/ElixirFlow", base1.transform, 0, 0, -600);		
	}

	protected override IEnumerator ComixActionCor() {		
		// Starts as durationCadr but is reset to 1 partway through, so later fades, including the
		// closing smile, take one second.
		float duration = durationCadr;
		
		yield return new WaitForSeconds (beforeNextCadr);
		pers1FX.SendMessage ("StartEmit1", 0.6f);
		Sound.PlaySound (persAppearance);
		yield return new WaitForSeconds (beforeNextCadr);
		pers1.transform.MoveAlphaVertex (0, 1, duration, null);
		yield return new WaitForSeconds (beforeNextCadr);
		
		elixirFlowFX.SendMessage ("StartEmit1", 2.4f);		
		// The extra 2.6 seconds covers the 2.4 value passed to the elixir flow just before, plus a
		// little slack.
		yield return new WaitForSeconds (beforeNextCadr + 2.6f);		
		// 999990.8 is far longer than the page lasts, while the disabled effect gets only 0.1.
		portalEnabledFX.SendMessage ("StartEmit1", 999990.8f);
		portalDisabledFX.SendMessage ("StartEmit1", 0.1f);
		
		chain.transform.MoveAlphaVertex (1, 0, duration, null);
		chainFX.SendMessage ("StartEmit1", 0.2f);
		Sound.PlaySound (chainCreak);	
		yield return new WaitForSeconds (beforeNextCadr);
		
		
		//-----------------------------
		pers2FX.SendMessage ("StartEmit1", 0.6f);
		Sound.PlaySound (persAppearance);
		yield return new WaitForSeconds (beforeNextCadr);
		pers2.transform.MoveAlphaVertex (0, 1, duration, null);
		pers2b.transform.MoveAlpha (1, 0, duration, null);
		yield return new WaitForSeconds (beforeNextCadr + 0.4f);
		console.C_ComixBaloon (0, 670, 678, 212, "comix82_1", "CC");
		yield return new WaitForSeconds (beforeNextCadr);
		//-----------------------------
		pers1FX.SendMessage ("StartEmit1", 0.6f);
		Sound.PlaySound (persAppearance);
		yield return new WaitForSeconds (beforeNextCadr);
		pers1.transform.MoveAlphaVertex (1, 0, duration, null);
		yield return new WaitForSeconds (beforeNextCadr + 1);
		
		Sound.PlaySound (persAppearance);
		portalFX.SendMessage ("StartEmit1", 999990.6f);
		
		// Every fade after this point uses one second instead of durationCadr.
		duration = 1; 
		// Portal and booster move together over 2 seconds with the same ease, from y -95 to -273.
		// The portal grows from 0.2 to 1.4 scale and the booster from 0.2 to 1. Each keeps its own
		// z, 800 and 700.
		portalMagic2.transform.DOLocalMove(new Vector3(20f , -273, 800f), 2f).SetEase(Ease.InOutSine);
		float scale = 1.4f;
		portalMagic2.transform.DOScale(new Vector3(scale, scale, scale), 2).SetEase(Ease.InOutSine);
		portalMagic2.transform.MoveAlphaVertex (0, 1, duration, null);
		
		booster.transform.DOLocalMove(new Vector3(0, -273, 700), 2f).SetEase(Ease.InOutSine);
		scale = 1f;
		booster.transform.DOScale(new Vector3(scale, scale, scale), 2).SetEase(Ease.InOutSine);
		booster.transform.MoveAlphaVertex (0, 1, duration, null);
		
		yield return new WaitForSeconds (beforeText + 0.4f);
		console.C_ComixBaloon (0, -48, 720, 212, "comix82_2", "CC");
		yield return new WaitForSeconds (beforeNextCadr + 1);
		
		//-----------------------------
		pers2smile.transform.MoveAlphaVertex (0, 1, duration, null);
		yield return new WaitForSeconds (beforeNextCadr);
		
		EnableComixBtn (true);
	}
	
	/// <summary>
	/// Accepts a press only if more than 0.3 seconds have passed since timeBtnHit. From 2 the
	/// counter goes to 1, then to 0 on the next accepted press. From 3 it stops ComixActionCor,
	/// starts ComixActionCor2 by name and jumps straight to 0. Any other value changes nothing, but
	/// the press still resets timeBtnHit.
	/// </summary>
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
