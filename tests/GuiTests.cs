using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The GUI: every window comes up from its view through GUIManager and goes down again; a message box
// hands the button the user clicks back to the job that asked.
public class GuiTests
{
	// Windows whose opening reads what lies past the hidden key: a table of the encrypted datatable
	// bundles (named), or state that needs one.
	static readonly Dictionary<WindowType, string> PastTheKey = new Dictionary<WindowType, string>
	{
		{ WindowType.Dialog, "opens through OpenDialogueWindow with a scenario's lines" },
		{ WindowType.MainLobby, "PackageShopSuggestion; the side-menu request needs the session" },
		{ WindowType.PVP, "its rank request needs the session" },
		{ WindowType.Mail, "its list request needs the session" },
		{ WindowType.FriendInfo, "its list request needs the session" },
		{ WindowType.PackageShop, "its close clears the package popup table's filter (a data table)" },
		{ WindowType.Achievement, "its list request needs the session" },
		{ WindowType.AttendanceMissionPopupGUI, "its choice request needs the session" },
		{ WindowType.GuildNoMemberGUI, "its guild list request needs the session" },
		{ WindowType.GuildManagerGUI, "its member request needs the session" },
		{ WindowType.GuildRaidRankingPopupGUI, "its ranking request needs the session" },
		{ WindowType.WorldBossLeaderBoardGUI, "its ranking request needs the session" },
		{ WindowType.RescueActivityResultPopup, "its rescue request needs the session" },
		{ WindowType.DungeonInfinityRankingPopup, "its ranking request needs the session" },
		{ WindowType.GuildRaidMercenaryPopupGUI, "its mercenary request needs the session" },
		{ WindowType.Arena, "its week request needs the session" },
		{ WindowType.DungeonWorldMap, "RegionData" },
		{ WindowType.DungeonInfo, "its recommended heroes request needs the session" },
		{ WindowType.WorldBossDungeonDetailInfo, "its recommended heroes request needs the session" },
		{ WindowType.DungeonInfoGuildRaid, "its recommended heroes request needs the session" },
		{ WindowType.DefenseDetailInfoGUI, "its recommended heroes request needs the session" },
		{ WindowType.TicketDungeonDetailInfo, "its recommended heroes request needs the session" },
		{ WindowType.EquipmentDictionary, "its book check needs the session" },
	};

	// Windows whose OpenWindow declines without game data the test can't give: their view is switched on.
	static readonly Dictionary<WindowType, string> OpenedPlainly = new Dictionary<WindowType, string>
	{
		{ WindowType.ActionButtonGUI, "needs the acting unit of a battle" },
		{ WindowType.ShorTermAttendancePopupGUI, "needs the lord's attendance data from login" },
		{ WindowType.ShortTermDormantAttendancePopupGUI, "needs the lord's attendance data from login" },
		{ WindowType.EventAttendancePopupGUI, "needs the lord's attendance data from login" },
		{ WindowType.VideoPlayerGUI, "without movies in its view it reports an error and closes at once" },
	};

