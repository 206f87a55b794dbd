/*
 * Stages one comic panel: an arm swings round and lifts the object found as bonus_chest into view
 * with glints, the head tilts, a smiling face fades in over it and a speech balloon appears.
 * Decore finds, activates and poses children of bodytr and stores them in fields. ComixActionCor
 * then tweens those fields in timed steps, so its start values must match the poses Decore sets.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;


public class Comix38 : BaseComix
{
	
	private GameObject base1;
	//Hands	
	private GameObject hand;
	private GameObject handAnchor;
	private GameObject persBody;
	private GameObject head;
	private GameObject headSmile;
	private GameObject chain;
	//FX
	private GameObject base1SkyFX;
	private GameObject glintsFX;
	//Audio
	private	AudioClip persAppearance;
	//TIMERS
	private float timeBtnHit;

    protected override void SetSettings()
	{
		backName = "Comix11";
		base.SetSettings ();
	}

    protected override void Decore()
    {
		base.Decore ();
        Sound.PlayMusic("intro2");
        EnableAllChild (false);

		base1 = FindGO ("base1", true);
		BaseWide1820 (base1);
		base1.transform.SetLocalZ(1200);
		base1SkyFX = FXPrefab ("Comix/C11/Base1Decor", base1.transform, 0f, 0f, 0f);

		//Heads	персы
		head = bodytr.FindChild ("head").gameObject;
		head.SetActive (true);
		headSmile = bodytr.FindChild ("headSmile").gameObject;
		headSmile.SetActive (true);
		headSmile.transform.MoveAlphaVertex (0f, 0f);
		// Parenting the smile under head makes it follow the head's later 8 degree tilt.
		headSmile.transform.parent = head.transform;
		headSmile.transform.SetLocalZ(-50f);
		persBody = bodytr.FindChild ("persBody").gameObject;
		//Body6		персы
		persBody.SetActive (true);
		chain = bodytr.FindChild("bonus_chest").gameObject;

		chain.SetActive (true);
		chain.transform.localPosition = new Vector3 (-68f, -640f, 850f);	
		glintsFX = FXPrefab ("Comix/C38/Glints", chain.transform, 0f, 87f, -50f);

		// The empty anchor is a pivot: with the hand offset (-127, 102) inside it, rotating the
		// anchor swings the hand around that point.
		handAnchor = new GameObject ();
		handAnchor.transform.parent = bodytr;
		handAnchor.name = "handAnchor";

		hand = bodytr.FindChild ("handChain").gameObject;
		hand.SetActive (true);

		hand.transform.parent = handAnchor.transform;
		hand.transform.SetLocalX(-127f);
		hand.transform.SetLocalY(102f);

		handAnchor.transform.SetLocalX(215f);
		handAnchor.transform.SetLocalY(-452f);
		handAnchor.transform.localEulerAngles = new Vector3(0f, 0f, 66f);
    }

	void ComixGoNextScreen()
	{	
		// Presses within 0.3 s of the last accepted one are ignored. If a press was accepted at
		// 5.0 s, a hit at 5.2 s changes nothing, while one at 5.31 s goes through.
		if (Time.time - timeBtnHit > 0.3f) {
			switch (levelComix) {
			// From 3, the action coroutine is stopped by name and ComixActionCor2 is started.
			case 3:
				StopCoroutine ("ComixActionCor");
				StartCoroutine ("ComixActionCor2");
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

	protected override IEnumerator ComixActionCor()
	{
		float duration = durationCadr;
		yield return new WaitForSeconds(beforeNextCadr);
		TweenRotation wheelT = UITweener.Begin<TweenRotation>(handAnchor, 0.8f, 0f);
		wheelT.method = UITweener.Method.EaseInOut;
		wheelT.style = UITweener.Style.Once;
		wheelT.from = new Vector3(0f,0f,66f);
		wheelT.to = new Vector3(0f,0f,0f);

		TweenPosition portalT = UITweener.Begin<TweenPosition>(chain, 0.8f, 0f);
		portalT.method = UITweener.Method.EaseInOut;
		portalT.style = UITweener.Style.Once;
		// Starts where Decore put it and rises 370 units, from y -640 to -270, alongside the arm's
		// swing from 66 to 0 degrees.
		portalT.from = new Vector3(-68f,-640f,850f);
		portalT.to = new Vector3(-68f,-270f,850f);
		glintsFX.SendMessage("StartEmit1", 999990.6f);

		// At least 0.8 s passes here, so both 0.8 s tweens end before the head tilts.
		yield return new WaitForSeconds(beforeNextCadr + 0.8f);
		//start to eyes

		TweenRotation wheelT2 = UITweener.Begin<TweenRotation>(head, 0.5f, 0f);
		wheelT2.style = UITweener.Style.Once;
		wheelT2.from = new Vector3(0f,0f,0f);
		wheelT2.to = new Vector3(0f,0f,8f);

		yield return new WaitForSeconds(beforeNextCadr);
		headSmile.transform.MoveAlphaVertex (0f, 1f, duration);
		yield return new WaitForSeconds (beforeNextCadr + 0.5f);

		console.C_ComixBaloon(4f,500f,792f, 242f, "comix38_1", "CC");

		yield return new WaitForSeconds(beforeNextCadr);
		EnableComixBtn(true);
	}
}
