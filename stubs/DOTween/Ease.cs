// Stand-in for DOTween's Ease, RotateMode and TweenCallback (DG.Tweening): the shapes a tween can
// take, how a rotation turns, and the callback at a tween's end.
namespace DG.Tweening
{
	public enum Ease
	{
		InOutSine,
		OutQuad,
		OutExpo,
		InBack,
		OutBack,
		InOutBounce
	}

	public enum RotateMode
	{
		Fast
	}

	public delegate void TweenCallback();
}
