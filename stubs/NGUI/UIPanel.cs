// Stand-in for NGUI's UIPanel (global namespace, as NGUI is): holds widgets; its own alpha.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public Vector2 clipSoftness = new Vector2(4f, 4f);

	public override float alpha
	{
		get
		{
			return mAlpha;
		}
		set
		{
			mAlpha = Mathf.Clamp01(value);
		}
	}
}
