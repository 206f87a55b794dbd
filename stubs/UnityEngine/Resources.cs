// Stand-in for the engine's Resources and TextAsset (UnityEngine): assets are read from the
// Resources folder beside the running program. A .csv, .txt or .json file is a TextAsset; a .asset
// file holds a ScriptableObject's fields as JSON, its class named by the file. The art is not here:
// a prefab (a GameObject path with no file) is a blank placeholder and a sound (under Audio/) a
// blank clip, each named after the path's last part, and other assets with no file are null. An asset loaded once is the same object each time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static void UnloadUnusedAssets()
		{
		}

		static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue(path, out var asset) && asset != null)
			{
				return asset;
			}
			var file = Path.Combine(Folder, path);
			if (File.Exists(file + ".asset"))
			{
				type = type ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.First(t => t.Name == Path.GetFileName(path) && typeof(ScriptableObject).IsAssignableFrom(t));
				var settings = ScriptableObject.CreateInstance(type);
				JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".asset"), settings);
				asset = settings;
			}
			else
			{
				var text = new[] { ".csv", ".txt", ".json" }.Select(e => file + e).FirstOrDefault(File.Exists);
				if (text != null)
				{
					asset = new TextAsset { text = File.ReadAllText(text) };
				}
				else if (path.StartsWith("Audio/"))
				{
					asset = new AudioClip();
				}
				else if (type == null || type == typeof(GameObject))
				{
					asset = new GameObject(Path.GetFileName(path)) { placeholder = true, asset = true };
				}
				else
				{
					return null;
				}
			}
			asset.name = Path.GetFileName(path);
			loaded[path] = asset;
			return asset;
		}
	}
}

namespace UnityEngine
{
	/// <summary>
	/// A sound; there is no sound file here, so each is blank.
	/// </summary>
	public class AudioClip : Object
	{
	}
}
