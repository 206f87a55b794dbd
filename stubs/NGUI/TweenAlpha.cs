// Stand-in for NGUI's TweenAlpha (global namespace, as NGUI is): fades the alpha of the widget or
// panel on its object from one value to another.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	/// <summary>
	/// The widget or panel of the object; on blank art, a widget, as the art would carry one.
	/// </summary>
	UIRect rect
	{
		get
		{
			if (mRect == null)
			{
				mRect = GetComponent<UIRect>() ?? GetComponent<UIWidget>();
			}
			return mRect;
		}
	}

	/// <summary>
	/// The alpha of the object's widget or panel.
	/// </summary>
	public float value
	{
		get { return rect.alpha; }
		set { rect.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Fades from the current alpha to this one; with no duration the alpha is set at once.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		var comp = Begin<TweenAlpha>(go, duration, delay);
		comp.from = comp.value;
		comp.to = alpha;
		return EndIfInstant(comp);
	}
}
