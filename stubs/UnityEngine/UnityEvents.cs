// Stand-in for the engine's UnityEngine.Events namespace: PantheonDecore imports it and uses nothing
// from it.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
