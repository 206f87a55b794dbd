/*
 * Stages a comic screen where a character under _Water fades in with a spinning portal, then a
 * smaller portal copy and a star bonus grow and drop into place. Decore hides these objects and
 * sets their loops: a 6 s full portal spin and a booster wobble. ComixActionCor plays the
 * appearance effect, fades in the character and portal and shows one balloon. It then runs the 2 s
 * grow-and-move tweens before enabling the comic button. ComixGoNextScreen steps levelComix down
 * on debounced hits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Comix44 : BaseComix {

    private GameObject pers1;
    private GameObject base1;
    private GameObject portalMagic;
    private GameObject portalMagic2;
    private GameObject booster;

    private GameObject base1SkyFX;
    private GameObject pers1FX1;
    private GameObject portalFX;

    //SoundParams
    private AudioClip persAppearance;

    private float timeBtnHit;

    protected override void SetSettings()
    {
        // Assigned before base.SetSettings so the base sees this back name.
        backName = "Comix02";
        base.SetSettings();

        persAppearance = Resources.Load("Audio/Comix/persAppearance") as AudioClip;
    }

    protected override void Decore()
    {
        base.Decore();
        // SOUND ------------------------
        Sound.PlayMusic("intro1");
        // SOUND ------------------------

        EnableAllChild(false);
        // pers1 lives under _Water, and an object shows only while its parents are active, so
        // _Water is switched on first.
        bodytr.FindChild("_Water").gameObject.SetActive(true);

        pers1 = bodytr.FindChild("_Water/pers1").gameObject;
        pers1.SetActive(true);
        FXWater("ComixBody/_Water/pers1","Loc01_PortalPers", 1, 1, 1, false, 0, 0, 0);
        pers1FX1 = FXPrefab("Comix/C02/PersAppeared", pers1.transform, 0, 0, -30);
        pers1.transform.MoveAlpha(0, 0);

        base1 = FindGO("base1", true);
        BaseWide1820(base1);
        base1.transform.SetLocalZ(1200);
        base1SkyFX = FXPrefab("Comix/C02/Base1Sky", base1.transform, 0, 0, 800);

        portalMagic = bodytr.FindChild("portalMagic").gameObject;
        portalMagic.SetActive(true);
        portalMagic.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        portalMagic.transform.localPosition = new Vector3(20, 80, 1000);
        portalMagic.transform.MoveAlphaVertex(0, 0);
        // Loops a full turn, 0 to -360 degrees on Z, every 6 s.
        TweenRotation tp = TweenRotation.Begin(portalMagic, 6, 0);
        tp.style = UITweener.Style.Loop;
        tp.from = new Vector3(0, 0, 0);
        tp.to = new Vector3(0, 0, -360);

        // The copy is made from portalMagic as already set up. It is then given bodytr as parent,
        // a fifth of the size, a lower position and zero alpha.
        portalMagic2 = Instantiate<GameObject>(portalMagic);
        portalMagic2.transform.parent = bodytr;
        portalMagic2.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        portalMagic2.transform.localPosition = new Vector3(20,-95,800);
        portalMagic2.name = "portalMagic2";
        portalMagic2.transform.MoveAlphaVertex(0, 0);


        booster = bodytr.FindChild("bonus_star").gameObject;
        booster.SetActive(true);
        portalFX = FXPrefab("Comix/C02/PortalRing", booster.transform, 11, 17, 50);
        booster.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        booster.transform.localPosition = new Vector3(0,-95,700);
        booster.transform.MoveAlphaVertex(0, 0);
        // The wobble ping-pongs between -10 degrees on Y and 10 on Z, 2 s per leg.
        TweenRotation tp2 = TweenRotation.Begin(booster, 2, 0);
        tp2.style = UITweener.Style.PingPong;
        tp2.from = new Vector3(0, -10, 0);
        tp2.to = new Vector3(0, 0, 10);
        tp2.method = UITweener.Method.EaseInOut;
    }

    void ComixGoNextScreen()
    {
        if (Time.time - timeBtnHit > 0.3f)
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

            // Updated only for hits that pass the 0.3 s gate.
            timeBtnHit = Time.time;
        }
    }

    protected override IEnumerator ComixActionCor()
    {
        float duration = durationCadr;

        yield return new WaitForSeconds(beforeNextCadr);
        pers1FX1.SendMessage("StartEmit1", 0.6f);
        Sound.PlaySound(persAppearance);

        //APPEARANCE OF PERS
        yield return new WaitForSeconds(beforeNextCadr);
        pers1.transform.MoveAlpha(0, 1, duration);
        portalMagic.transform.MoveAlphaVertex(0, 1, duration);
        yield return new WaitForSeconds(beforeText);

        //SPEECH BALLON 1
        console.C_ComixBaloon(4,668,792,202,"comix44_1","CC");
       
        yield return new WaitForSeconds(beforeNextCadr+1);

        Sound.PlaySound(persAppearance);
        portalFX.SendMessage("StartEmit1", 999990.6f);
        // From here the fades below take 1 s instead of durationCadr.
        duration = 1;
        // Over 2 s the portal copy grows from 0.2 to 1.4, the scale of portalMagic, and drops from
        // y -95 to -273. The booster grows from 0.2 to 1 along the same drop, so both land
        // together.
        portalMagic2.transform.DOLocalMove(new Vector3(20f, -273, 800), 2).SetEase(Ease.InOutSine);
        float scale = 1.4f;
        portalMagic2.transform.DOScale(new Vector3(scale, scale, scale), 2).SetEase(Ease.InOutSine);
        portalMagic2.transform.MoveAlphaVertex(0, 1, duration);
        booster.transform.DOLocalMove(new Vector3(0f, -273, 700), 2).SetEase(Ease.InOutSine);
        scale = 1f;
        booster.transform.DOScale(new Vector3(scale, scale, scale), 2).SetEase(Ease.InOutSine);
        booster.transform.MoveAlphaVertex(0, 1, duration);

        yield return new WaitForSeconds(beforeNextCadr);

        EnableComixBtn(true);
    }
}
