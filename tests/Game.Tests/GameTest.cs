using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// Starts each test on an empty scene with a fresh data folder, and keeps what the game logs.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		readonly StringWriter log = new StringWriter();
		readonly TextWriter console = Console.Out;

		protected GameTest()
		{
			Host.Reset();
			Application.platform = RuntimePlatform.LinuxPlayer;
			// the bridge keeps the plugin of the platform it first met; each test picks its own
			typeof(Plugins.NativePlugin.UnityBridge).GetField("_plugin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.systemLanguage = SystemLanguage.English;
			Screen.width = 1080;
			Screen.height = 1920;
			Screen.orientation = ScreenOrientation.Portrait;
			Input.deviceOrientation = DeviceOrientation.Portrait;
			Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
			Console.SetOut(log);
		}

		protected string Log { get { return log.ToString(); } }

		/// <summary>
		/// The scene as the example makes it, run until the game has started.
		/// </summary>
		protected static void StartGame()
		{
			Host.Placeholder("LoadingCamera").AddComponent<Assets.Scripts.LoadingMainScene>();
			Host.Placeholder("GamePlay");
			GameObject menu = Host.Placeholder("Menu");
			menu.AddComponent<UIRoot>();
			menu.transform.Find("Camera/FrontBlacktPlane").gameObject.SetActive(false);
			menu.AddComponent<Main>();
			Host.Placeholder("Touch Visualizer");
			Host.Run(1f);
		}

		public virtual void Dispose()
		{
			Console.SetOut(console);
		}
	}
}
