// Stand-in for the engine's Animation and TextureFormat (UnityEngine): the art's animations are not
// here, so playing one plays nothing.
namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1
	}

	public enum TextureFormat
	{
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