	// The game scene as host/Scenes/GameScene.json builds it, with the data the host ships, what the title
	// scene leaves behind (InputController, SoundManager) and the string table the patch leaves (read unencrypted; empty).
	internal static void LoadGameScene()
	{
		Engine.Reset();
		BattleTests.Forget();
		// A table an earlier test's objects loaded again while they went stays cached under its bundle path.
		ResourceManager.ClearLoadedAssetBundles();
		Program.KeepShippedData();
		string table = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "stringtable_cn", false);
		Directory.CreateDirectory(Path.GetDirectoryName(table));
		File.WriteAllText(table, "{ \"stringtable_cn\": { \"type\": \"StringTableManager\", \"fields\": { \"_data\": [] } } }");
		new GameObject("InputController").AddComponent<InputController>();
		new GameObject("SoundManager").AddComponent<SoundManager>();
		SceneFile.Load(Path.Combine(AppContext.BaseDirectory, "Scenes", "GameScene.json"));
		Engine.Frame();
	}

	internal static void UnloadStringTable()
	{
		typeof(StringTableManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		File.Delete(ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "stringtable_cn", false));
	}

	// The tables the windows read behind the key, as their decrypted bundles give them: a dungeon of
	// region 1 is the current one (the battle windows read its region), an expedition to it, a
	// route of the world choice lobby's region 274, an infinity region open from its first dungeon,
	// the mini shop's list 1001 and the creature (0) of the hero choice's mail rewards.
	static readonly string[][] Tables =
	{
		new[] { "regiondata_cn", "RegionDataManager", "{ \"_regionId\": 1, \"_regionType\": 0 }, { \"_regionId\": 2, \"_regionType\": 5 }" },
		new[] { "dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1, \"_regionId\": 1 }, { \"_dgId\": 2, \"_regionId\": 2 }" },
		new[] { "routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 274, \"_dgId\": 1, \"_predgId\": 0 }, { \"_routeId\": 2, \"_regionId\": 2, \"_dgId\": 2, \"_predgId\": -1 }" },
		new[] { "expeditionreward_cn", "ExpeditionRewardManager", "{ \"_regionId\": 1 }" },
		new[] { "expeditionleveltable_cn", "ExpeditionLevelTableManager", "" },
		new[] { "expeditionparttable_cn", "ExpeditionPartTableManager", "" },
		new[] { "crystalskillinfo_cn", "CrystalSkillInfoManager", "" },
		new[] { "voicepatch_cn", "VoicePatchManager", "" },
		new[] { "monsterfirstturn_cn", "MonsterFirstTurnManager", "" },
		new[] { "laboratorycooltime_cn", "LaboratoryCooltimeManager", "" },
		new[] { "packageeventcontrol_cn", "PackageEventControlManager", "" },
		new[] { "pvpgradeguide_cn", "PvPGradeGuideManager", "" },
		new[] { "laboratorycount_cn", "LaboratoryCountManager", "" },
		new[] { "laboratorytime_cn", "LaboratoryTimeManager", "" },
		new[] { "laboratorytimezone_cn", "LaboratoryTimeZoneManager", "" },
		new[] { "laboratoryculture_cn", "LaboratoryCultureManager", "" },
		new[] { "shopdata_cn", "ShopDataManager", "" },
		new[] { "shoplisttable_cn", "ShopListTableManager", "{ \"_shoplistId\": 1001 }" },
		new[] { "mileagereward_cn", "MileageRewardManager", "" },
		new[] { "shopcontentsdata_cn", "ShopContentsDataManager", "" },
		new[] { "activedata_cn", "ActiveDataManager", "" },
		new[] { "etcfx_cn", "ETCFXManager", "" },
		new[] { "creaturedata_cn", "CreatureDataManager", "{ \"_creatureId\": 0 }" },
		new[] { "activeskillvalue_cn", "ActiveSkillValueManager", "" },
		new[] { "dungeonpassivetable_cn", "DungeonPassiveTableManager", "" },
		new[] { "guidetitle_cn", "GuideTitleManager", "" },
		new[] { "guildmarkcustom_cn", "GuildMarkCustomManager", "{ \"_customCost\": 100 }" },
		new[] { "guildskillinfo_cn", "GuildSkillInfoManager", "" },
		// The world boss result's lines, which its popup reads (at once when the cycle's direction was seen already, as a world boss test saves).
		new[] { "worldbossnpcline_cn", "WorldBossNPClineManager", "" },
		// A tier of four cost rewards; the online rewards of the view's six slots, each a mail reward of gold.
		new[] { "guildattendancedata_cn", "GuildAttendanceDataManager", "{ \"_guildAttendanceNo\": 5, \"_attendanceEnergy\": -1, \"_attendanceCapsule\": -1, \"_attendanceItem\": -1, \"_attendanceEquip\": -1, \"_attendanceMonster\": -1, \"_attendanceGene\": -1 }" },
		new[] { "onlinereward_cn", "OnlineRewardManager", "{ \"_id\": 1, \"_time\": 10, \"_display\": \"\" }, { \"_id\": 2, \"_time\": 20, \"_display\": \"\" }, { \"_id\": 3, \"_time\": 30, \"_display\": \"\" }, { \"_id\": 4, \"_time\": 40, \"_display\": \"\" }, { \"_id\": 5, \"_time\": 50, \"_display\": \"\" }, { \"_id\": 6, \"_time\": 60, \"_display\": \"\" }" },
		new[] { "postslavereward_cn", "PostSlaveRewardManager", "{ \"_id\": 1, \"_type\": 2 }, { \"_id\": 2, \"_type\": 2 }, { \"_id\": 3, \"_type\": 2 }, { \"_id\": 4, \"_type\": 2 }, { \"_id\": 5, \"_type\": 2 }, { \"_id\": 6, \"_type\": 2 }" },
	};

	[Fact]
	public void EveryWindowOpensFromItsViewAndCloses()
	{
		LoadGameScene();
		foreach (string[] table in Tables)
			BattleTests.HandTable(table[0], table[1], table[2]);
		FieldInfo regionClears = typeof(DungeonManager).GetField("_regionClears", BindingFlags.NonPublic | BindingFlags.Instance);
		regionClears.SetValue(DungeonManager.instance, null);
		// The battle status counts the infinity floors cleared: none (an infinity test may have cleared its level).
		DungeonInfinityManager.instance.ClearInfinityClearRecord();
		// The dimension detail asks for its potions once their clock runs out: none runs (a dimension test may have left one,
		// which the frames of the tests run since may have run out).
		DimensionBreakManager.instance.myDimensionStaminaInfo.SetData(0, 0);
		DungeonManager.instance.SetCurrentDungeon(1);
		GameScheduler.instance.SetLeftTimeToUTCMidnight(DateTime.UtcNow);
		// The lord's guild, which the guild lobby shows; the battle windows open on a stage with its
		// camps (empty); the attendance mission running, whose rewards the hero choice offers.
		GuildSystemManager.instance.guilduserinfo.SetMyGuildInfo(new GuildInfo(), null);
		GameObject stage = new GameObject("GameStage");
		stage.AddComponent<GameStage>();
		stage.AddComponent<BattleManager>();
		GameObject camp = new GameObject("Camp");
		camp.SetActive(false);
		stage.GetComponent<GameStage>().playerCamp = stage.GetComponent<GameStage>().opponentCamp = camp.AddComponent<Camp>();
		AchieveEventScheduleManager.instance.SetData(new List<AchieveEventScheduleInfo> { new AchieveEventScheduleInfo { event_id = 1, start_date = "2000-01-01", reward_choice1 = 1, reward_choice2 = 2, reward_choice3 = 3 } });
		AchievementEventManager.instance.SetAchievementEventRewardInfo(new AchievementEventRewardInfo { event_id = 1 });
		List<string> failed = new List<string>();
		StringWriter log = new StringWriter();
		Engine.LogOutput = log;
		try
		{
			GameSceneType scene = GameApp.instance.gameSceneType;
			foreach (WindowType type in Enum.GetValues(typeof(WindowType)))
			{
				if (ResourceManager.GetPathGUI(type) == "" || PastTheKey.ContainsKey(type))
					continue;
				log.GetStringBuilder().Clear();
				try
				{
					// The battle's windows are of the dungeon scene; the game events' windows come with their Create event there.
					bool gameEvent = type == WindowType.Dialog || type == WindowType.DungeonResult || type == WindowType.GameOver || type == WindowType.PauseInGameGUI;
					GameApp.instance.SetGameSceneType(gameEvent || ResourceManager.GetPathGUI(type).StartsWith("DungeonGroup/") ? GameSceneType.Dungeon : scene);
					if (gameEvent)
						EventGenerator.instance.UpdateGUI(GUIEventType.Create, type);
					WindowGUI window = GUIManager.instance.GetWindow(type);
					// The battle's start builds the lord skill button before the window opens.
					if (type == WindowType.LordSkillGUI)
						((LordSkillGUI)window).PreStartGame();
					if (OpenedPlainly.ContainsKey(type))
						window.gameObject.SetActive(true);
					else
						GUIManager.instance.OpenWindow(type);
					Engine.Frame();
					bool up = window.isOpened;
					GUIManager.instance.CloseWindow(type);
					Engine.Frame();
					if (!up || window.isOpened)
						failed.Add(type + (up ? " stays open" : " does not open"));
					if (log.ToString().Contains("[Exception]"))
						failed.Add(type + ": " + log);
				}
				catch (Exception e)
				{
					failed.Add(type + ": " + e);
				}
			}
		}
		finally
		{
			// The windows go with their scene, unhooking what they hooked on the game's events.
			UnityEngine.Object.Destroy(GUIManager.instance.uiAnchor.transform.root.gameObject);
			Engine.Frame();
			Engine.LogOutput = Console.Out;
			GuildSystemManager.instance.guilduserinfo.SetMyGuildInfo(null, null);
			AchieveEventScheduleManager.instance.SetData(null);
			((IDictionary)typeof(AchievementEventManager).GetField("_rewards", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AchievementEventManager.instance)).Remove(1);
			regionClears.SetValue(DungeonManager.instance, null);
			foreach (string[] table in Tables)
				typeof(GameStage).Assembly.GetType(table[1]).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			UnloadStringTable();
		}
		Assert.True(failed.Count == 0, string.Join("\n", failed));
	}

	[Fact]
	public void MessageBoxHandsTheClickedButtonToItsCaller()
	{
		LoadGameScene();
		try
		{
			foreach (string button in new[] { "uiOKButton", "uiCancelButton" })
			{
				List<MessageBoxResultType> results = new List<MessageBoxResultType>();
				// As a job asks (GuildManagePopupGUI's disband question): OK/Cancel with its handler.
				AlarmManager.instance.AlarmClientMessageSelectType("Disband the guild?", r => results.Add(r.resultType), false);
				MessageBoxGUI box = MessageBoxManager.instance.messageBox;
				Assert.True(box.isOpened);
				Assert.True(UICamera.Click(box.transform.Find(button).gameObject));
				Engine.Frame();
				Assert.Equal(new[] { button == "uiOKButton" ? MessageBoxResultType.OK : MessageBoxResultType.Cancel }, results);
				Assert.False(box.isOpened);
			}
		}
		finally
		{
			UnloadStringTable();
		}
	}

	// A tween played from the current value starts where its object stands now, not at its stored start.
	[Fact]
	public void TweenPlayedFromTheCurrentValueStartsWhereItsObjectStands()
	{
		GameObject owner = new GameObject("Tweened");
		TweenPosition tween = owner.AddComponent<TweenPosition>();
		tween.to = new Vector3(10f, 0f, 0f);
		owner.transform.localPosition = new Vector3(4f, 0f, 0f);
		AnimationUtil.PlayTweenWithSetFromCurrentValue(owner, true);
		Assert.Equal(new Vector3(4f, 0f, 0f), tween.from);
		Assert.Equal(new Vector3(4f, 0f, 0f), owner.transform.localPosition);
		UnityEngine.Object.Destroy(owner);
	}

	// A Flash movie played over the lobby (its scene loaded in beside it) pauses the lobby's music, which plays on when the
	// movie ends; music turned off in the options stays off.
	[Fact]
	public void FlashMovieResumesTheMusicItPausedWhenItEnds()
	{
		LoadGameScene();
		SoundManager.currentScene = SoundSceneType.None;
		Engine.RegisterScene("FlashMovieTest", () =>
		{
			GameObject root = new GameObject("MovieCamera");
			root.AddComponent<MovieClipSkipButton>();
			GameObject clip = new GameObject("Clip");
			clip.transform.parent = root.transform;
			clip.AddComponent<GAFMovieClip>();
		});
		try
		{
			new GameObject("FlashMovieManager").AddComponent<FlashMovieManager>();
			SoundManager.PlayBGM(SoundSceneType.Lobby);
			AudioSource music = SoundManager.instance.GetComponent<AudioSource>();
			Assert.True(music.isPlaying);

			Assert.True(FlashMovieManager.Play("FlashMovieTest"));
			Assert.False(music.isPlaying);
			for (int i = 0; i < 10 && !FlashMovieManager.instance.IsCompletable(); i++)
				Engine.Frame();
			Engine.Frame();
			Assert.True(GUIManager.uiCamera.gameObject.activeSelf);
			Assert.True(music.isPlaying);
			Assert.Equal("BGM_S2_Lobby", music.clip.name);

			// With the music turned off in the options (as the option window does), it stays off after a movie.
			GameConfig.instance.optoinSoundBGM = 0;
			SoundManager.StopBGM();
			Assert.True(FlashMovieManager.Play("FlashMovieTest"));
			for (int i = 0; i < 10 && !FlashMovieManager.instance.IsCompletable(); i++)
				Engine.Frame();
			Engine.Frame();
			Assert.True(GUIManager.uiCamera.gameObject.activeSelf);
			Assert.False(music.isPlaying);
		}
		finally
		{
			GameConfig.instance.optoinSoundBGM = 1;
			UnloadStringTable();
		}
	}

	// Job 35: the login screen's account button asks for its touch sound and the intro movie (the blank
	// placeholders that src/Resources ships for the art); the movie plays with its music and, at its
	// end, the nickname window opens.
	[Fact]
	public void IntroMoviePlaysWithItsSoundsAndEndsOnTheNicknameWindow()
	{
		LoadGameScene();
		SoundManager.currentScene = SoundSceneType.None;
		try
		{
			LoginGUI login = GUIManager.instance.GetWindow(WindowType.Login) as LoginGUI;
			GUIManager.instance.OpenWindow(WindowType.Login);
			Engine.Frame();
			Assert.True(UICamera.Click(login.transform.Find("uiIDCreateButton").gameObject));

			AudioSource touch = GameObject.Find("One shot audio").GetComponent<AudioSource>();
			Assert.Equal("UI_Button_OK", touch.clip.name);
			Assert.True(GUIMovieManager.instance.IsPlaying());
			Assert.NotNull(GUIManager.instance.uiAnchor.transform.Find("MovieClip-Intro(Clone)"));
			AudioSource music = SoundManager.instance.GetComponent<AudioSource>();
			Assert.Equal("BGM_Intro_FlashMovie", music.clip.name);
			Assert.True(music.isPlaying);
			Assert.False(login.isOpened);

			for (int i = 0; i < 200 && !GUIManager.instance.IsOpen(WindowType.MakeNickname); i++)
				Engine.Frame();
			Assert.True(GUIManager.instance.IsOpen(WindowType.MakeNickname));
			Assert.False(GUIMovieManager.instance.IsPlaying());
		}
		finally
		{
			UnloadStringTable();
		}
	}
}
