using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads what the game starts with: the tables, then the saved player, or a new one on a first
/// start. Loads the pictures that windows show, once each.
/// </summary>
public class LoadMgr : MonoBehaviour
{
    public static LoadMgr instance;

    private Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

    public static void Init()
    {
        if (instance == null)
        {
            instance = new GameObject("LoadMgr").AddComponent<LoadMgr>();
        }
        Service.Init();
        TableMgr.LoadInfoData();
        if (!TableMgr.LoadPlayerFromFile())
        {
            TableMgr.InitDefaultPlayer();
        }
    }

    /// <summary>
    /// Loads the pictures at those paths, then hands them over by path. The pictures are not
    /// shipped here, so each is a blank texture named after its path.
    /// </summary>
    public Coroutine LoadTexture(string[] paths, Action<Dictionary<string, Texture2D>> onLoaded, TextureFormat format = TextureFormat.ARGB32)
    {
        return StartCoroutine(LoadTextureCor(paths, onLoaded));
    }

    IEnumerator LoadTextureCor(string[] paths, Action<Dictionary<string, Texture2D>> onLoaded)
    {
        Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();
        foreach (string path in paths)
        {
            if (!textures.ContainsKey(path))
            {
                textures[path] = new Texture2D(2, 2) { name = path };
                yield return null;
            }
            loaded[path] = textures[path];
        }
        onLoaded(loaded);
    }
}
