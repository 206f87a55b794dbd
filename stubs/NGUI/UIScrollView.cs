// Stand-in for NGUI's UIScrollView, UIDragScrollView and SpringPanel (global namespace, as NGUI
// is): a scroll view moves its panel's object; a drag on an item moves the scroll view above it
// along its direction; a spring pulls a panel's object to a place over the frames.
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

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += movement == Movement.Horizontal ? new Vector3(relative.x, 0f, 0f) : new Vector3(0f, relative.y, 0f);
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag(Vector2 delta)
	{
		for (var t = transform.parent; scrollView == null && t != null; t = t.parent)
		{
			var found = t.gameObject.GetComponents<UIScrollView>();
			scrollView = found.Length > 0 ? found[0] : null;
		}
		if (scrollView != null)
		{
			scrollView.MoveRelative(delta);
		}
	}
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
