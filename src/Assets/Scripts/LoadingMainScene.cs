using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// On the loading scene's camera, which the main scene hides once it is up.
    /// </summary>
    public class LoadingMainScene : MonoBehaviour
    {
        public static GameObject camera;

        void Awake()
        {
            camera = gameObject;
        }
    }
}
