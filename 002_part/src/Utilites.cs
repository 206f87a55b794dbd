using System.IO;
using UnityEngine;

public static class Utilites
{
    /// <summary>
    /// The folder of the save files.
    /// </summary>
    public static string GetPathConfig()
    {
        return Path.Combine(Application.persistentDataPath, "Players");
    }
}
