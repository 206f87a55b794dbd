// Stand-in for NGUI's UITexture (global namespace, as NGUI is): a widget that shows a texture; the
// dump shows the texture's name.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;

	internal override string Shows()
	{
		return Join(mainTexture == null ? null : mainTexture.name, ShowsAlpha());
	}
}
