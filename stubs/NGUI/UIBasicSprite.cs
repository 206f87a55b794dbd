// Stand-in for NGUI's UIBasicSprite (global namespace, as NGUI is): the base of the sprite widgets.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
}
