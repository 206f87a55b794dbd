// Stand-in for the engine's Texture and Texture2D (UnityEngine), and UnityEngine.UI's Text: pictures
// with a name and no pixels, since nothing is drawn here.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// The engine's own UI library; the scripts import its namespace and use NGUI instead.
	/// </summary>
	public class Text : Component
	{
	}
}
