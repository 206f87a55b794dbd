using System.Runtime.InteropServices;
using UnityEngine;

namespace Sollenex
{
	public class WebGLMemoryStats : MonoBehaviour
	{
#if UNITY_WEBGL && !UNITY_EDITOR
		[DllImport("__Internal")]
		private static extern uint webglmemstats_GetTotalMemorySize();

		[DllImport("__Internal")]
		private static extern uint webglmemstats_GetTotalStackSize();

		[DllImport("__Internal")]
		private static extern uint webglmemstats_GetStaticMemorySize();

		[DllImport("__Internal")]
		private static extern uint webglmemstats_GetDynamicMemorySize();
#endif

		/// <summary>
		/// Get Unity's current heap size (in bytes).
		/// </summary>
		/// <returns>Amount of memory used by Unity Engine.</returns>
		public static uint GetUsedMemorySize()
		{
			return GetTotalStackSize() + GetStaticMemorySize() + GetDynamicMemorySize();
		}
        
        /// <summary>
        /// Get Unity's available free memory (in bytes).
        /// </summary>
        /// <returns>Amount of free memory.</returns>
        public static uint GetFreeMemorySize()
        {
            return 0;
        }
        
        /// <summary>
        /// Get Unity's total amount of memory (in bytes).
        /// </summary>
        /// <returns>Total amount of memory.</returns>
        public static uint GetTotalMemorySize()
        {
#if UNITY_WEBGL && !UNITY_EDITOR
			return webglmemstats_GetTotalMemorySize();
#else
            return 0;
#endif
        }

		/// <summary>
		/// Returns the current Unity builtin system stack size.
		/// </summary>
		/// <returns></returns>
		public static uint GetTotalStackSize()
		{
#if UNITY_WEBGL && !UNITY_EDITOR
			return webglmemstats_GetTotalStackSize();
#else
			return 0;
#endif
		}

		/// <summary>
		/// Returns the memory occupied by global buffers.
		/// </summary>
		/// <returns></returns>
		public static uint GetStaticMemorySize()
		{
#if UNITY_WEBGL && !UNITY_EDITOR
			return webglmemstats_GetStaticMemorySize();
#else
			return 0;
#endif
		}

		/// <summary>
		/// Returns the allocated size of the Unity builtin system heap used by UnityEngine.
		/// </summary>
		/// <returns></returns>
		public static uint GetDynamicMemorySize()
		{
#if UNITY_WEBGL && !UNITY_EDITOR
			return webglmemstats_GetDynamicMemorySize();
#else
			return 0;
#endif
		}
	}
}
