// Stand-in for NGUI's UIEventTrigger (global namespace, as NGUI is): passes the touch messages that
// reach its object (press, release, drag, click) to its lists of callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onDragStart = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnPress(bool pressed)
	{
		EventDelegate.Execute(pressed ? onPress : onRelease);
	}

	void OnDrag(Vector2 delta)
	{
		UICamera.currentTouch.delta = delta;
		EventDelegate.Execute(onDrag);
	}

	void OnDragEnd()
	{
		EventDelegate.Execute(onDragEnd);
	}

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}
