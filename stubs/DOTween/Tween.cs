// Stand-in for DOTween's Tween and Tweener (DG.Tweening): a value of a transform that moves to an
// end value over the frames, shaped by an ease, with a callback at its end.
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal Transform target;
		internal float duration;
		internal float elapsed;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;

		/// <summary>
		/// Sets the value for the eased factor; at the end, the end value itself.
		/// </summary>
		internal abstract void Apply(float eased, bool complete);
	}

	public class Tweener : Tween
	{
		readonly System.Action<Vector3> setter;
		readonly Vector3 start;
		readonly Vector3 end;
		readonly Vector3 last;

		/// <summary>
		/// Moves from start to last; the tween ends on end (last and end differ only for a
		/// rotation that takes the short way round).
		/// </summary>
		internal Tweener(Transform target, System.Action<Vector3> setter, Vector3 start, Vector3 last, Vector3 end, float duration)
		{
			this.target = target;
			this.setter = setter;
			this.start = start;
			this.last = last;
			this.end = end;
			this.duration = duration;
			TweenManager.Add(this);
		}

		internal override void Apply(float eased, bool complete)
		{
			setter(complete ? end : Vector3.LerpUnclamped(start, last, eased));
		}
	}
}
