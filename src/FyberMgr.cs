using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The rewarded-video service. Its SDK is not on this machine: a video here lasts a few seconds of
/// game time and is always watched to the end, then closed.
/// </summary>
public class FyberMgr : Singleton<FyberMgr>
{
    public static event Action onVideoReward;
    public static event Action onVideoClosed;

    private const float videoTime = 3f;

    public void LoadVideo()
    {
        StartCoroutine(PlayVideo());
    }

    IEnumerator PlayVideo()
    {
        yield return new WaitForSeconds(videoTime);
        if (onVideoReward != null)
        {
            onVideoReward();
        }
        if (onVideoClosed != null)
        {
            onVideoClosed();
        }
    }
}
