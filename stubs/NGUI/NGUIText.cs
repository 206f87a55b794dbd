// Stand-in for NGUI's NGUIText (global namespace, as NGUI is): only the colour parsing.
using System.Globalization;
using UnityEngine;

public static class NGUIText
{
	/// <summary>
	/// The colour written as six hex digits RRGGBB from offset on; alpha is 1.
	/// </summary>
	public static Color ParseColor(string text, int offset = 0)
	{
		float Channel(int at)
		{
			return int.Parse(text.Substring(offset + at, 2), NumberStyles.HexNumber) / 255f;
		}
		return new Color(Channel(0), Channel(2), Channel(4));
	}
}
