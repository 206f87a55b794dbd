// Stand-in for the engine's yield instructions (UnityEngine): what a coroutine may yield. The frame
// loop in Host.cs reads them.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>
	/// Done when its task is done; a coroutine that yields it waits for the task at the next frame,
	/// so the frame an answer arrives in does not depend on the network's speed.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal System.Threading.Tasks.Task task;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}
	}
}
