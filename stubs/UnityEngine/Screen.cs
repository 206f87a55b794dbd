// Stand-in for the engine's Screen, Input and Camera (UnityEngine): a screen and a device whose
// size, orientation and pressed key the host sets; a camera renders nothing.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		Landscape = 3,
		LandscapeRight = 4
	}

	public enum DeviceOrientation
	{
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;

		public static int height { get; set; } = 1920;

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static KeyCode keyDown;

		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;

		/// <summary>
		/// True during the frame in which the host pressed the key (Host.PressKey).
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && key == keyDown;
		}
	}

	public class Camera : Behaviour
	{
	}
}
