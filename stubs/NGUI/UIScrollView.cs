// Stand-in for NGUI's UIScrollView, UIDragScrollView and SpringPanel (global namespace, as NGUI
// is): a scroll view moves its panel's object back to its start; a drag scroll view marks an item
// that drags its scroll view; a spring pulls a panel's object to a place over the frames.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical
	}

	public Movement movement = Movement.Horizontal;

	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
	}
}

public class UIDragScrollView : MonoBehaviour
{
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		var sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		float t = 1f - Mathf.Exp(-strength * Time.deltaTime);
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, t);
		if (Mathf.Abs(transform.localPosition.x - target.x) + Mathf.Abs(transform.localPosition.y - target.y) < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
		}
	}
}
