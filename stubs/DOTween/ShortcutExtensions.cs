// Stand-in for DOTween's ShortcutExtensions (DG.Tweening): the transform tweens, which start at
// once from the transform's current value. A rotation is an Euler lerp per component; RotateMode.Fast
// turns each angle the short way (at most 180 degrees), FastBeyond360 the whole way (0 to 360
// spins), and the AxisAdd modes by the given angles.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, v => target.localPosition = v, target.localPosition, endValue, endValue, duration, snapping);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, v => target.localScale = v, target.localScale, endValue, endValue, duration, false);
		}

		/// <summary>
		/// The world rotation: the local angles are set so that, with the parents' angles, they
		/// make the value.
		/// </summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, target.eulerAngles, endValue, duration, mode, v =>
				target.localEulerAngles = target.parent == null ? v : v - target.parent.eulerAngles);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, target.localEulerAngles, endValue, duration, mode, v => target.localEulerAngles = v);
		}

		static Tweener Rotate(Transform target, Vector3 start, Vector3 endValue, float duration, RotateMode mode, System.Action<Vector3> setter)
		{
			var end = endValue;
			var last = endValue;
			switch (mode)
			{
				case RotateMode.Fast:
					last = start + new Vector3(ShortWay(endValue.x - start.x), ShortWay(endValue.y - start.y), ShortWay(endValue.z - start.z));
					break;
				case RotateMode.WorldAxisAdd:
				case RotateMode.LocalAxisAdd:
					end = last = start + endValue;
					break;
			}
			return new Tweener(target, setter, start, last, end, duration, false);
		}

		/// <summary>
		/// The same turn as the angle, between -180 and 180 degrees.
		/// </summary>
		static float ShortWay(float angle)
		{
			angle %= 360f;
			if (angle > 180f)
			{
				angle -= 360f;
			}
			else if (angle < -180f)
			{
				angle += 360f;
			}
			return angle;
		}
	}
}
