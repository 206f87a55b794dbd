/*
 * Plays a comic panel on the "Comix43" backdrop: a small figure glides forward and grows to full
 * size, and a balloon appears. Its two arms then swing down, the object found as flover01_state04
 * rises between them with glints, and the figure starts bobbing. Decore builds the figure as a
 * hierarchy under persBody, made of two arm pivots and that object, and adds water, a bobbing
 * canoe, torches and trees. ComixActionCor animates the hierarchy with both DOTween and NGUI
 * tweens.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;


public class Comix41 : BaseComix
{
	
	private GameObject base1;
	//Hands	
	private GameObject hand;
	private GameObject handAnchor;
	private GameObject hand2;
	private GameObject handAnchor2;
	private GameObject persBody;
	private GameObject pers3FX;
	private GameObject chain;
	//FX
	private GameObject base1FX;
	private GameObject base1FX2;
	private GameObject base1SkyFX;
	private GameObject glintsFX;
	//Audio
	private	AudioClip persAppearance;
	//TIMERS
	private float timeBtnHit;

    protected override void SetSettings()
	{
		backName = "Comix43";
		base.SetSettings ();
		persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
	}

    protected override void Decore()
    {
		base.Decore ();
        Sound.PlayMusic("intro2");
        EnableAllChild (false);

		//Body6		персы
		persBody = bodytr.FindChild ("pers3").gameObject;
		persBody.SetActive (true);

		pers3FX = FXPrefab ("Comix/PersAppeared2", persBody.transform, -65f, 0f, 50f);

		chain = bodytr.FindChild("flover01_state04").gameObject;

		chain.SetActive (true);
		chain.transform.localPosition = new Vector3 (-68f, -640f, 850f);	
		glintsFX = FXPrefab ("Comix/C39/Glints", chain.transform, 1f, 22f, -50f);
		// Moving chain under persBody makes it follow the figure's later move, growth and bobbing;
		// the next line sets its pose relative to persBody.
		chain.transform.parent = persBody.transform;
		chain.transform.localPosition = new Vector3 (-11f, -221f, -20f);

		//Локи
		handAnchor = new GameObject ();
		handAnchor.transform.parent = bodytr;
		handAnchor.name = "handAnchor";

		hand = bodytr.FindChild ("hand").gameObject;
		hand.SetActive (true);

		hand.transform.parent = handAnchor.transform;
		hand.transform.localPosition = new Vector3(-141f, -16f, 1400f);

		handAnchor.transform.parent = persBody.transform;
		handAnchor.transform.SetLocalX(240f);
		handAnchor.transform.SetLocalY(2f);
		handAnchor.transform.localEulerAngles = new Vector3(0f, 0f, 40f);


		//Локи2
		handAnchor2 = new GameObject ();
		handAnchor2.transform.parent = bodytr;
		handAnchor2.name = "handAnchor2";

		// The second arm is a clone of the first. It is placed in its own anchor and flipped by
		// the negative x scale below.
		hand2 = Instantiate(hand);
		hand2.SetActive (true);

		hand2.transform.parent = handAnchor2.transform;
		hand2.transform.localPosition = new Vector3(133f, 5f, 1440f);
		// A -0.9 x scale mirrors the clone horizontally and makes it 10% narrower than the first
		// arm.
		hand2.transform.localScale = new Vector3(-0.9f, 1f, 1f);

		handAnchor2.transform.parent = persBody.transform;
		handAnchor2.transform.SetLocalX(-224f);
		handAnchor2.transform.SetLocalY(-72f);
		handAnchor2.transform.localEulerAngles = new Vector3(0f, 0f, -40f);

		// The figure is placed and shrunk to 0.3 only after all children are attached, so the arms
		// and chain shrink with it and grow back when the coroutine scales persBody to 1.
		persBody.transform.localPosition = new Vector3 (-171f, 201f, 870f);
		persBody.transform.localScale = new Vector3 (.3f, .3f, .3f);



		base1 = FindGO ("base1", true);
		BaseWide1820 (base1);
		base1.transform.SetLocalZ(1200);
		base1SkyFX = FXPrefab ("Comix/C02/Base1Sky", base1.transform, 0f, 0f, 800f);
		base1FX = FXPrefab ("LocFX/Loc06Torch", base1.transform, -270f, 147f, -30f);
		base1FX2 = FXPrefab ("LocFX/Loc06Torch", base1.transform, -246f, 147f, -30f);

		GameObject water2 = bodytr.FindChild("water2").gameObject;
		water2.SetActive (true);
		water2.transform.SetLocalZ(1300f);
		FXWater ("ComixBody/water2", "Loc03_Water1", 1f, 1f, 1f, false, 0f, 0f, 0f);

		GameObject lodka1 = bodytr.FindChild ("kanoe").gameObject;
		lodka1.SetActive (true);
		// The canoe bobs between its current y+4 and y, taking 2.2 s per leg, for the rest of the
		// scene.
		TweenPosition kanoeT = UITweener.Begin<TweenPosition>(lodka1, 2.2f, 0f);
		kanoeT.method = UITweener.Method.EaseInOut;
		kanoeT.style = UITweener.Style.PingPong;
		kanoeT.from = new Vector3(lodka1.transform.localPosition.x,lodka1.transform.localPosition.y+4f,lodka1.transform.localPosition.z);
		kanoeT.to = new Vector3(lodka1.transform.localPosition.x,lodka1.transform.localPosition.y,lodka1.transform.localPosition.z);

		CreateGrass("tree2", "tree", 778f, -330f, 630f, 0f, 1f, 1f, 0f);
		CreateGrass("tree3", "tree", 725f, -182f, 650f, 65f, -0.9f, 0.9f, 0.4f);
		CreateGrass("tree4", "tree", -755f, -200f, 650f, -20f, -0.9f, 0.9f, 0.2f);
		CreateGrass("tree5", "tree", -717f, -334f, 630f, 17f, -1f, 1f, 0.6f);
		CreateGrass("tree6", "tree", 376f, -420f, 660f, 9f, 0.9f, 0.9f, 0.2f);
		CreateGrass("tree7", "tree", -54f, -436f, 670f, -3f, 0.9f, 0.9f, 0.7f);
		CreateGrass("tree8", "tree", -312f, -467f, 680f, -36f, 0.9f, 0.9f, 0.3f);
    }

	protected override IEnumerator ComixActionCor()
	{
		float duration = durationCadr;
		yield return new WaitForSeconds(beforeNextCadr);

		pers3FX.SendMessage("StartEmit1", 9999991f);
		Sound.PlaySound(persAppearance);

		persBody.transform.DOLocalMove(new Vector3(5f, -127f, 870f), 2).SetEase(Ease.InOutSine);
		persBody.transform.DOScale (new Vector3 (1f, 1f, 1f), 2).SetEase(Ease.InOutSine);
		// Waiting beforeText plus 2 s lets the 2 s DOTween move from (-171, 201) to (5, -127) and
		// the growth finish before the balloon appears.
		yield return new WaitForSeconds(beforeText + 2f);
		console.C_ComixBaloon(4f,622f,792f, 246f, "comix41_1", "CC");

		yield return new WaitForSeconds(beforeNextCadr);
		//start to eyes

		TweenRotation wheelT = UITweener.Begin<TweenRotation>(handAnchor, 0.8f, 0f);
		wheelT.method = UITweener.Method.EaseInOut;
		wheelT.style = UITweener.Style.Once;
		wheelT.from = new Vector3(0f,0f,40f);
		wheelT.to = new Vector3(0f,0f,0f);

		// Reusing wheelT does not affect the first anchor's tween, which keeps running on its own
		// component.
		wheelT = UITweener.Begin<TweenRotation>(handAnchor2, 0.8f, 0f);
		wheelT.method = UITweener.Method.EaseInOut;
		wheelT.style = UITweener.Style.Once;
		wheelT.from = new Vector3(0f,0f,-40f);
		wheelT.to = new Vector3(0f,0f,0f);

		// The chain rises 219 units inside persBody, from y -221 to -2.
		TweenPosition portalT = UITweener.Begin<TweenPosition>(chain, 0.8f, 0f);
		portalT.method = UITweener.Method.EaseInOut;
		portalT.style = UITweener.Style.Once;
		portalT.from = new Vector3(-11f,-221f,-20f);
		portalT.to = new Vector3(-20f,-2f,-20f);

		// Reads persBody's position now, after waits that total more than the 2 s move when
		// beforeText and beforeNextCadr are not negative. The figure then bobs down 8 units from
		// (5, -127), carrying the arms and chain.
		TweenPosition kanoeT = UITweener.Begin<TweenPosition>(persBody, 2.2f, 0f);
		kanoeT.method = UITweener.Method.EaseInOut;
		kanoeT.style = UITweener.Style.PingPong;
		kanoeT.from = new Vector3(persBody.transform.localPosition.x,persBody.transform.localPosition.y,persBody.transform.localPosition.z);
		kanoeT.to = new Vector3(persBody.transform.localPosition.x,persBody.transform.localPosition.y-8f,persBody.transform.localPosition.z);

		glintsFX.SendMessage("StartEmit1", 999990.6f);

		yield return new WaitForSeconds(beforeNextCadr);
		EnableComixBtn(true);
	}

	void ComixGoNextScreen()
	{	
		// Presses within 0.3 s of the last accepted one are dropped. Accepted presses lower
		// levelComix from 2 to 1 or from 1 to 0, and at 3 they swap to ComixActionCor2.
		if (Time.time - timeBtnHit > 0.3f) {
			switch (levelComix) {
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
}
