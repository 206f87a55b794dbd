using UnityEngine;

/// <summary>
/// The game's analytics events; each is logged.
/// </summary>
public static class Anal
{
    public static void StartMain()
    {
        Debug.Log("Anal: StartMain");
    }

    public static void AppsFlyStageStart2()
    {
        Debug.Log("Anal: AppsFlyStageStart2");
    }
}
