using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The script of a comix location: shows the art named by backName, plays the cutscene's scenes and,
/// on a press of the continue button after the last one, goes on to the game location.
/// </summary>
public class BaseComix : LocDecoreBase
{
    /// <summary>
    /// The speech balloons of a cutscene, each found by its localization key.
    /// </summary>
    public class ComixConsole
    {
        private Transform parent;
        private Dictionary<string, GameObject> baloons = new Dictionary<string, GameObject>();

        public ComixConsole(Transform parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// A w x h balloon at (x, y) with the text of locKey; anchor names the corner its tail
        /// points from (BB, BR, BL, CC, TL).
        /// </summary>
        public void C_ComixBaloon(float x, float y, float w, float h, string locKey, string anchor)
        {
            GameObject baloon = Object.Instantiate(Resources.Load<GameObject>("Comix/Baloon"), parent);
            baloon.name = locKey;
            baloon.transform.localPosition = new Vector3(x, y, 0f);
            UISprite back = baloon.transform.Find("Back").GetComponent<UISprite>();
            back.spriteName = "baloon" + anchor;
            back.width = Mathf.RoundToInt(w);
            back.height = Mathf.RoundToInt(h);
            baloon.transform.Find("Label").GetComponent<UILabel>().text = Localization.Get(locKey);
            baloons[locKey] = baloon;
        }

        public void D_ComixBaloon(string locKey)
        {
            GameObject baloon;
            if (baloons.TryGetValue(locKey, out baloon))
            {
                baloons.Remove(locKey);
                Object.Destroy(baloon);
            }
        }
    }

    protected string backName;
    protected int levelComix;
    protected float durationCadr;
    protected float beforeFirstCadr;
    protected float beforeNextCadr;
    protected float beforeText;
    protected float beforeFinish;
    protected Transform bodytr;
    protected ComixConsole console;

    private GameObject comixBtn;

    protected override void Awake()
    {
        base.Awake();
        SetSettings();
        Decore();
        StartCoroutine("ComixActionCor");
    }

    /// <summary>
    /// The timings, and the art named by backName as "ComixBody" under this object, with the
    /// balloons' console beside it.
    /// </summary>
    protected virtual void SetSettings()
    {
        durationCadr = 1f;
        beforeFirstCadr = 0.5f;
        beforeNextCadr = 1f;
        beforeText = 0.5f;
        beforeFinish = 1f;

        GameObject body = Instantiate(Resources.Load<GameObject>("Comix/" + backName), transform);
        body.name = "ComixBody";
        bodytr = body.transform;

        GameObject consoleGO = new GameObject("Console");
        consoleGO.transform.SetParent(transform, false);
        console = new ComixConsole(consoleGO.transform);
    }

    /// <summary>
    /// The continue button stays hidden until a scene ends.
    /// </summary>
    protected virtual void Decore()
    {
        comixBtn = transform.Find("ComixBtn").gameObject;
        EventDelegate.Set(comixBtn.GetComponent<UIButton>().onClick, PressComixBtn);
        EnableComixBtn(false);
    }

    protected virtual IEnumerator ComixActionCor()
    {
        yield break;
    }

    protected virtual void ShowGameLocation()
    {
        WindowsMgr.ShowLocation<GameLocation>(true);
    }

    protected void EnableComixBtn(bool enable = true)
    {
        comixBtn.SetActive(enable);
    }

    /// <summary>
    /// After the last scene the cutscene ends; otherwise the cutscene takes the press and the
    /// button hides until its next scene ends.
    /// </summary>
    void PressComixBtn()
    {
        if (levelComix == 0)
        {
            ShowGameLocation();
            return;
        }
        EnableComixBtn(false);
        SendMessage("ComixGoNextScreen");
    }

    /// <summary>
    /// The art's object at that path, shown with the groups it is in.
    /// </summary>
    protected GameObject FindGO(string path, bool show = true)
    {
        GameObject go = bodytr.Find(path).gameObject;
        if (show)
        {
            for (Transform t = go.transform; t != bodytr; t = t.parent)
            {
                t.gameObject.SetActive(true);
            }
        }
        return go;
    }

    protected void EnableAllChild(bool enable)
    {
        for (int i = 0; i < bodytr.childCount; i++)
        {
            bodytr.GetChild(i).gameObject.SetActive(enable);
        }
    }

    protected void BaseWide1820(GameObject go)
    {
        GameObject left;
        GameObject right;
        BaseWide1820(go, out left, out right);
    }

    /// <summary>
    /// Mirrored copies of the plate on both its sides, so that 18:9 and 20:9 screens show no edge;
    /// they follow the plate's moves.
    /// </summary>
    protected void BaseWide1820(GameObject go, out GameObject left, out GameObject right)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        int width = widget == null ? 0 : widget.width;
        left = CopyOb(go.name + "Left", go, go, -width, 0f, 0f, -1f, 1f);
        right = CopyOb(go.name + "Right", go, go, width, 0f, 0f, -1f, 1f);
        foreach (GameObject side in new[] { left, right })
        {
            for (int i = 0; i < side.transform.childCount; i++)
            {
                Destroy(side.transform.GetChild(i).gameObject);
            }
        }
    }

    protected GameObject CopyOb(string newName, GameObject src, GameObject parent, float x, float y, float z, float sx, float sy)
    {
        GameObject go = Instantiate(src, parent.transform);
        go.name = newName;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localScale = new Vector3(sx, sy, 1f);
        return go;
    }

    /// <summary>
    /// A copy of the art's srcName, turned by rotZ, that sways two degrees either way, starting
    /// after delay seconds.
    /// </summary>
    protected void CreateGrass(string newName, string srcName, float x, float y, float z, float rotZ, float sx, float sy, float delay)
    {
        GameObject go = CopyOb(newName, bodytr.Find(srcName).gameObject, bodytr.gameObject, x, y, z, sx, sy);
        go.SetActive(true);
        go.transform.localEulerAngles = new Vector3(0f, 0f, rotZ);
        TweenRotation sway = UITweener.Begin<TweenRotation>(go, 2f, delay);
        sway.method = UITweener.Method.EaseInOut;
        sway.style = UITweener.Style.PingPong;
        sway.from = new Vector3(0f, 0f, rotZ - 2f);
        sway.to = new Vector3(0f, 0f, rotZ + 2f);
    }
}
