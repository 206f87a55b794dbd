// Stand-in for NGUI's EventDelegate (global namespace, as NGUI is): a callback kept in the lists of
// NGUI's events (a button's onClick, a tween's onFinished).
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		mCallback?.Invoke();
	}

	/// <summary>
	/// Runs each delegate of the list; a callback may change the list, the ones present at the start
	/// run.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		foreach (var del in list.ToArray())
		{
			del?.Execute();
		}
	}

	/// <summary>
	/// The list then holds only this callback.
	/// </summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
		{
			return;
		}
		list.Clear();
		list.Add(new EventDelegate(callback));
	}
}
