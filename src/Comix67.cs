/*
 * Stages a comic screen in which a character fades in with a bottle, and the bottle flies off,
 * shrinks and bursts with a blast effect and a sound. A swarm-covered figure then swells and
 * collapses as a portal effect starts, and a second figure appears and cross-fades to a smiling
 * pose. Decore sets up three water-effect figures and the sprite hierarchy in their starting
 * state. ComixActionCor plays the timeline from those fields and ends by enabling the comic
 * button, and ComixGoNextScreen steps levelComix with a 0.3 second debounce.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Comix67 : BaseComix
{	
	GameObject pers1b, pers1bsmile, pers2, pers2smile, pers2bottle, pers2hands, chainCenter, chainLine, chainLine2, chainLine3, chainLine4, block, blockLava, blockFX, blockFX2, base2, sky, base2Left, base2Right, pers3bFX, pers3FX, pers3FX2, base1SkyFX, base2SkyFX, pers1FX, pers2FX, pers2bottleFX, pers2bottleFX2, pers3b, portalEnabledFX, elixirFlowFX; 
	AudioClip persAppearance, mirrorBroken;
	float timeBtnHit;
	override protected void SetSettings()
	{	
		backName = "Comix67";
		base.SetSettings();
		persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
		mirrorBroken = Resources.Load("Audio/Game/BonusZele1") as AudioClip;
	}
	
	override protected void Decore()// ЗАГРУЗКА ГРАФИКИ
	{	
		base.Decore();
		Sound.PlayMusic("intro1");
		EnableAllChild(false);

		FXWater("ComixBody/_Water/pers3b", "Loc01_PortalPers", 1f, 1f, 1f, false, 0f, 0f, 0f);
		pers3b = FindGO("_Water/pers3b", true);
		pers3bFX = FXPrefab("Comix/C35/Swarm", pers3b.transform, 0f, 0f, -100f);


		FXWater("ComixBody/_Water/pers1b", "Loc01_PortalPers", 1f, 1f, 1f, false, 0f, 0f, 0f);
		pers1b = FindGO("_Water/pers1b", true);
		// The water figures are faded with MoveAlpha rather than MoveAlphaVertex, here and in
		// their cross-fade in ComixActionCor.
		pers1b.transform.MoveAlpha(0, 0);

		FXWater("ComixBody/_Water/pers1bsmile", "Loc01_PortalPers", 1f, 1f, 1f, false, 0f, 0f, 0f);
		pers1bsmile = FindGO("_Water/pers1bsmile", true);
		pers1bsmile.transform.MoveAlpha(0, 0);
		

		pers2 = FindGO("pers2", true);
		pers2.transform.MoveAlphaVertex(0, 0);
		pers2smile = FindGO("pers2smile", true);
		pers2smile.transform.MoveAlphaVertex(0, 0);
		// The smile, bottle and hands become children of pers2, so they share its 90 degree turn
		// while each fades separately.
		pers2smile.transform.parent = pers2.transform;
		pers2bottle = FindGO("pers2bottle", true);
		pers2bottle.transform.parent = pers2.transform;
		pers2bottle.transform.MoveAlphaVertex(0, 0);
		pers2hands = FindGO("pers2hands", true);
		pers2hands.transform.parent = pers2.transform;
		pers2hands.transform.MoveAlphaVertex(0, 0);
		pers2FX = FXPrefab("Comix/C02/PersAppeared", pers2.transform, 0f, 0f, -30f);	
		pers2FX.transform.localScale = new Vector3(2,2,2);
		pers2bottleFX = FXPrefab("Comix/elexirBottle", pers2bottle.transform, 0f, 0f, -60f);
		pers2.transform.localEulerAngles = new Vector3(0,0,90);
		// The -90 degrees cancels the parent's 90, so the appearance effect keeps the orientation
		// of pers2's parent.
		pers2FX.transform.localEulerAngles = new Vector3(0,0,-90);
		
		// The object named base1 serves as base2; the blast, torch and portal effects are placed
		// in its space, so they stay put while the bottle moves.
		base2 = FindGO("base1", true);
		BaseWide1820(base2, out base2Left, out base2Right);
		base2.transform.SetLocalZ(1200);

		// (218, -31, -800) is in background space, whereas the bottle's flight target in
		// ComixActionCor is given in pers2 space.
		pers2bottleFX2 = FXPrefab("Comix/C61/ElixirBottleBlast", base2.transform, 218, -31, -800);
		
		var elixir = FindGO("elixir", true);
		// Bobs the elixir 6 units above and below its current position over 1.2 seconds.
		var tw = UITweener.Begin<TweenPosition>(elixir, 1.2f);
			tw.method 	= UITweener.Method.EaseInOut;
			tw.style	= UITweener.Style.PingPong;
			tw.from 	= new Vector3(elixir.transform.localPosition.x, elixir.transform.localPosition.y + 6, elixir.transform.localPosition.z);
			tw.to	 	= new Vector3(elixir.transform.localPosition.x, elixir.transform.localPosition.y - 6, elixir.transform.localPosition.z);
		
		var elixirFX = FXPrefab("LocFX/Loc19TorchElixir", base2.transform, 712, 192, -420);
		elixirFX.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
		
		portalEnabledFX = FXPrefab("Comix/C05/Portal_Enabled", base2.transform, 28, 0, -100);
	}
	
	override protected IEnumerator ComixActionCor()		
	{		
		float duration = durationCadr;
		yield return new WaitForSeconds(beforeNextCadr);

		
		pers2FX.SendMessage("StartEmit1", 0.6f);
		Sound.PlaySound(persAppearance);	
		yield return new WaitForSeconds(beforeNextCadr);
		pers2.transform.MoveAlphaVertex(0, 1, duration);
		pers2hands.transform.MoveAlphaVertex(0, 1, duration);
		pers2bottle.transform.MoveAlphaVertex(0, 1, duration);
		pers2bottleFX.SendMessage("StartEmit1", 1.8f);
		
		yield return new WaitForSeconds(beforeNextCadr+1f);
		// The hands fade out alone, and the next wait of beforeNextCadr+duration lets that fade
		// finish before the bottle moves.
		pers2hands.transform.MoveAlphaVertex(1, 0, duration);

		yield return new WaitForSeconds(beforeNextCadr+duration);
		// The flight and the scale to 0.8 share the same 1.6 s length and ease, so the bottle
		// shrinks evenly as it travels.
		pers2bottle.transform.DOLocalMove(new Vector3(92f, -394f, -30f), 1.6f).SetEase(Ease.InOutSine);	
		pers2bottle.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.6f).SetEase(Ease.InOutSine);	
		
		yield return new WaitForSeconds(beforeNextCadr+1.5f);
		// The wait before this step is beforeNextCadr+1.5 s, so when beforeNextCadr is under 0.1
		// the shrink to 0.1 begins before the 1.6 s flight ends.
		pers2bottle.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), duration).SetEase(Ease.InOutSine);	
		pers2bottle.transform.MoveAlphaVertex(1, 0, duration);
		pers2bottleFX2.SendMessage("StartEmit1", 1f);
		Sound.PlaySound(mirrorBroken);	


		yield return new WaitForSeconds(beforeNextCadr+0.8f);
		pers3bFX.SendMessage("StartEmit1", 1.2f);
		
		yield return new WaitForSeconds(beforeNextCadr+0.8f);	
		console.C_ComixBaloon(220, 342, 552, 208, "comix67_1", "BR");
		
		
		yield return new WaitForSeconds(beforeNextCadr+1.6f);
		// The growth takes duration*1.4 and the wait below adds 0.1 s, so the collapse starts only
		// after it; with duration 0.5 that is 0.7 s of growth and a 0.8 s wait.
		pers3b.transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), duration*1.4f).SetEase(Ease.InOutSine);
		yield return new WaitForSeconds(0.1f+duration*1.4f);
		pers3b.transform.DOScale(new Vector3(0.06f, 0.06f, 0.06f), duration).SetEase(Ease.InOutSine);
		portalEnabledFX.SendMessage("StartEmit1", 9999991f);
		// Waiting one duration lets the collapse to 0.06 finish before the balloon is removed and
		// pers3b is switched off.
		yield return new WaitForSeconds(duration);
		console.D_ComixBaloon("comix67_1");
		pers3b.SetActive(false);
		
		yield return new WaitForSeconds(beforeNextCadr);
		pers1b.transform.MoveAlpha(0, 1, duration);
		
		yield return new WaitForSeconds(beforeNextCadr+0.8f);	
		console.C_ComixBaloon(220, 342, 552, 228, "comix67_2", "BR");
		
		
		yield return new WaitForSeconds(beforeNextCadr+0.2f);
		// Cross-fade: pers1b fades out while pers1bsmile fades in over the same duration.
		pers1b.transform.MoveAlpha(1, 0, duration);
		pers1bsmile.transform.MoveAlpha(0, 1, duration);
		
		yield return new WaitForSeconds(beforeNextCadr);
		EnableComixBtn(true);
	}
	
	void ComixGoNextScreen()
	{		
		if(Time.time - timeBtnHit  > 0.3f)		
		{	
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
