// Stand-in for NGUI's UICamera (global namespace, as NGUI is): only the touch being handled, which
// UIEventTrigger fills in as NGUI's event camera would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 delta;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
}
