// Stand-in for NGUI's Localization (global namespace, as NGUI is): the texts of the keys, read from
// Resources/Localization.csv (a header row, then "key,text" rows; the text runs to the end of the
// line). An unknown key gives the key.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> texts;
	static TextAsset loaded;

	public static string Get(string key)
	{
		var asset = Resources.Load<TextAsset>("Localization");
		if (asset != loaded)
		{
			loaded = asset;
			texts = new Dictionary<string, string>();
			var lines = asset == null ? new string[0] : asset.text.Replace("\r", "").Split('\n');
			for (int i = 1; i < lines.Length; i++)
			{
				int comma = lines[i].IndexOf(',');
				if (comma > 0)
				{
					texts[lines[i].Substring(0, comma)] = lines[i].Substring(comma + 1);
				}
			}
		}
		return texts.TryGetValue(key, out var text) ? text : key;
	}
}
