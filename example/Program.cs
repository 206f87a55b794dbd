using System;
using System.Globalization;
using System.IO;
using Assets.Scripts;
using UnityEngine;

/// <summary>
/// The host's part: what the engine would do with the game's scenes. It makes the loading scene's
/// camera and the main scene's root objects, which carry no art here, with the scripts the scenes
/// put on them, runs the game for the seconds given (20 by default) and prints the scene.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 20f;
        Application.persistentDataPath = Path.Combine(Environment.CurrentDirectory, "GameData");

        Host.Placeholder("LoadingCamera").AddComponent<LoadingMainScene>();
        Host.Placeholder("GamePlay").transform.Find("CameraGP").gameObject.AddComponent<FieldDecore>();
        GameObject menu = Host.Placeholder("Menu");
        menu.AddComponent<UIRoot>();
        menu.transform.Find("Camera/FrontBlacktPlane").gameObject.SetActive(false);
        menu.AddComponent<global::Main>();
        Host.Placeholder("Touch Visualizer");

        Host.Run(seconds);
        Console.WriteLine(Host.Dump());
    }
}
