// Stand-in for NGUI's NGUITools (global namespace, as NGUI is): the helper that shows or hides an
// object.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}
}
