// Stand-in for the engine's ParticleSystem (UnityEngine): an effect's emitter. Nothing is drawn; it
// keeps whether it is playing, which Host.Dump shows.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing;

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		internal override string Shows()
		{
			return playing ? "playing" : null;
		}
	}
}
