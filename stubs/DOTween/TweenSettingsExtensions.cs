// Stand-in for DOTween's TweenSettingsExtensions (DG.Tweening): the settings chained on a tween as
// it is made.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null)
			{
				t.ease = ease;
			}
			return t;
		}

		/// <summary>
		/// Runs once, when the tween reaches its end.
		/// </summary>
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null)
			{
				t.onComplete = action;
			}
			return t;
		}
	}
}
