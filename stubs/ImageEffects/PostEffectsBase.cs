// Stand-in for the Standard Assets' image effects (UnityStandardAssets.ImageEffects): OutlineTest
// imports the namespace and uses nothing from it. PostEffectsBase is the base of those effects.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class PostEffectsBase : MonoBehaviour
	{
	}
}
