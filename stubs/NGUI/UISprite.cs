// Stand-in for NGUI's UISprite (global namespace, as NGUI is): a widget that shows a sprite of an
// atlas, by name.
public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }

	internal override string Shows()
	{
		return Join(spriteName, ShowsAlpha());
	}
}
