using UnityEngine;

public static class Service
{
    /// <summary>
    /// The web build keeps its saves in the preferences instead of files.
    /// </summary>
    public static bool IsWebApp
    {
        get { return Application.platform == RuntimePlatform.WebGLPlayer; }
    }
}
