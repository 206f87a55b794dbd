// Stand-in for NGUI's UIRoot (global namespace, as NGUI is): the top of the interface, with the
// height range the interface is scaled to.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}
