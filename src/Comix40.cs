/*
 * Runs a comic panel over the "Comix22" backdrop. In it, two figures appear, an elixir flow starts
 * and the portal's enabled effect is fired, then a chain breaks and fades. Finally the second
 * figure fades in while the object under _Water fades out, and a speech balloon follows.
 * SetSettings loads the two sound clips, Decore activates and places the scene objects, and
 * ComixActionCor sequences them with waits.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;


public class Comix40 : BaseComix
{
	
	private GameObject pers1;
	private GameObject pers2;
	private GameObject base1;
	private GameObject chain;
	private GameObject pers2b;
	private GameObject water1;
	private GameObject base1SkyFX;
	private GameObject pers1FX;
	private GameObject pers2FX;
	private GameObject chainFX;
	private GameObject portalDisabledFX;
	private GameObject portalEnabledFX;
	private GameObject elixirFlowFX;
	//Audio
	private	AudioClip persAppearance;
	private	AudioClip chainCreak;
	//TIMERS
	private float timeBtnHit;

    protected override void SetSettings()
	{
		backName = "Comix22";
		base.SetSettings ();
		// The as cast gives null if the asset is missing or is not an AudioClip.
		persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
		chainCreak = Resources.Load("Audio/Comix/chainCreak") as AudioClip;
	}

    protected override void Decore()
    {
        base.Decore();
        Sound.PlayMusic("intro1");
        EnableAllChild(false);

		//Wather
		pers2b = bodytr.FindChild("_Water/pers3b").gameObject;
		pers2b.SetActive (true);
		FXWater ("ComixBody/_Water/pers3b", "Loc01_PortalPers", 1f, 1f, 1f, false, 0f, 0f, 0f);
		pers2b.transform.SetLocalZ(1000f);

		//Personnages
		pers1 = bodytr.FindChild("pers1").gameObject;
		pers1.SetActive (true);
		pers1FX = FXPrefab ("Comix/PersAppeared", pers1.transform, 0f, 0f, 50f);

		pers1.transform.MoveAlphaVertex (0f, 0f);
		pers2 = bodytr.FindChild("pers3").gameObject;
		pers2.SetActive (true);
		pers2FX = FXPrefab ("Comix/PersAppeared2", pers2.transform, 0f, 0f, 50f);

		pers2.transform.MoveAlphaVertex (0f, 0f);

		// Starts a ping-pong bob between y -70 and -78, 2.2 s per leg and keeping the current z,
		// already in Decore, so the figure floats from the start.
		TweenPosition floatT = UITweener.Begin<TweenPosition>(pers2, 2.2f, 0f);
		floatT.method = UITweener.Method.EaseInOut;
		floatT.style = UITweener.Style.PingPong;
		floatT.from = new Vector3(226f,-70f,pers2.transform.localPosition.z);
		floatT.to = new Vector3(226f,-78f,pers2.transform.localPosition.z);

		//Chain
		chain = bodytr.FindChild("chain").gameObject;
		chain.SetActive (true);
		chainFX = FXPrefab ("Comix/C08/ChainDestroy", chain.transform, 0f, 0f, -30f);

		//БАЗА
		base1 = FindGO ("base1", true);
		BaseWide1820 (base1);
		base1.transform.SetLocalZ(1200);
		// Both portal effects share one offset, so when the coroutine fires them together they
		// occupy the same spot.
		portalDisabledFX = FXPrefab ("Comix/C05/Portal_Disabled", base1.transform, -8f, 37f, -100f);
		portalEnabledFX = FXPrefab ("Comix/C05/Portal_Enabled", base1.transform, -8f, 37f, -100f);
		elixirFlowFX = FXPrefab ("Comix/C05/ElixirFlow", base1.transform, 0f, 0f, -600f);
    }

	protected override IEnumerator ComixActionCor()
	{
		float duration = durationCadr;

		yield return new WaitForSeconds(beforeFirstCadr);
		Sound.PlaySound(persAppearance);
		yield return new WaitForSeconds(beforeNextCadr);
		pers1FX.SendMessage("StartEmit1", 0.6f);
		Sound.PlaySound(persAppearance);
		yield return new WaitForSeconds(beforeNextCadr);
		pers1.transform.MoveAlphaVertex (0f, 1f, duration);
		yield return new WaitForSeconds(beforeNextCadr);

		elixirFlowFX.SendMessage("StartEmit1", 2.4f);

		// This wait is 2.6 s longer than the usual step, which gives the elixir flow time before
		// the portal and chain react.
		yield return new WaitForSeconds(beforeNextCadr + 2.6f);

		portalEnabledFX.SendMessage("StartEmit1", 999990.8f);
		portalDisabledFX.SendMessage("StartEmit1", 0.1f);
		chainFX.SendMessage("StartEmit1", 2.2f);
		Sound.PlaySound(chainCreak);
		// The 0.4 s pause separates the creak and break effect from the start of the chain's fade.
		yield return new WaitForSeconds(0.4f);
		chain.transform.MoveAlphaVertex (1f, 0f, duration);
		yield return new WaitForSeconds(beforeNextCadr);
		pers2FX.SendMessage("StartEmit1", 0.6f);
		Sound.PlaySound(persAppearance);
		yield return new WaitForSeconds(beforeNextCadr);
		// The figure and the object under _Water are faded in opposite directions over the same
		// duration, so one crosses over into the other.
		pers2.transform.MoveAlphaVertex (0f, 1f, duration);
		pers2b.transform.MoveAlpha(1f, 0f, duration);
		yield return new WaitForSeconds(beforeNextCadr + 0.4f);

		console.C_ComixBaloon(196f,320f,632f, 320f, "comix40_1", "BR");

		yield return new WaitForSeconds(beforeNextCadr);
		EnableComixBtn(true);
	}

	void ComixGoNextScreen()
	{	
		// Presses within 0.3 s of the previous accepted one are skipped. Accepted presses step
		// levelComix from 2 to 1 or from 1 to 0, and from 3 they switch to ComixActionCor2.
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
