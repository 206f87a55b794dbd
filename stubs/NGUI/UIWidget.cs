// Stand-in for NGUI's UIWidget (global namespace, as NGUI is): a drawn element with a colour and a
// size; its alpha is the colour's alpha.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top
	}

	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public int width { get; set; } = 100;

	public int height { get; set; } = 100;

	public override float alpha
	{
		get
		{
			return mColor.a;
		}
		set
		{
			mColor.a = value;
		}
	}
}
