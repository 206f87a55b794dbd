// Stand-in for NGUI's UITweener (global namespace, as NGUI is): the base of the tweens that move a
// value over the frames. After its delay a tween advances by Time.deltaTime / duration each
// Update: Once stops at the end, disables itself and runs onFinished; Loop starts again; PingPong
// goes back and forth. The method shapes the factor: Linear as it is, EaseInOut slow at both ends.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public enum Method
	{
		Linear,
		EaseInOut
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mWaited;
	float mDirection = 1f;

	/// <summary>
	/// onFinished then holds only this callback.
	/// </summary>
	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	/// <summary>
	/// The T of the object (added when it has none), back at its start with this duration and
	/// delay, played once.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration, float delay = 0f) where T : UITweener
	{
		var comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.style = Style.Once;
		comp.duration = duration;
		comp.delay = delay;
		comp.mFactor = 0f;
		comp.mWaited = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		return comp;
	}

	/// <summary>
	/// With no duration the tween is set to its end at once and stops.
	/// </summary>
	protected static T EndIfInstant<T>(T comp) where T : UITweener
	{
		if (comp.duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseInOut)
		{
			val -= Mathf.Sin(val * Mathf.PI * 2f) / (Mathf.PI * 2f);
		}
		OnUpdate(val, isFinished);
	}

	void Update()
	{
		float delta = Time.deltaTime;
		if (mWaited < delay)
		{
			mWaited += delta;
			if (mWaited < delay)
			{
				return;
			}
			delta = mWaited - delay;
		}
		float step = duration > 0f ? delta / duration : 1f;
		switch (style)
		{
			case Style.Once:
				mFactor += step;
				if (mFactor >= 1f)
				{
					mFactor = 1f;
					Sample(1f, true);
					enabled = false;
					EventDelegate.Execute(onFinished);
					return;
				}
				break;
			case Style.Loop:
				mFactor += step;
				mFactor -= (float)System.Math.Floor(mFactor);
				break;
			case Style.PingPong:
				mFactor += step * mDirection;
				while (mFactor > 1f || mFactor < 0f)
				{
					mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
					mDirection = -mDirection;
				}
				break;
		}
		Sample(mFactor, false);
	}
}
