// Stand-in for NGUI's UIRect (global namespace, as NGUI is): the base of what NGUI draws, a widget
// or a panel; each keeps its own alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	public GameObject cachedGameObject
	{
		get { return gameObject; }
	}

	/// <summary>
	/// "a=0.60" when the alpha is not 1, for Host.Dump.
	/// </summary>
	internal string ShowsAlpha()
	{
		float a = alpha;
		if (Mathf.Abs(a - 1f) < 0.0005f)
		{
			return null;
		}
		return "a=" + a.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
	}

	internal static string Join(string first, string second)
	{
		if (string.IsNullOrEmpty(first))
		{
			return second;
		}
		return string.IsNullOrEmpty(second) ? first : first + " " + second;
	}

	internal override string Shows()
	{
		return ShowsAlpha();
	}
}
