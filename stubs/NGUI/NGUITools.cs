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

	/// <summary>
	/// A copy of the prefab under the parent, in the parent's place.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = Object.Instantiate(prefab, parent.transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localEulerAngles = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
