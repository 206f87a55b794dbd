// Stand-in for NGUI's TweenScale (global namespace, as NGUI is): scales its object from one size
// to another.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Vector3.Lerp(from, to, factor);
	}

	/// <summary>
	/// Scales from the current size to this one; with no duration the size is set at once.
	/// </summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		return EndIfInstant(comp);
	}
}
