using System.Runtime.InteropServices;

namespace Sollenex
{
    public class CachedXHRExtensions
    {
#if UNITY_WEBGL && !UNITY_EDITOR
        [DllImport("__Internal")]
        private static extern void cachedXHR_CleanCache();
#endif

        /// <summary>
        /// Deletes all resources cached in asm.js/WebGL builds.
        /// </summary>
        public static void CleanCache()
        {
            CachedXHRExtensions_CleanCache();
        }

        private static void CachedXHRExtensions_CleanCache()
        {
#if UNITY_WEBGL && !UNITY_EDITOR
			cachedXHR_CleanCache();
#endif
        }
    }
}
