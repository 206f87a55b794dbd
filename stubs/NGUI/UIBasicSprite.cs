// Stand-in for NGUI's UIBasicSprite (global namespace, as NGUI is): the base of the sprite widgets.
public abstract class UIBasicSprite : UIWidget
{
}
