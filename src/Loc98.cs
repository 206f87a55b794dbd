/*
 * Builds this level's scenery in Awake and then runs a blink loop for a sleeping owl. Awake
 * attaches the owl to base3, creates effects and mirrored copies of base2 and chuchelo, and gives
 * each layer a parallax setting. It then builds grass in one of two ways, chosen by whether grass4
 * is present. Finally it starts SleepCor, which reads the owl object and timeSleep that Awake and
 * the coroutine itself keep up to date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Level decor: mirrored scenery copies with depth movement, grass copies from templates, effects
/// and a blinking owl.
/// </summary>
public class Loc98 : GameDecore
{
	/// <summary>
	/// Shown and hidden again by SleepCor. It is assigned in Awake before the coroutine starts, so
	/// SleepCor always finds it set.
	/// </summary>
	GameObject base3owlSleep;
	GameObject base3;
	/// <summary>
	/// Delay before the next blink. Each pass of SleepCor reads it and then replaces it.
	/// </summary>
	float timeSleep;

	/// <summary>
	/// Adds nothing to the base Start. All setup runs in Awake.
	/// </summary>
	protected override void Start()
	{
		base.Start ();		
	}
	
	protected override void Awake()
	{
		base.Awake();

		// FindChild looks only at direct children. If the name is missing, reading .gameObject
		// throws, and the rest of Awake does not run.
		base3 = transform.FindChild("base3").gameObject;
		base3owlSleep = transform.FindChild("base3owlSleep").gameObject;
		// Parenting the owl to base3 makes it follow base3's movement from SetParallax below.
		base3owlSleep.transform.parent = base3.transform;

		FXPrefab("LocFX/Loc02",transform,0,0,0);

		// A negative X scale mirrors this copy of base2.
		GameObject base2b = GameObject.Instantiate(transform.FindChild("base2").gameObject);
		// Forcing the copy active makes it show even when the base2 template is inactive.
		base2b.SetActive (true);
		base2b.name = "base2b";
		base2b.transform.parent = transform;
		// The parent is set before the scale. Assigning transform.parent keeps the world scale, so
		// the local scale has to be written afterwards to get exactly -1,1,1.
		base2b.transform.localScale = new Vector3(-1,1,1);
		// The copy is renamed before SetParallax gets the same string, so base2b already exists
		// under this transform by that name.
		SetParallax("base2b", -40, 2970, 1000);


		SetParallax("portal", -35f, 105, 200,8f,1.2f);

		GameObject chuchelob = GameObject.Instantiate(transform.FindChild("chuchelo").gameObject);
		chuchelob.SetActive (true);
		chuchelob.name = "chuchelob";
		chuchelob.transform.parent = transform;
		// The scale does two things at once: the negative X mirrors the copy and the 0.8 factor
		// shrinks it.
		chuchelob.transform.localScale = new Vector3(-0.8f,0.8f,0.8f);
		SetParallax("chuchelob", -32, -510, 800);

		GameObject base1 = transform.FindChild("base1").gameObject;
		// base1 is passed both as the parent and as the source of the copy.
		CopyObParent("base1_01",base1,base1,-1,-700,0,10);

		SetParallax("base1", -40, -218, 200);
		SetParallax("base2", -40, 268, 200);
		SetParallax("base3", -40, -560, 200);
		SetParallax("idol1", -35, 166, 100);
		SetParallax("idol2", -42, 386, 300);
		SetParallax("idol3", -35, 540, 100);
		SetParallax("chuchelo", -32, 414, 100);
		SetParallax("wood1", -44, 800, 400);
		SetParallax("wood2", -44, 312, 400);
		SetParallax("wood3", -44, 655, 400);


		// Both sky layers use the same count, 5, but different second and last arguments.
		CopyObMultiply ("sky1", 5,-60,-1000,0,1200);
		CopyObMultiply ("sky2", 5,-50,-1000,0,500);

		// Whether grass4 exists decides the layout: copies built from grass1/grass4, or grass made
		// by CreateGrass.
		if (transform.FindChild ("grass4") != null) {
			// Reached only when grass4 exists. grass1, grass2, grass3 and grass5 are still looked
			// up without a null check, so each must exist too.
			GameObject grass1 = transform.FindChild("grass1").gameObject;
			FXPrefab("LocFX/Loc02Sparks",grass1.transform,0,10,-30);
			GrassSwim (grass1, 1, 3, 2);
			// grass1p is made before grass1 is hidden, which makes it an active copy that serves
			// as the container for the copies below.
			GameObject grass1p = CopyOb ("grass1p", grass1);
			// grass1 is hidden once grass1p exists, but later lines still pass it as a source.
			grass1.SetActive (false);
	
			GameObject grass2 = transform.FindChild("grass2").gameObject;
			GameObject grass3 = transform.FindChild("grass3").gameObject;
			GrassSwim (grass2, 1, 3, 6);
			GrassSwim (grass3, 1, 3, 8);
			FXPrefab("LocFX/Loc02Sparks",grass2.transform,0,10,-30);
			FXPrefab("LocFX/Loc02Sparks",grass3.transform,0,10,-30);
	
			// The copy sources take turns in the order grass1, grass2, grass3. Every copy is
			// attached to grass1p.
			CopyObParent ("grass1_01", grass1p, grass1, 1, 997, 0,0);
			CopyObParent ("grass1_02", grass1p, grass2, 1, 338, 7,0);
			CopyObParent ("grass1_03", grass1p, grass3, 1, 581, 9,0);
			CopyObParent ("grass1_04", grass1p, grass1, 1, 1604, 3,0);
			CopyObParent ("grass1_05", grass1p, grass2, 1, 1307, 16,0);
			CopyObParent ("grass1_06", grass1p, grass3, 1, 1918, 10,0);
			CopyObParent ("grass1_07", grass1p, grass1, 1, 2357, -5,0);
			CopyObParent ("grass1_08", grass1p, grass2, 1, 2565, 2,0);
			CopyObParent ("grass1_09", grass1p, grass3, 1, 2940, 9,0);
			CopyObParent ("grass1_10", grass1p, grass1, 1, 3336, -2,0);
			CopyObParent ("grass1_11", grass1p, grass2, 1, 4000, 14,0);
			CopyObParent ("grass1_12", grass1p, grass3, 1, 3686, 10,0);
			CopyObParent ("grass1_13", grass1p, grass1, 1, 4386, -5,0);
			CopyObParent ("grass1_14", grass1p, grass2, 1, 4611, 2,0);
			CopyObParent ("grass1_15", grass1p, grass3, 1, 4967, 9,0);
			CopyObParent ("grass1_16", grass1p, grass1, 1, 5271, -2,0);
			CopyObParent ("grass1_17", grass1p, grass2, 1, 5621, 14,0);
			CopyObParent ("grass1_18", grass1p, grass3, 1, 5945, 10,0);
			CopyObParent ("grass1_19", grass1p, grass1, 1, 6425, -5,0);
			CopyObParent ("grass1_20", grass1p, grass2, 1, 6787, 2,0);
			CopyObParent ("grass1_21", grass1p, grass3, 1, 7024, 9,0);
			CopyObParent ("grass1_22", grass1p, grass1, 1, 7472, -2,0);
			CopyObParent ("grass1_23", grass1p, grass2, 1, 7835, 14,0);
			CopyObParent ("grass1_24", grass1p, grass3, 1, 8087, 10,0);
			CopyObParent ("grass1_26", grass1p, grass1, 1, 8764, -2,0);
			CopyObParent ("grass1_27", grass1p, grass2, 1, 8984, 14,0);
			CopyObParent ("grass1_28", grass1p, grass3, 1, 9307, 10,0);


			// The container is positioned and scaled only after every copy has been attached to
			// it.
			grass1p.transform.localPosition = new Vector3(-3320, 1150, -60);
			SetParallax ("grass1p", 15, 80, 0);
			grass1p.transform.localScale = new Vector3(0.8f,0.8f,0.8f);

			// This lookup cannot return null here, because the if condition has already checked
			// it.
			GameObject grass4 = transform.FindChild("grass4").gameObject;
			GrassSwim (grass4, 1, 3, 0);
			GameObject grass4p = CopyOb ("grass4p", grass4);
			// Like grass1, grass4 is hidden after its container copy is made. grass5 is never
			// hidden, so it stays visible next to its copies.
			grass4.SetActive (false);

			GameObject grass5 = transform.FindChild("grass5").gameObject;
			GrassSwim (grass5, 1, 3, 4);

			// In this group the sources switch back and forth between grass4 and grass5, and every
			// copy is attached to grass4p.
			CopyObParent ("grass2_01", grass4p, grass4, 1, 1107, -11,0);
			CopyObParent ("grass2_02", grass4p, grass5, 1, 1801, -20,0);
			CopyObParent ("grass2_03", grass4p, grass4, 1, 3703, 34,0);
			CopyObParent ("grass2_04", grass4p, grass5, 1, 3425, -32,0);
			CopyObParent ("grass2_05", grass4p, grass4, 1, 2278, 3,0);
			CopyObParent ("grass2_06", grass4p, grass5,1 ,4847, -24,0);
			CopyObParent ("grass2_07", grass4p, grass4, 1, 6506, -24,0);
			CopyObParent ("grass2_08", grass4p, grass5, 1, 7819, -24,0);
			CopyObParent ("grass2_09", grass4p, grass4, 1, 8622,3,0);
			CopyObParent ("grass2_10", grass4p, grass5, 1, 9023, -24,0);

			grass4p.transform.localPosition = new Vector3(-3342, 1174, 10);
			SetParallax ("grass4p", 12, 80, 0);
			grass4p.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		} else {
			// This path uses no grass templates. Each entry is made by name, with its own
			// position, scale and extra arguments.
			CreateGrass ("grass01", -3140, 1186, -60, 0.8f, 0,15,0,0);
			CreateGrass ("grass02", -2550, 1160, -40, 0.7f, 1,10,0,0);
			CreateGrass ("grass03", -1850, 1140, -60, 0.8f, 0,10,-1100,0);
			CreateGrass ("grass04", -1150, 1160, -40, 0.7f, 1,10,-1100,0);
			CreateGrass ("grass05", -450, 1130, -90, 0.82f, 0,6,-1100,0);
			CreateGrass ("grass06", -250,1180, -40, 0.7f, 1,10,-800,0);
			CreateGrass ("grass07", 950, 1140, -60, 0.8f, 0,10,-1100,0);
			CreateGrass ("grass08", 1650, 1160, -40, 0.7f, 1,10,-1100,0);
			CreateGrass ("grass09", 2350, 1165, -60, 0.8f, 0,15,-900,0);
			CreateGrass ("grass10", 3050, 1160, -40, 0.7f, 1,10,-1100,0);
			CreateGrass ("grass11", 3750, 1140, -60, 0.8f, 0,10,-1100,0);
			CreateGrass ("grass12", 4000, 1160, -40, 0.7f, 1,10,-1100,0);
			CreateGrass ("grass13", 4500, 1140, -60, 0.7f, 2,10,-2300,0);
			CreateGrass ("grass14", 5000, 1180, -40, 0.8f, 1,10,-2000,0);
		}

		// This starts the coroutine by name. SleepCor restarts itself the same way, so one chain
		// keeps running.
		StartCoroutine ("SleepCor");
	}

	IEnumerator SleepCor()
	{
		// timeSleep is still 0 on the first pass, so the first blink comes almost at once. After
		// that the gaps are 2–5 s.
		yield return new WaitForSeconds (timeSleep);
		// Random.Range with float bounds can return either end, so every gap after the first lies
		// between 2 s and 5 s inclusive.
		timeSleep = Random.Range (2f, 5f);
		base3owlSleep.SetActive (true);
		// The owl shows for 0.1 s, which gives a single blink.
		yield return new WaitForSeconds(0.1f);
		base3owlSleep.SetActive (false);
		// Because it is started by name, the whole chain can be stopped with
		// StopCoroutine("SleepCor"). Each restart begins as a new coroutine after the previous one
		// ends.
		StartCoroutine ("SleepCor");
	}
}
