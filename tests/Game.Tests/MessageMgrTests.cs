using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class Receiver : MonoBehaviour
	{
		public readonly List<string> got = new List<string>();

		void Ping()
		{
			got.Add("Ping");
		}

		void CheatEnable()
		{
			got.Add("CheatEnable");
		}

		void CloseScrollCallback()
		{
			got.Add("CloseScrollCallback");
		}

		void Value(int value)
		{
			got.Add("Value " + value);
		}
	}

	public class MessageMgrTests : GameTest
	{
		static Receiver Listener(string name)
		{
			var receiver = new GameObject(name).AddComponent<Receiver>();
			MessageMgr.AddListener(receiver.gameObject);
			return receiver;
		}

		[Fact]
		public void BroadcastsTargetsBlocksAndQueuesReachTheRightListeners()
		{
			var a = Listener("a");
			var b = Listener("b");

			MessageMgr.CallMessage("Ping");
			MessageMgr.CallMessage("Value", 5);
			MessageMgr.CallMessage(a.gameObject, "Value", 1);
			Assert.Equal(new[] { "Ping", "Value 5", "Value 1" }, a.got);
			Assert.Equal(new[] { "Ping", "Value 5" }, b.got);

			MessageMgr.AddExceptToListener(b.gameObject, "Ping");
			MessageMgr.CallMessageQueue("Ping");
			Assert.Equal(3, a.got.Count);
			MessageMgr.CallMessage(b.gameObject, "Value", 2);
			Assert.Equal(new[] { "Ping", "Value 5", "Value 2" }, b.got);
			Assert.Equal("Ping", a.got[3]);

			MessageMgr.RemoveListener(a.gameObject);
			MessageMgr.CallMessage("Value", 3);
			Assert.Equal(4, a.got.Count);

			var c = Listener("c");
			Object.Destroy(b.gameObject);
			Host.Frame();
			MessageMgr.CallMessageByName("c", "Value", 4);
			Assert.Equal("Value 4", c.got[c.got.Count - 1]);
		}

		[Fact]
		public void AWindowsEventsAreReturnedOnceWhateverTheCaseOfItsName()
		{
			MessageMgr.AddWindowMessage(new MessageMgr.WindowEvent("DailyBonus", "day", 3));
			MessageMgr.AddWindowMessage(new MessageMgr.WindowEvent("WinStreak", "count", 1));

			var events = MessageMgr.GetWindowEvent("dailybonus");
			Assert.Equal(3, Assert.Single(events).value);
			Assert.Empty(MessageMgr.GetWindowEvent("DAILYBONUS"));
			Assert.Single(MessageMgr.GetWindowEvent("WinStreak"));
		}
	}
}
