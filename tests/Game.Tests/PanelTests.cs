using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PanelTests : GameTest
	{
		GameObject window;

		Transform Body { get { return window.transform.Find("Window"); } }

		string Text(string path)
		{
			return Body.Find(path).GetComponent<UILabel>().text;
		}

		void Tap(string path)
		{
			Body.Find(path).gameObject.SendMessage("OnClick");
		}

		string Texture(string path)
		{
			return Body.Find(path).GetComponent<UITexture>().mainTexture.name;
		}

		/// <summary>
		/// LocSelect's art carries its button grids: 5 page buttons and 10 buttons in each grid.
		/// </summary>
		void OpenLocSelect()
		{
			Transform art = Resources.Load<GameObject>("Windows/LocSelect").transform;
			foreach (var grid in new[] { "GridPages", "GridComix", "GridLocations", "GridEvents" })
			{
				for (int i = 0; i < (grid == "GridPages" ? 5 : 10); i++)
				{
					art.Find("Window/" + grid + "/Button (" + i + ")");
				}
			}
			window = WindowsMgr.ActiveWindow<LocSelect>();
			Host.Frame();
		}

		void OpenLocSelect2()
		{
			window = WindowsMgr.ActiveWindow<LocSelect2>();
			Host.Frame();
		}

		[Fact]
		public void LocSelectOpensOnThePageOfTheSelectedStageAndItsPagesMoveTheLabels()
		{
			StartGame();
			TableMgr.instance.player.selstage = 12;
			TableMgr.SaveData();
			Host.Reset();
			StartGame();
			OpenLocSelect();

			Assert.Equal("Stage11", Text("GridLocations/Button (0)/Container/Label"));
			Assert.Equal("Comix20", Text("GridComix/Button (9)/Container/Label"));
			Assert.Equal(Color.white * 0.5f, Body.Find("GridPages/Button (1)").GetComponent<UIButton>().defaultColor);
			Assert.Equal("Textures/Pers128/pers00", Texture("Pers/Avatar/Texture"));

			Tap("GridPages/Button (3)");
			Assert.Equal("Event31", Text("GridEvents/Button (0)/Container/Label"));
			Assert.Equal(Color.white, Body.Find("GridPages/Button (1)").GetComponent<UIButton>().defaultColor);
			Tap("GridPages/Button (4)");
			Assert.Equal("10", Text("GridPages/Button (4)/Container/Label"));
			Assert.Equal("6", Text("GridPages/Button (0)/Container/Label"));
			Assert.Equal("Stage51", Text("GridLocations/Button (0)/Container/Label"));
		}

		[Fact]
		public void LocSelectOpensOnThePageOfTheSelectedStageWhereverItsButtonIs()
		{
			StartGame();
			foreach (var (selstage, button, stage) in new[] { (45, 4, "Stage41"), (3, 0, "Stage1"), (73, 2, "Stage71") })
			{
				TableMgr.instance.player.selstage = selstage;
				OpenLocSelect();
				Assert.Equal(stage, Text("GridLocations/Button (0)/Container/Label"));
				Assert.Equal(selstage < 50 ? "1" : "6", Text("GridPages/Button (0)/Container/Label"));
				Assert.Equal(Color.white * 0.5f, Body.Find("GridPages/Button (" + button + ")").GetComponent<UIButton>().defaultColor);
			}
		}

		[Fact]
		public void LocSelectCellsOpenComixStagesEventsAndAchievements()
		{
			StartGame();
			OpenLocSelect();
			Tap("GridComix/Button (2)");
			Host.Run(0.4f);
			Assert.Equal("Comix03", WindowsMgr.location.name);

			Tap("GridLocations/Button (1)");
			Assert.Equal(1, TableMgr.instance.player.selstage);
			Assert.Equal("DownloadContent", WindowsMgr.window.name);

			OpenLocSelect();
			Tap("GridLocations/Button (0)");
			Host.Run(1f);
			Assert.Equal(0, TableMgr.instance.player.stage);
			Assert.Equal("GameLocation", WindowsMgr.location.name);

			OpenLocSelect();
			Tap("GridEvents/Button (2)");
			Assert.Equal(-1, TableMgr.instance.player.eventid);
			Tap("GridEvents/Button (1)");
			Assert.Equal(2, TableMgr.instance.player.eventid);
			ActiveEventData ev = TableMgr.GetActiveEvent(2);
			Assert.True(ev.active);
			Assert.InRange(ev.activetime, Utilites.ToUnix(DateTime.Now) - 5, Utilites.ToUnix(DateTime.Now));
			Assert.Equal("EventSelect", WindowsMgr.window.name);

			OpenLocSelect();
			window.SendMessage("PressAchievBtn");
			Body.Find("GridAch/Scroll View/Grid").GetChild(1).gameObject.SendMessage("OnClick");
			GotAchievement got = WindowsMgr.window.GetComponent<GotAchievement>();
			Assert.Equal(AchievType.ach0201, got.achiev.achiev);
			Assert.Equal(1, got.achiev.stage);
		}

		[Fact]
		public void PersAndAmuletsStepTheirSelectionAndChangeThePlayersCounts()
		{
			StartGame();
			OpenLocSelect();
			window.SendMessage("PressNextBtn");
			window.SendMessage("PressScaryBtn");
			Assert.Equal("Textures/Pers128/pers01", Texture("Pers/Avatar/Texture"));
			Assert.Equal("Textures/Mimic/pers01/Scary", Texture("Pers/Avatar/Mimic"));
			window.SendMessage("PressGetPersBtn");
			Assert.True(TableMgr.IsPersEnabled(PersType.pers01));

			window.SendMessage("PressAmuletBtn");
			window.SendMessage("PressPrevAmuletBtn");
			window.SendMessage("PressNextAmuletBtn");
			Assert.Equal("Name: amulet002", Text("Amulets/LabelName"));
			Assert.Equal("Amulet: 2 extra moves", Text("Amulets/LabelDescr"));
			window.SendMessage("PressGetAmuletBtn");
			window.SendMessage("PressGetAmuletBtn");
			window.SendMessage("PressDelAmuletBtn");
			Assert.Equal("Amount: 1", Text("Amulets/LabelAmount"));

			Host.Reset();
			TableMgr.LoadPlayerFromFile();
			Assert.True(TableMgr.IsPersEnabled(PersType.pers01));
		}

		[Fact]
		public void TheConsoleShowsTheLogScrolledToItsEnd()
		{
			StartGame();
			OpenLocSelect2();
			for (int i = 0; i < 12; i++)
			{
				Debug.Log("line " + i);
			}
			window.SendMessage("OnConsoleTabActivate");
			Host.Run(2f);

			Transform grid = Body.Find("Group4/Console/Scroll View/Grid");
			bool shown = false;
			for (int i = 0; i < grid.childCount; i++)
			{
				shown |= grid.GetChild(i).gameObject.activeSelf && grid.GetChild(i).Find("Label").GetComponent<UILabel>().text == "line 11";
			}
			Assert.True(shown);
			Assert.True(Body.Find("Group4/Console/Scroll View").localPosition.y > 0);
		}

		[Fact]
		public void LocSelect2TabsAndPagesFollowTheLists()
		{
			StartGame();
			OpenLocSelect2();
			Assert.Equal("Pantheon", Text("Group1/GridMain/child0/Label"));
			Assert.Equal("Stage 1", Text("Group1/GridMain/child1/Label"));
			Assert.False(Body.Find("Group1/GridBtn/ButtonLoc").GetComponent<UIButton>().isEnabled);

			window.SendMessage("OnBtnComixClick");
			Assert.Equal("Comix0", Text("Group1/GridMain/child0/Label"));
			Tap("Group1/GridPages/child2");
			Assert.Equal("Comix40", Text("Group1/GridMain/child0/Label"));
			Assert.False(Body.Find("Group1/GridPages/child2").GetComponent<UIButton>().isEnabled);
			Tap("Group1/GridMain/child5");
			Host.Run(0.4f);
			Assert.Equal("Comix45", WindowsMgr.location.name);

			window.SendMessage("OnBtnLocClick");
			window.SendMessage("OnBtnComixClick");
			Assert.Equal("Comix40", Text("Group1/GridMain/child0/Label"));

			window.SendMessage("OnBtnLocClick");
			Tap("Group1/GridMain/child0");
			Host.Run(0.4f);
			Assert.Equal("PantheonLoc", WindowsMgr.location.name);

			window.SendMessage("OnAmuletTabActivate");
			Assert.True(Body.Find("Group3").gameObject.activeSelf);
			Assert.False(Body.Find("Group1").gameObject.activeSelf);
			Assert.Equal("Textures/Pantheon/Build100100_1", Texture("Group3/GridMain/child0/Texture"));
			window.SendMessage("PressGetAmuletBtn");
			Assert.True(TableMgr.IsActivePlayerPantheon(BuildType.Build100100_1));
			window.SendMessage("PressDelAmuletBtn");
			Assert.False(TableMgr.IsActivePlayerPantheon(BuildType.Build100100_1));
		}

		[Fact]
		public void LocSelect2CheatsDoWhatTheirNamesSay()
		{
			StartGame();
			OpenLocSelect2();
			var listener = new GameObject("listener").AddComponent<Receiver>();
			MessageMgr.AddListener(listener.gameObject);
			bool cheat = Stat.isCheatMode;
			window.SendMessage("PressEnableCheat");
			Assert.NotEqual(cheat, Stat.isCheatMode);
			if (Stat.isCheatMode)
			{
				Assert.Contains("CheatEnable", listener.got);
			}
			window.SendMessage("PressEnableCheat");

			window.SendMessage("PressBoosterUnlock");
			Assert.Equal(11, TableMgr.instance.playerbonusarr.Count);
			window.SendMessage("OnEnableAllPers");
			Assert.True(TableMgr.IsPersEnabled(PersType.pers02));
			window.SendMessage("OnBtnSOClick");
			Tap("Group1/GridMain/child1");
			Assert.Equal(2, TableMgr.instance.cursaleinfo[0].pack);

			TableMgr.instance.player.money = 500;
			TableMgr.SaveData();
			window.SendMessage("PressWipeLocal");
			Assert.False(File.Exists(Path.Combine(Utilites.GetPathConfig(), "player.data")));
			Assert.Equal(100, TableMgr.instance.player.money);
			Assert.False(TableMgr.IsPersEnabled(PersType.pers02));

			bool watched = false;
			Action reward = () => watched = true;
			FyberMgr.onVideoReward += reward;
			window.SendMessage("StartRewardedVideo");
			Host.Run(4f);
			FyberMgr.onVideoReward -= reward;
			Assert.True(watched);
		}
	}
}
