// Stand-in for the engine's Time (UnityEngine): the clock advances only with the frames that Host
// runs, so a run is the same every time.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }

		public static float deltaTime { get; private set; }

		public static float realtimeSinceStartup { get; private set; }

		public static int frameCount { get; private set; }

		internal static void Advance(float seconds)
		{
			frameCount++;
			realtimeSinceStartup += seconds;
			deltaTime = seconds;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}
}
