using System;
using System.IO;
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
			Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
			Console.SetOut(log);
		}

		protected string Log { get { return log.ToString(); } }

		public virtual void Dispose()
		{
			Console.SetOut(console);
		}
	}
}
