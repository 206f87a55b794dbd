// Stand-in for the engine's Random (UnityEngine): numbers from a generator that starts from the
// same seed at each Host.Reset, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random(1);

		public static int Range(int min, int max)
		{
			return min < max ? generator.Next(min, max) : min;
		}

		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}

		internal static void Reset()
		{
			generator = new System.Random(1);
		}
	}
}
