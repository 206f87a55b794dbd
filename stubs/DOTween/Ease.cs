// Stand-in for DOTween's Ease, RotateMode and TweenCallback (DG.Tweening): the shapes a tween can
// take, how a rotation turns, and the callback at a tween's end.
namespace DG.Tweening
{
	public enum Ease
	{
		Unset,
		Linear,
		InSine,
		OutSine,
		InOutSine,
		InQuad,
		OutQuad,
		InOutQuad,
		InExpo,
		OutExpo,
		InOutExpo,
		InBack,
		OutBack,
		InOutBack,
		InBounce,
		OutBounce,
		InOutBounce
	}

	public enum RotateMode
	{
		Fast,
		FastBeyond360,
		WorldAxisAdd,
		LocalAxisAdd
	}

	public delegate void TweenCallback();
}
