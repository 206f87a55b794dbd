/*
 * Stages a comic screen where a character appears with a bottle and sends it flying to a point
 * where it shrinks and bursts. A small item then grows in with glints and starts bobbing, followed
 * by a text balloon and the character's smile. Decore finds the sprites, parents the smile, bottle
 * and hands to pers2, places the effects and leaves the item at a tenth of its size.
 * ComixActionCor plays the sequence and enables the comic button at the end, and ComixGoNextScreen
 * advances levelComix with a 0.3 second debounce.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Comix68 : BaseComix
{	
	GameObject pers1b, pers2, pers2smile, pers2bottle, pers2hands, chainCenter, chainLine, chainLine2, chainLine3, chainLine4, booster, boosterFX, base2, sky, base2Left, base2Right, pers3bFX, pers3FX, pers3FX2, base1SkyFX, base2SkyFX, pers1FX, pers2FX, pers2bottleFX, pers2bottleFX2, pers3b, portalEnabledFX, elixirFlowFX; 
	AudioClip persAppearance, mirrorBroken;
	float timeBtnHit;
	override protected void SetSettings()
	{	
		backName = "Comix68";
		base.SetSettings();
		persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
		mirrorBroken = Resources.Load("Audio/Game/BonusZele1") as AudioClip;
	}
	
	override protected void Decore()// ЗАГРУЗКА ГРАФИКИ
	{	
		base.Decore();
		Sound.PlayMusic("intro1");
		EnableAllChild(false);
		


		pers2 = FindGO("pers2", true);
		pers2.transform.MoveAlphaVertex(0, 0);
		pers2smile = FindGO("pers2smile", true);
		pers2smile.transform.MoveAlphaVertex(0, 0);
		// As children of pers2, the smile, bottle and hands follow its placement while each fades
		// separately.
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
		
		booster = FindGO("move6", true);
		booster.transform.MoveAlphaVertex(0, 0);
		// The item starts at 0.1 scale, and ComixActionCor grows it to 1 over duration*2.
		booster.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		boosterFX = FXPrefab("Comix/C11/MagicGlints", booster.transform, 2f, -38f, 35f);
		// The glints are a child of the item, so their 2.2 scale is multiplied by the item's: an
		// effective 0.22 at the start and 2.2 once the item is grown.
		boosterFX.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
	
		
		base2 = FindGO("base", true);
		BaseWide1820(base2, out base2Left, out base2Right);
		base2.transform.SetLocalZ(1200);

		// The blast sits in background space at (143, 21, -800), so it does not move with the
		// bottle.
		pers2bottleFX2 = FXPrefab("Comix/C61/ElixirBottleBlast", base2.transform, 143, 21, -800);
		base1SkyFX = FXPrefab("LocFX/Loc01", base2.transform, 0f, -66f, 200f);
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
		// The hands fade out first, and the next wait of beforeNextCadr+duration lets that fade
		// end before the bottle flies.
		pers2hands.transform.MoveAlphaVertex(1, 0, duration);

		yield return new WaitForSeconds(beforeNextCadr+duration);
		pers2bottle.transform.DOLocalMove(new Vector3(367f, 196f, -30f), 1.6f).SetEase(Ease.InOutSine);	
		pers2bottle.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.6f).SetEase(Ease.InOutSine);	
		
		// This wait is beforeNextCadr+1.2 s, which is shorter than the 1.6 s flight when
		// beforeNextCadr is under 0.4, so the shrink can begin while the bottle is still moving.
		yield return new WaitForSeconds(beforeNextCadr+1.2f);
		pers2bottle.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), duration).SetEase(Ease.InOutSine);	
		pers2bottle.transform.MoveAlphaVertex(1, 0, duration);
		pers2bottleFX2.SendMessage("StartEmit1", 1f);
		Sound.PlaySound(mirrorBroken);		
		
		
		yield return new WaitForSeconds(beforeNextCadr+0.8f);
		// The growth and the fade both run over duration*2, and the next wait adds beforeNextCadr,
		// so the bob starts only after the growth ends.
		booster.transform.DOScale(new Vector3(1f, 1f, 1f), duration*2).SetEase(Ease.InOutSine);		
		booster.transform.MoveAlphaVertex(0, 1, duration*2);
		boosterFX.SendMessage("StartEmit1", 9999991f);
		
		yield return new WaitForSeconds(beforeNextCadr+duration*2);
			TweenPosition boosterT = UITweener.Begin<TweenPosition>(booster, 1.2f);
			boosterT.method 	= UITweener.Method.EaseInOut;
			boosterT.style		= UITweener.Style.PingPong;
			// From and to are read from the item's position at this moment, so it bobs between its
			// placed spot and 12 units lower; for example, y = 50 gives 50 to 38.
			boosterT.from 	= new Vector3(booster.transform.localPosition.x, booster.transform.localPosition.y, booster.transform.localPosition.z);
			boosterT.to	 	= new Vector3(booster.transform.localPosition.x, booster.transform.localPosition.y - 12, booster.transform.localPosition.z);
		
		yield return new WaitForSeconds(beforeNextCadr+0.8f);	
		console.C_ComixBaloon(-186, 260, 552, 288, "comix68_1", "BL");
		
		
		yield return new WaitForSeconds(beforeNextCadr+0.2f);
		pers2smile.transform.MoveAlphaVertex(0, 1, duration);
		
		yield return new WaitForSeconds(beforeNextCadr);
		EnableComixBtn(true);
	}
	
	void ComixGoNextScreen()
	{		
		// A press within 0.3 s of the last accepted one is dropped without refreshing timeBtnHit.
		if(Time.time - timeBtnHit  > 0.3f)		
		{	
			// At 3 the scene coroutine gives way to ComixActionCor2, started by name, and the
			// counter resets to 0; 2 becomes 1 and 1 becomes 0; other values are left as they are.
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
