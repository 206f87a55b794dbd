/*
 * Fades a group of child objects in and out together and can deactivate the group afterwards.
 * Awake walks the whole subtree once and sorts transforms by name suffix: "_Alpha" for MoveAlpha,
 * "_AlphaV" for MoveAlphaVertex, and "_PartSyst" for particle systems. Show and Hide then drive
 * every collected item with one shared duration.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class PantheonGarbageBase : MonoBehaviour
{
    /// <summary>
    /// Filled once in Awake. Children renamed or added later are missed until the matching
    /// StartCollect method runs again.
    /// </summary>
    List<Transform> alphalist;
    List<Transform> vectorlist;
    List<ParticleSystem> pslist;
    /// <summary>
    /// Handle of the delayed deactivation from Hide, kept so Show can stop it.
    /// </summary>
    Coroutine hidecor;

    /// <summary>
    /// Collection happens here, so objects must carry their suffixes before this component is added
    /// or activated.
    /// </summary>
    protected virtual void Awake()
    {
        alphalist = new List<Transform>();
        vectorlist = new List<Transform>();
        pslist = new List<ParticleSystem>();

        StartCollectAlpha();
        StartCollectVector();
        StartCollectPS();
    }
    /// <summary>
    /// flow 0-1 1 sec for moveAlpha ext method
    /// </summary>
    public virtual void Show()
    {
        Debug.LogFormat("Garbage Show name={0} alphalist={1}, vectorlist={2}", name, alphalist.Count, vectorlist.Count);
        // A pending deactivation from Hide is cancelled, then the group is activated so that a
        // group left inactive by Hide becomes visible again.
        if (hidecor != null)
        {
            StopCoroutine(hidecor);
        }
        gameObject.SetActive(true);
        for (int i = 0; i < alphalist.Count; i++)
        {
            alphalist[i].MoveAlpha(1, GetTimeShow());
        }
        for (int i = 0; i < vectorlist.Count; i++)
        {
            vectorlist[i].MoveAlphaVertex(1, GetTimeShow());
        }
        for (int i = 0; i < pslist.Count; i++)
        {
            pslist[i].Play();
        }
    }
    /// <summary>
    /// flow 1-0 1 sec for moveAlpha ext method
    /// </summary>
    /// <param name="disable">with or without SetActive(false)</param>
    public virtual void Hide(bool disable)
    {
        // Uses the overridable hide duration, which is 1 second by default.
        Hide(disable, GetTimeHide());
    }

    public virtual void FastHide(bool disable)
    {
        // A zero duration, so fades and the optional deactivation are requested with no delay.
        Hide(disable, 0);
    }
    void Hide(bool disable, float tmhide)
    {
        Debug.LogFormat("Garbage Hide disable={0}", disable);
        for (int i = 0; i < alphalist.Count; i++)
        {
            alphalist[i].MoveAlpha(0, tmhide);
        }
        for (int i = 0; i < vectorlist.Count; i++)
        {
            vectorlist[i].MoveAlphaVertex(0, tmhide);
        }
        for (int i = 0; i < pslist.Count; i++)
        {
            // Particles stop at once instead of over tmhide.
            pslist[i].Stop();
        }
        if (disable)
        {
            // Deactivation is deferred by tmhide so the fade can finish first.
            hidecor = this.WaitCor(tmhide, () =>
            {
                gameObject.SetActive(false);
            });
        }
    }

    protected void StartCollectAlpha()
    {
        alphalist.Clear();
        CollectAlpha(transform);
    }

    protected void StartCollectVector()
    {
        vectorlist.Clear();
        CollectVector(transform);
    }

    protected void StartCollectPS()
    {
        pslist.Clear();
        CollectPS(transform);
    }

    protected void CollectAlpha(Transform parent)
    {
        int childs = parent.childCount;
        for (int i = 0; i < childs; i++)
        {
            Transform child = parent.GetChild(i);
            // EndsWith keeps the lists apart: "chest1_AlphaV" ends with "_AlphaV", not "_Alpha".
            // Recursion continues into matched children, so the "_Alpha" water inside an "_AlphaV"
            // ship is collected too.
            if (child.name.EndsWith("_Alpha"))
            {
                alphalist.Add(child);
            }
            CollectAlpha(child);
        }
    }

    protected void CollectVector(Transform parent)
    {
        int childs = parent.childCount;
        for (int i = 0; i < childs; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name.EndsWith("_AlphaV"))
            {
                vectorlist.Add(child);
            }
            CollectVector(child);
        }
    }

    protected void CollectPS(Transform parent)
    {
        int childs = parent.childCount;
        for (int i = 0; i < childs; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name.EndsWith("_PartSyst"))
            {
                // A "_PartSyst" name without a ParticleSystem on that same transform is skipped.
                ParticleSystem ps = child.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    pslist.Add(ps);
                }
            }
            CollectPS(child);
        }
    }

    public virtual float GetTimeShow()
    {
        return 1;
    }

    public virtual float GetTimeHide()
    {
        return 1;
    }
}
