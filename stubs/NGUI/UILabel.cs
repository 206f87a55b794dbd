// Stand-in for NGUI's UILabel (global namespace, as NGUI is): a widget that shows a text.
public class UILabel : UIWidget
{
	public string text { get; set; }

	internal override string Shows()
	{
		return Join(string.IsNullOrEmpty(text) ? null : "\"" + text + "\"", ShowsAlpha());
	}
}
