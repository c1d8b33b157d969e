using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 3 (log in: past the handshake, the login chain fills the lord and opens the lobby),
// 4 (nickname and terms), through the title's windows and the client's Send methods, and 6 (chat,
// through the chat popup).
public class LoginChatReplayTests : LobbySession
{
	readonly string shopServer = NetworkDefine.urlShopServer;

	protected override void ClearManagers()
	{
		HandDecryptedBundle("bannedstringtable_cn", "BannedStringTableManager", "{ \"_id\": 1, \"_text\": \"GM\" }");
		HandDecryptedBundle("bannedstringtablechinese_cn", "BannedStringTableChineseManager", "");
		SetStatic(typeof(BannedStringTableManager), "_instance", null);
		SetStatic(typeof(BannedStringTableChineseManager), "_instance", null);
		InventoryCreatureManager.instance.Clear();
	}

	public override void Dispose()
	{
		NetworkManager.instance.ChattingLogout();
		GuildSystemManager.instance.SetMyGuildInfo(null, null, 0, false);
		GameConfig.instance.chattingChannel = -1;
		NetworkManager.premiumAccount = false;
		NetworkDefine.urlShopServer = shopServer;
		InventoryCreatureManager.instance.Clear();
		HandEmptyTables(false);
		base.Dispose();
	}

	// A new sign-in account names its lord in the nickname window (a banned nick is refused by
	// GameRule.VerifyNickName before anything is sent); then the lord agrees to the terms.
	[Fact]
	public void NicknameWindowMakesTheLordAndTheTermsAreAgreed()
	{
		GameApp.instance.InitializeGame();
		// The server list answers that this is a premium account: the window binds the sign-in account.
		NetworkManager.premiumAccount = true;
		NetworkManager.instance.siteID = "site-new";
		GUIManager.instance.OpenWindow(WindowType.MakeNickname);
		MakeNicknameGUI window = GUIManager.instance.GetWindow<MakeNicknameGUI>(WindowType.MakeNickname);
		// The name is typed into the window's input, whose label the window sends.
		UIInput nick = Field<UIInput>(window, "_uiNicknameInput");
		GameObject bind = Field<UIButton>(window, "bangdingButton").gameObject;

		nick.value = "TheGmLord";
		Assert.True(UICamera.Click(bind));
		nick.value = "NewLord";
		Assert.True(UICamera.Click(bind));
		RunUntil(() => !window.isOpened);
		Assert.Equal("NewLord", server.Packets.Accounts.BySite("site-new").NickName);
		Assert.Null(server.Packets.Accounts.ByNick("TheGmLord"));

		GUIManager.instance.OpenWindow(WindowType.PolicyTerms);
		PolicyTermsGUI terms = GUIManager.instance.GetWindow<PolicyTermsGUI>(WindowType.PolicyTerms);
		Assert.True(UICamera.Click(Field<UIButton>(terms, "OKButton").gameObject));
		RunUntil(() => lord.TermsAgreed == 1);
		Assert.Equal((int)PolicyTermsAgreement.Agree, GameConfig.instance.policyTermsAgreement);
	}

	// The nickname window's shuffle button, with a prefix and suffix longer than a name together: the name, with no digits.
	[Fact]
	public void NicknameWindowShufflesALongPrefixAndSuffixIntoAName()
	{
		Table("NickNameManager", "{ \"_id\": 1, \"_stringKind\": 1, \"_text\": \"Courageous\" }, { \"_id\": 2, \"_stringKind\": 2, \"_text\": \"Knight\" }");
		GUIManager.instance.OpenWindow(WindowType.MakeNickname);
		MakeNicknameGUI window = GUIManager.instance.GetWindow<MakeNicknameGUI>(WindowType.MakeNickname);
		Assert.True(UICamera.Click(Field<UIButton>(window, "shuffleNickNameButton").gameObject));
		Assert.Equal("CourageousKn", Field<UIInput>(window, "_uiNicknameInput").value);
		AssertNoException();
	}

	// One click on the title's login button (the window enabled once before it opens) signs in once.
	[Fact]
	public void OneClickOnTheTitleSignsInOnce()
	{
		HandEmptyTables(true);
		GUIManager.instance.OpenWindow(WindowType.Title);
		TitleGUI_CN title = GUIManager.instance.GetWindow<TitleGUI_CN>(WindowType.Title);
		Assert.True(UICamera.Click(Field<UIButton>(title, "uiLoginButton").gameObject));
		Assert.Equal(2, log.ToString().Split("UnityCall:CallOnLogin").Length);
	}

