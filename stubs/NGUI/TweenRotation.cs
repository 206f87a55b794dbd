// Stand-in for NGUI's TweenRotation (global namespace, as NGUI is): turns its object's local Euler
// angles from one set to another, each angle on its own, so 0 to 360 makes a whole turn. The
// cutscenes start it with Begin(go, duration, 0) and then set from and to themselves.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localEulerAngles; }
		set { transform.localEulerAngles = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Vector3.Lerp(from, to, factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, float delay)
	{
		return Begin<TweenRotation>(go, duration, delay);
	}
}
