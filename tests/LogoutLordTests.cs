using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 3 and 33 (logout through the option window ends the session; the next login holds only its
// lord's data), 29 (the lord's record: stamina, nightmare stamina, mastery reset count, refill
// interval), 31 (the guide's info popup) and 33 (the credits) behind the key.
public class LogoutLordTests : LobbySession
{
	public override void Dispose()
	{
		NetworkManager.instance.ChattingLogout();
		GameConfig.instance.chattingChannel = -1;
		InventoryCreatureManager.instance.Clear();
		TutorialManager.instance.UITutorialClearInfomation();
		// The mails a test's lists brought leave the client's box with it.
		MailManager.instance.Clear();
		base.Dispose();
		// The tables handed are forgotten (their bundles went with the engine), and with them the guide's step.
		HandEmptyTables(false);
		GuideQuestManager.instance.SetQuestList(null);
		GuideQuestManager.instance.SetOpenGuideQuestWindowOnce(false);
	}

	// The lord logs in (the handshake's answer taken as OnLogin takes it) and the login chain, from
	// its GET_MY_INFO, fills the lord and opens the lobby.
	void LogInAndEnterTheLobby(GameServer.Account account)
	{
		LogIn(account.SiteUserId, "login-" + account.LordIdx);
		AddHero(account, "1");
		// The channel the chat's join answer sets (the last lord's until it comes).
		GameConfig.instance.chattingChannel = -1;
		Assert.True(NetworkManager.instance.SendGetMyInfo());
		RunUntil(() => GameApp.instance.gameSceneType == GameSceneType.Lobby && GUIManager.instance.IsOpen(WindowType.MainLobby));
		// The lobby's own requests (sent as its steps come) answered: none waiting for a second.
		System.Collections.IList locked = (System.Collections.IList)typeof(PacketLockManager).GetField("lockPackets", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(PacketLockManager.instance);
		int idle = 0;
		RunUntil(() => (idle = locked.Count == 0 ? idle + 1 : 0) >= 30);
	}

	// The lobby's option menu, its misc tab's logout and OK in its question.
	void LogOutThroughTheOptionWindow()
	{
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.Option, null));
		Transform option = GUIManager.instance.GetWindow(WindowType.Option).transform;
		Assert.True(UICamera.Click(option.Find("TabMisc").gameObject));
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_COUPON_OPEN_INFO"));
		MessageBoxGUI message = MessageBoxManager.instance.messageBox;
		for (int i = 0; i < 10 && message.isOpened; i++, Engine.Frame())
			message.CloseWindow();
		Assert.True(UICamera.Click(option.Find("Misc/uiLogoutButton").gameObject));
		RunUntil(() => message.isOpened);
		Assert.True(UICamera.Click(message.transform.Find("uiOKButton").gameObject));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.Title) && !PacketLockManager.instance.IsLock("LOGOUT"));
	}

	// A line sent from the chat popup, which the battle menu's chat button opens, comes back to its tab.
	string SendChatLine(string line)
	{
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI).uiChatButton.gameObject));
		ChattingPopupGUI chat = GUIManager.instance.GetWindow<ChattingPopupGUI>(WindowType.Chatting);
		Assert.True(chat.isOpened);
		chat.transform.Find("uiInputText").GetComponent<UIInput>().value = line;
		Assert.True(UICamera.Click(chat.transform.Find("uiSendButton").gameObject));
		UILabel text = chat.transform.Find("uiChatText").GetComponent<UILabel>();
		RunUntil(() => text.text.Contains(line));
		// Lines of a second socket come a moment after the first's.
		for (int i = 0; i < 20; i++, Engine.Frame())
			System.Threading.Thread.Sleep(5);
		string shown = text.text;
		GUIManager.instance.CloseWindow(WindowType.Chatting);
		return shown;
	}

	// The shown rows of the mail window, opened by the lobby's mail menu once its list has come.
	int MailRowsShown()
	{
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.MailShop, null));
		MailGUI window = GUIManager.instance.GetWindow<MailGUI>(WindowType.Mail);
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_MAIL_LIST"));
		int shown = MailRows(window).Count;
		window.CloseWindow();
		return shown;
	}

	// The lord logs out through the option window: the chat socket closes and his goods, heroes,
	// tutorial and dungeon clears, read sub stories and mails go. Another lord logs in and holds only
	// his own; he logs out and in again and gets his tutorial clears again without an error, and in a
	// battle his chat line shows once.
	[Fact]
	public void LogoutThroughTheOptionWindowAndLoginAgainHoldOnlyThatLordsData()
	{
		// The nightmare dungeon's tables before the login's (a bundle handed twice keeps its first).
		HandNightmareDungeon();
		HandLoginTables();
		lord.Gold = 4321;
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = "C00", ClearCount = 1 });
		server.Packets.GiveMail(lord.LordIdx, new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Gold, Value1 = "1" });
		lord.RowsOf("read_sub_stories").Add(new System.Text.Json.Nodes.JsonObject { ["ss_code"] = 7, ["is_reward"] = true });
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);
		other.Gold = 777;
		other.Level = 20;
		other.MasteryResetCount = 2;
		other.ClearTutorials.Add(((int)TutorialNumbering.UseLordSkill).ToString());
		for (int i = 0; i < 2; i++)
			server.Packets.GiveMail(other.LordIdx, new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Gold, Value1 = "1" });
		// He may enter the nightmare dungeon (its main mission cleared, its stamina) and use the battle's menus.
		other.NightmareStamina = 2;
		other.MaxNightmareStamina = 5;
		foreach (string dungeon in new[] { "B00", GameRule.GetDungeonIDAsOpenMenu(MenuLockType.GameMenus).ToString("X") })
			other.ClearStages.Add(new GameServer.ClearStage { DungeonCode = dungeon, ClearCount = 1 });
		LogInAndEnterTheLobby(lord);
		Assert.Equal(4321, LordUserManager.instance.lordUser.gold);
		Assert.True(DungeonManager.instance.isClearDungeon(0xC00));
		RunUntil(() => SubScenarioClearManager.instance.IsSubScenarioGetReward(7));
		Assert.Equal(1, MailRowsShown());
		WaitForChat();

		LogOutThroughTheOptionWindow();
		Assert.False(NetworkManager.instance.isReadyChatting());
		Assert.Equal(GameSceneType.Title, GameApp.instance.gameSceneType);
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.Equal(0, InventoryCreatureManager.instance.count);
		Assert.Equal(0, LordUserManager.instance.lordUser.gold);

		LogInAndEnterTheLobby(other);
		Assert.Equal(777, LordUserManager.instance.lordUser.gold);
		Assert.Equal(other.LordIdx, LordUserManager.instance.lordData.lordID);
		// The next mastery reset is priced by the server's count.
		Assert.Equal(2, LordUserManager.instance.lordData.masteryResetCount);
		Assert.Equal(other.Creatures[0].Idx, Assert.Single(InventoryCreatureManager.instance.items).instanceId);
		Assert.True(TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseLordSkill));
		Assert.False(DungeonManager.instance.isClearDungeon(0xC00));
		Assert.False(SubScenarioClearManager.instance.IsSubScenarioClear(7));
		Assert.Equal(2, MailRowsShown());

		LogOutThroughTheOptionWindow();
		LogInAndEnterTheLobby(other);
		Assert.Single(InventoryCreatureManager.instance.items);
		Assert.True(TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseLordSkill));
		// The lobby's boxes, each closed (the next shows): none tells of a tutorial cleared twice.
		MessageBoxGUI message = MessageBoxManager.instance.messageBox;
		for (int i = 0; i < 20 && message.isOpened; i++, Engine.Frame())
		{
			Assert.DoesNotContain("Error Same Tutorial", message.transform.Find("uiDesc").GetComponent<UILabel>().text);
			message.CloseWindow();
		}
		WaitForChat();
		EnterFromTheList(11, WindowType.DungeonInfo);
		RunUntil(() => GameStage.instance != null && GameStage.currentMap != null && !GUIManager.instance.isLoading && GUIManager.instance.IsOpen(WindowType.MenuButtonGUI));
		Assert.Single(SendChatLine("Hello once").Split('\n'), l => l.Contains("Hello once"));
	}

	// The misc tab's credits button rolls the credits, which end by themselves or by a tap.
	[Fact]
	public void CreditsOfTheOptionWindowRollAndClose()
	{
		HandDecryptedBundle("voicepatch_cn", "VoicePatchManager", "");
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.Option, null));
		Transform option = GUIManager.instance.GetWindow(WindowType.Option).transform;
		Assert.True(UICamera.Click(option.Find("TabMisc").gameObject));
		GameObject credits = option.Find("Misc/uiMakePeopleButton").gameObject;
		Transform anchor = GUIManager.instance.uiAnchor.transform;

		Assert.True(UICamera.Click(credits));
		Assert.NotNull(anchor.Find("EndingCredit(Clone)"));
		RunUntil(() => anchor.Find("EndingCredit(Clone)") == null);
		Assert.True(UICamera.Click(credits));
		Assert.True(UICamera.Click(anchor.Find("EndingCredit(Clone)").gameObject));
		Engine.Frame();
		Assert.Null(anchor.Find("EndingCredit(Clone)"));
		AssertNoException();
	}

	// The lobby's guide button, tapped the first time, opens the guide's progress info: the open
	// step's guide name and number and its title, under the popup's captions; its close button closes it.
	[Fact]
	public void GuideButtonsFirstTapShowsTheStepsProgressInfo()
	{
		// The guide opens once its first stage (3, the first of its route) can be entered.
		HandDecryptedBundle("lobbyquest_cn", "LobbyQuestManager", "{ \"_questId\": 1, \"_questName\": 900001, \"_preconStage\": 3 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 1, \"_dgId\": 3, \"_predgId\": -1 }");
		SetStatic(typeof(RouteDataManager), "_instance", null);
		// The step's reward (none in the shop table).
		HandDecryptedBundle("shopdata_cn", "ShopDataManager", "");
		SetStatic(typeof(ShopDataManager), "_instance", null);
		HandDecryptedBundle("lobbyquestsub_cn", "LobbyQuestSubManager", "{ \"_questSubId\": 11, \"_questId\": 1, \"_num\": 1, \"_questTitle\": 900002 }");
		SetStatic(typeof(LobbyQuestManager), "_instance", null);
		SetStatic(typeof(LobbyQuestSubManager), "_instance", null);
		HandStrings("{ \"_id\": 102467, \"_text\": \"Progress\" }, { \"_id\": 102471, \"_text\": \"Name\" }, { \"_id\": 102472, \"_text\": \"Description\" }, " +
			"{ \"_id\": 900001, \"_text\": \"First steps\" }, { \"_id\": 900002, \"_text\": \"Win a dungeon\" }");
		GuideQuestManager.instance.SetOpenGuideQuestWindowOnce(false);
		Assert.True(NetworkManager.instance.SendGetClearGuideQuest());
		RunUntil(() => GuideQuestManager.instance.CurrentQuestSub != null);
		MainLobbyGUI lobby = SettledLobby();

		Assert.True(UICamera.Click(lobby.uiButtonGuideQuest.gameObject));
		WindowGUI info = GUIManager.instance.GetWindow(WindowType.GuideQuestInfoPopupGUI);
		Assert.True(info.isOpened);
		Func<string, string> text = name => info.transform.Find(name).GetComponent<UILabel>().text;
		Assert.Equal(new[] { "Progress", "Name", "First steps 1", "Description", "Win a dungeon" }, new[] { text("uiTitle"), text("uiNameText"), text("uiName"), text("uiDescText"), text("uiDesc") });
		Assert.True(UICamera.Click(info.transform.Find("uiCloseButton").gameObject));
		Assert.False(info.isOpened);
		AssertNoException();
	}

	// Nightmare dungeon 0xB01 of a nightmare region (type 11, 3 entries a day), 2 nightmare stamina a
	// game by the client's table and the server's.
	void HandNightmareDungeon()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + 0xB01 + ", \"_regionId\": 11, \"_miNo\": 1, \"_costStamina\": 2, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 11, \"_regionType\": 11, \"_useNo\": 3 }");
		HandStage(0xB01, 11, 11);
		server.Packets.DungeonStamina["B01"] = 2;
	}

	// Its main mission (0xB00) cleared as the clear list gives it, the dungeon is entered from its
	// region's list and detail window, and its stage loads.
	void EnterTheNightmareDungeon()
	{
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = "B00", ClearCount = 1 });
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => DungeonManager.instance.isClearDungeon(0xB00));
		EnterFromTheList(11, WindowType.DungeonInfo);
		RunUntilStage(GameStageType.NightMare);
	}

	// A stamina mail read in the lobby's mail window: the client holds the stamina (above its top)
	// and the nightmare stamina the answer's lord record gives (the nightmare game's spending is
	// LobbyDungeonModesTests' nightmare test's).
	[Fact]
	public void StaminaMailShowsTheServersValues()
	{
		lord.NightmareStamina = 3;
		lord.MaxNightmareStamina = 5;
		server.Packets.GiveMail(lord.LordIdx, new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Stamina, Value1 = "9" });
		LordUser user = LordUserManager.instance.lordUser;
		Assert.Equal(0, user.nightmareStamina);

		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.MailShop, null));
		Transform rows = GUIManager.instance.GetWindow(WindowType.Mail).transform.Find("uiMailListRoot");
		RunUntil(() => rows.Cast<Transform>().Any(row => row.gameObject.activeSelf));
		Assert.True(UICamera.Click(rows.Cast<Transform>().First(row => row.gameObject.activeSelf).gameObject));
		RunUntil(() => user.stamina == 59);
		Assert.Equal(59, lord.Stamina);
		Assert.Equal(3, user.nightmareStamina);
		Assert.Equal(5, user.maxNightmareStamina);
		Assert.True(user.updataTimeStamina > 0);
		AssertNoException();
	}

	// The sign-in service's logout may come during a battle: the stage ends with the session and the
	// title opens, with nothing left of the battle to fail on (the PvP record it drops reads the
	// mastery table).
	[Fact]
	public void LogoutFromABattleEndsItsStage()
	{
		HandNightmareDungeon();
		Table("MasteryDataManager", "");
		lord.NightmareStamina = 2;
		lord.MaxNightmareStamina = 5;
		LordUserManager.instance.UpdateServerData(UtilFunc.JsonDeserialize<LordInfo>(Answer(lord, "GET_MY_INFO", "")["my_info"].ToJsonString()));
		EnterTheNightmareDungeon();

		NetworkManager.instance.OnTSILogOut(string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.Title) && GameStage.instance == null);
		for (int i = 0; i < 30; i++)
			Engine.Frame();
		Assert.Equal(GameSceneType.Title, GameApp.instance.gameSceneType);
		Assert.False(GUIManager.instance.IsOpen(WindowType.MenuButtonGUI));
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// The chat joins its channel once the lobby is entered.
	void WaitForChat()
	{
		RunUntil(() => NetworkManager.instance.isReadyChatting() && GameConfig.instance.chattingChannel != -1);
	}
}