	// OnLogin's handshake needs the hidden key: the session opens as LobbySession opens it, then the
	// client's last login request (GET_MY_INFO) fills the lord and its batch opens the main lobby.
	[Fact]
	public void LoginChainFillsTheLordAndOpensTheLobby()
	{
		lord.Gold = 4321;
		LogInToTheLobby();

		Assert.Equal(4321, LordUserManager.instance.lordUser.gold);
		Assert.True(GUIManager.instance.GetWindow(WindowType.MainLobby).isOpened);
	}

	// A guild member's chat joins its guild's room at login. In a battle (the event tower's), the menu's chat
	// button opens the chat popup, where the lord changes channel (100 is refused, out of range) and sends to
	// the common and the guild tab, each line coming back to its tab; chat on a new device joins the channel
	// the lord joined last.
	[Fact]
	public void ChatPopupChangesChannelAndSendsToItsTabs()
	{
		NetworkDefine.urlChatServer = server.ChatUrl;
		LordUserManager.instance.lordData.lordLevel = 20;
		ChattingManager.instance.Init();
		GuildSystemManager.instance.SetMyGuildInfo(new GuildInfo { guild_idx = 1, guild_state = (int)GuildStateType.JOINED, guild_name = "Guild" },
			new System.Collections.Generic.List<GuildMember> { new GuildMember { guild_lord_idx = lord.LordIdx, member_type = (int)GuildMemberType.General } }, 0, false);
		server.Packets.Guilds.Add(new GameServer.Guild { Idx = 1, Name = "Guild", Members = { lord.LordIdx } });
		NetworkManager.instance.ChattingConnect();
		RunUntil(() => GameConfig.instance.chattingChannel == 1 && GuildSystemManager.instance.isConnectedGuildChat);

		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.GameMenus).ToString("X"), clear_cnt = 1 });
		EnterTheEventTower();
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI).uiChatButton.gameObject));
		ChattingPopupGUI chat = GUIManager.instance.GetWindow<ChattingPopupGUI>(WindowType.Chatting);
		Assert.True(chat.isOpened);
		Transform popup = chat.transform.Find("uiChannelChangePopup");
		UIInput channel = Field<UIInput>(popup.GetComponent<ChattingChannelChangePopupGUI>(), "uiInputText");
		Assert.True(UICamera.Click(Field<UIButton>(chat, "uiChannelButton").gameObject));
		Engine.Frame();
		GameObject ok = Field<UIButton>(popup.GetComponent<ChattingChannelChangePopupGUI>(), "uiOKButton").gameObject;
		channel.value = "100";
		Assert.True(UICamera.Click(ok));
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();
		channel.value = "7";
		Assert.True(UICamera.Click(ok));
		RunUntil(() => !popup.gameObject.activeSelf);
		Assert.Equal(7, GameConfig.instance.chattingChannel);

		UIInput input = Field<UIInput>(chat, "uiInputText");
		UILabel text = Field<UILabel>(chat, "uiChatText");
		input.value = "Hello channel";
		Assert.True(UICamera.Click(Field<UIButton>(chat, "uiSendButton").gameObject));
		RunUntil(() => text.text.Contains("Hello channel"));
		Assert.True(UICamera.Click(Field<UIToggle>(chat, "uiGuildTab").gameObject));
		Assert.DoesNotContain("Hello channel", text.text);
		input.value = "Hello guild";
		Assert.True(UICamera.Click(Field<UIButton>(chat, "uiSendButton").gameObject));
		RunUntil(() => text.text.Contains("Hello guild"));
		Assert.True(UICamera.Click(Field<UIToggle>(chat, "uiCommonTab").gameObject));
		Assert.Contains("Hello channel", text.text);

		NetworkManager.instance.ChattingLogout();
		GameConfig.instance.chattingChannel = -1;
		NetworkManager.instance.ChattingConnect();
		RunUntil(() => GameConfig.instance.chattingChannel != -1);
		Assert.Equal(7, GameConfig.instance.chattingChannel);
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// Short-term attendance calendars the lord's dates give at login: a new user's (popup 3, as it
	// registered since the start), a dormant one's (its last play before the popup's lastlogin) and
	// everyone's. The lobby shows each popup in turn, each closed by its button. The tables come from the
	// server when the device holds another version of them, else from the device, as an earlier start saved them.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LoginGivesTheAttendanceCalendarsTheLordsDatesGiveAndTheLobbyShowsThem(bool storedOnDevice)
	{
		HandLobbyTables();
		Table("ShortAttendPopupManager", "");
		Table("ShortAttendDataManager", "");
		DateTime today = DateTime.UtcNow.Date;
		System.Text.Json.Nodes.JsonObject fields = server.Packets.Tables["GET_ATTENDANCE_SHORT_LIST"].Fields;
		foreach (int[] popup in new[] { new[] { 3, 8 }, new[] { 5, 4 }, new[] { 6, 8 } })
		{
			fields["system_attendance_short_popup"].AsArray().Add(new System.Text.Json.Nodes.JsonObject { ["target"] = 0, ["popup_code"] = popup[0], ["due_days"] = popup[1],
				["start_date"] = today.AddDays(-1).ToString("yyyy-MM-dd"), ["end_date"] = today.AddDays(10).ToString("yyyy-MM-dd"),
				["lastlogin"] = popup[0] == 5 ? today.AddDays(-30).ToString("yyyy-MM-dd") : "", ["popup_title"] = "0", ["popup_desc"] = "0", ["popup_warning"] = "0" });
			for (int day = 1; day <= popup[1]; day++)
				fields["system_attendance_short_reward"].AsArray().Add(new System.Text.Json.Nodes.JsonObject { ["popup_code"] = popup[0], ["day_no"] = day, ["name"] = "0", ["resource_type"] = 2, ["resource_value01"] = (100 * day).ToString("X") });
		}
		lord.LastPlayDate = today.AddDays(-40);
		int gold = lord.Gold;
		GameServer.ServerTable table = server.Packets.Tables["GET_ATTENDANCE_SHORT_LIST"];
		table.Idx = ShortAttendPopupManager.LoadData() + 2;
		if (storedOnDevice)
		{
			ShortAttendPopupManager.instance.SetShortTermAttendanceData(UtilFunc.JsonDeserialize<System.Collections.Generic.List<ShortTermAttendancePopupInfo>>(fields["system_attendance_short_popup"].ToJsonString()));
			ShortAttendPopupManager.SaveData(table.Idx);
			ShortAttendDataManager.instance.SetShortTermAttendanceData(UtilFunc.JsonDeserialize<System.Collections.Generic.List<ShortTermAttendanceDataInfo>>(fields["system_attendance_short_reward"].ToJsonString()));
			ShortAttendDataManager.SaveData(table.Idx);
		}
		// The tables as shipped, with no rows.
		ShortAttendPopupManager.instance.SetShortTermAttendanceData(new System.Collections.Generic.List<ShortTermAttendancePopupInfo>());
		ShortAttendDataManager.instance.SetShortTermAttendanceData(new System.Collections.Generic.List<ShortTermAttendanceDataInfo>());

		// The lord logs in again (the login chain's answer, handed to the lord as OnLogin hands it).
		System.Text.Json.Nodes.JsonNode login = LogIn("site-lord", "client-login-code");
		LordUserManager.instance.lordUser.SetShortAttendance(UtilFunc.JsonDeserialize<System.Collections.Generic.List<AttendanceShort>>(login["attend_short_list"].ToJsonString()));

		// The check effects' rows (the table's) and their blank art, as the patch keeps the shipped bundles.
		System.Collections.Generic.List<string> effects = new System.Collections.Generic.List<string>();
		for (int i = 0; i <= (int)EffectId.ShortTermAttendanceEffect; i++)
			effects.Add(i == (int)EffectId.RewardIconEffectSmall || i == (int)EffectId.ShortTermAttendanceEffect ? "{ \"_prefab\": \"" + (EffectId)i + "\" }" : "{}");
		Table("ETCFXManager", string.Join(",", effects));
		Program.KeepShippedData();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		foreach (WindowType popup in new[] { WindowType.EventAttendancePopupGUI, WindowType.ShortTermDormantAttendancePopupGUI, WindowType.ShorTermAttendancePopupGUI })
		{
			RunUntil(() => GUIManager.instance.IsOpen(popup));
			// The day's check plays its effects: the burst comes last.
			RunUntil(() => System.Linq.Enumerable.Any(GUIManager.instance.GetWindow(popup).GetComponentsInChildren<Transform>(), t => t.name == "ShortTermAttendanceEffect(Clone)"));
			Assert.True(UICamera.Click(Field<UIButton>(GUIManager.instance.GetWindow(popup), "uiCloseButton").gameObject));
			Assert.False(GUIManager.instance.IsOpen(popup), popup + " stays open");
		}
		// Each popup's checked first day gave its gold (100, read in hex as the client reads it): the login's
		// last request (GET_MY_INFO) brings it.
		HandLoginTables();
		Assert.True(NetworkManager.instance.SendGetMyInfo());
		RunUntil(() => LordUserManager.instance.lordUser.gold == gold + 300);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}
}
