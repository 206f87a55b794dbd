// Stand-in for the engine's Animation (UnityEngine): the art's animations are not here, so playing
// one only marks it as played.
namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;

		public bool Play()
		{
			return false;
		}
	}
}
