/*
 * Stages one comic screen. Decore builds a character whose hand swings on a pivot object and holds
 * an item, four copied key objects that orbit the item, and a bobbing elixir over a widened
 * background. ComixActionCor then reveals these pieces step by step with fades, tweens, particle
 * bursts, sounds and a text balloon, and turns on the comic button at the end. ComixGoNextScreen
 * steps the levelComix counter on presses, with a 0.3 second debounce kept in timeBtnHit.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Comix66 : BaseComix
{	
	/// <summary>
	/// ComixActionCor reads these objects, so Decore must assign them before the coroutine runs.
	/// </summary>
	GameObject pers1, base1, booster, boosterFX, boosterA, booster2, booster3, booster4, booster5, pers1FX, pers1hand, pers1handA, pers1smile; 
	AudioClip persAppearance;
	/// <summary>
	/// Time.time of the last accepted press; it starts at 0, so the first press is accepted once
	/// the game clock passes 0.3 seconds.
	/// </summary>
	float timeBtnHit;
	override protected void SetSettings()
	{	
		backName = "Comix65";
		base.SetSettings();
		// Resources.Load returns null when no asset exists at that path, and the as-cast gives
		// null for an asset that is not a clip.
		persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
	}
	
	override protected void Decore()// ЗАГРУЗКА ГРАФИКИ
	{	
		base.Decore();
		Sound.PlayMusic("intro1");
		EnableAllChild(false);


		pers1 = FindGO("pers1", true);
		pers1.transform.MoveAlphaVertex(0, 0);
		pers1smile = FindGO("pers1smile", true);
		pers1smile.transform.MoveAlphaVertex(0, 0);
		// As a child of pers1, the smile follows pers1's 90 degree turn and placement.
		pers1smile.transform.parent = pers1.transform;
		pers1hand = FindGO("pers1hand", true);
		pers1hand.transform.parent = pers1.transform;
		pers1hand.transform.MoveAlphaVertex(0, 0);
		pers1FX = FXPrefab("Comix/C02/PersAppeared", pers1.transform, -88f, -67f, -30f);	
		pers1FX.transform.localScale = new Vector3(2,2,2);
		// The FX is a child of pers1, so the -90 degrees cancels pers1's 90 and the effect keeps
		// the orientation of pers1's parent.
		pers1.transform.localEulerAngles = new Vector3(0,0,90);
		pers1FX.transform.localEulerAngles = new Vector3(0,0,-90);

		// An empty pivot placed at (2, -205, -120) inside pers1, so that rotating it swings the
		// hand and everything under it around this point rather than around the hand's own origin.
		pers1handA = new GameObject();
		pers1handA.name = "pers1handA"; 
		pers1handA.transform.parent = pers1.transform;
		pers1handA.transform.localPosition = new Vector3(2, -205, -120);
		
		// Moving the hand from pers1 to the pivot means its local position below is measured from
		// the pivot.
		pers1hand.transform.parent = pers1handA.transform;
		pers1hand.transform.localPosition = new Vector3(-35, -119, -20);

		// -117 matches the from value of the swing tween in ComixActionCor, so the swing starts
		// without a jump.
		pers1handA.transform.localEulerAngles = new Vector3(0,0,-117);

		booster = FindGO("block_lock", true);
		booster.transform.MoveAlphaVertex(0, 0);
		// The pivot holds the item, so the item is carried along by the hand's swing.
		booster.transform.parent = pers1handA.transform;
		boosterFX = FXPrefab("Comix/C11/MagicGlints", booster.transform, 0f, 0f, 40f);		
		boosterFX.transform.localEulerAngles = new Vector3(0,0,0);
		// This local position is also the from end of the item's ping-pong tween in
		// ComixActionCor.
		booster.transform.localPosition = new Vector3(-127, -192, 20);
		booster.transform.localEulerAngles = new Vector3(0,0,71);
		
		// A second pivot 100 units in front of the item on z; the keys sit at +/-100 on x and y
		// around it, so spinning it circles all four at radius 100.
		boosterA = new GameObject();
		boosterA.name = "boosterA"; 
		boosterA.transform.parent = booster.transform;
		boosterA.transform.localPosition = new Vector3(0, 0, -100);


		booster2 = FindGO("block_key", true);
		booster2.transform.parent = boosterA.transform;
		booster2.transform.localPosition = new Vector3(100, 0, 0);
		// The three copies fill the remaining orbit positions under boosterA.
		booster3 = CopyOb("booster3", booster2, boosterA, -100, 0, 0,1,1);
		booster4 = CopyOb("booster4", booster2, boosterA, 0, 100,0,1,1);
		booster5 = CopyOb("booster5", booster2, boosterA, 0, -100,0,1,1);

		booster2.transform.localEulerAngles = new Vector3(0,0, -45);
		booster3.transform.localEulerAngles = new Vector3(0,0, 136);
		booster4.transform.localEulerAngles = new Vector3(0,0, 48);
		booster5.transform.localEulerAngles = new Vector3(0,0, -133);

		booster2.transform.MoveAlphaVertex(0, 0);
		booster3.transform.MoveAlphaVertex(0, 0);
		booster4.transform.MoveAlphaVertex(0, 0);
		booster5.transform.MoveAlphaVertex(0, 0);
		
		// The item starts at a tenth of its size, and its glints and orbiting keys are scaled with
		// it; ComixActionCor grows it back to 1 over 2 seconds.
		booster.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);


		base1 = FindGO("base1", true);
		BaseWide1820(base1);
		base1.transform.SetLocalZ(1200);

		var elixir = FindGO("elixir", true);
		// Bobs 6 units above and below the elixir's current position over 1.2 seconds; for
		// example, y = 100 gives a loop between 106 and 94.
		var tw = UITweener.Begin<TweenPosition>(elixir, 1.2f);
			tw.method 	= UITweener.Method.EaseInOut;
			tw.style	= UITweener.Style.PingPong;
			tw.from 	= new Vector3(elixir.transform.localPosition.x, elixir.transform.localPosition.y + 6, elixir.transform.localPosition.z);
			tw.to	 	= new Vector3(elixir.transform.localPosition.x, elixir.transform.localPosition.y - 6, elixir.transform.localPosition.z);
		
		var elixirFX = FXPrefab("LocFX/Loc19TorchElixir", base1.transform, 566, -150, -420);
		elixirFX.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
		
	}
	
	override protected IEnumerator ComixActionCor()		
	{		
		// Summing the waits, the button turns on 7*beforeNextCadr + 5 + beforeText seconds after
		// the coroutine starts.
		float duration = durationCadr;
		yield return new WaitForSeconds(beforeNextCadr);
		
		pers1FX.SendMessage("StartEmit1", 0.6f);
		Sound.PlaySound(persAppearance);	
		yield return new WaitForSeconds(beforeNextCadr);
		pers1.transform.MoveAlphaVertex(0, 1, duration);
		pers1hand.transform.MoveAlphaVertex(0, 1, duration);
		
		
		yield return new WaitForSeconds(beforeNextCadr+1f);
			// Swings the hand pivot once from -117 to -164 degrees (47 degrees) over 1 second, and
			// the item grows while it is carried.
			TweenRotation pers1handAT = UITweener.Begin<TweenRotation>(pers1handA, 1f);
			pers1handAT.method 	= UITweener.Method.EaseInOut;
			pers1handAT.style	= UITweener.Style.Once;
			pers1handAT.from 	= new Vector3(0, 0, -117);
			pers1handAT.to	 	= new Vector3(0, 0, -164);
		
		Sound.PlaySound(persAppearance);	
		float scale = 1f;
		booster.transform.DOScale(new Vector3(scale, scale, scale), 2f).SetEase(Ease.InOutSine);	
		booster.transform.MoveAlphaVertex(0, 1, duration);
		
		
		yield return new WaitForSeconds(beforeNextCadr+2f);
			// Starts after the item has had beforeNextCadr+2 seconds to finish its 2 second
			// growth, then shuttles it between its placed spot and a point 22 units left and 6 up.
			TweenPosition boosterT = UITweener.Begin<TweenPosition>(booster, 1.2f);
			boosterT.method 	= UITweener.Method.EaseInOut;
			boosterT.style		= UITweener.Style.PingPong;
			boosterT.from 	= new Vector3(-127, -192, 20);
			boosterT.to	 	= new Vector3(-149, -186, 20);
		boosterFX.SendMessage("StartEmit1", 9999991f);
		
		yield return new WaitForSeconds(beforeNextCadr+1f);
		booster2.transform.MoveAlphaVertex(0, 1, duration);
		booster3.transform.MoveAlphaVertex(0, 1, duration);
		booster4.transform.MoveAlphaVertex(0, 1, duration);
		booster5.transform.MoveAlphaVertex(0, 1, duration);

			// A full -360 degree Linear Loop over 4.2 seconds moves the keys around the orbit at
			// constant speed, with no visible seam at the wrap.
			TweenRotation boosterAT = UITweener.Begin<TweenRotation>(boosterA, 4.2f);
			boosterAT.method 	= UITweener.Method.Linear;
			boosterAT.style		= UITweener.Style.Loop;
			boosterAT.from 	= new Vector3(0, 0, 0);
			boosterAT.to	 	= new Vector3(0, 0, -360);
		
		
		yield return new WaitForSeconds(beforeText);
		console.C_ComixBaloon(4, 668, 792, 202, "comix66_1", "CC");
		
		yield return new WaitForSeconds(beforeNextCadr+1);
		pers1smile.transform.MoveAlphaVertex(0, 1, duration);
		yield return new WaitForSeconds(beforeNextCadr);
		EnableComixBtn(true);
	}
	
	void ComixGoNextScreen()
	{		
		// A press less than 0.3 s after the last accepted one is ignored and does not refresh
		// timeBtnHit; for example, after a press accepted at 5.0, one at 5.2 is dropped and one at
		// 5.4 is accepted.
		if(Time.time - timeBtnHit  > 0.3f)		
		{	
			// At 3 the scene coroutine is replaced by ComixActionCor2, started by name, and the
			// counter goes to 0; 2 drops to 1 and 1 drops to 0; any other value changes nothing
			// but still refreshes the timestamp.
			switch (levelComix) 
			{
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
