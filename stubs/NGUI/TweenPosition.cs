// Stand-in for NGUI's TweenPosition (global namespace, as NGUI is): moves its object's local
// position from one place to another. The cutscenes start it with Begin(go, duration, 0) and then
// set from and to themselves.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Vector3.Lerp(from, to, factor);
	}

	/// <summary>
	/// Moves from the current place to pos; with no duration it is set at once.
	/// </summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		var comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		return EndIfInstant(comp);
	}

	public static TweenPosition Begin(GameObject go, float duration, float delay)
	{
		return Begin<TweenPosition>(go, duration, delay);
	}
}
