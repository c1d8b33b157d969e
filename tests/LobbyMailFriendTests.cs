using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Lobby jobs behind the key: the mailbox (a mail read by its row, the rest by read all) and friends (found
// by nick, asked, accepted, removed, sent points, visited and left, the lent mercenary, a friendly PvP and
// back), each through the buttons of the mail and friend windows against the server stand-in (jobs 23, 24).
public class LobbyMailFriendTests : LobbySession
{
	protected override void ClearManagers()
	{
		((System.Collections.IDictionary)typeof(MailManager).GetField("_mailBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MailManager.instance)).Clear();
		FriendManager.instance.Clear();
		InventoryCreatureManager.instance.Clear();
		AttackTeamManager.instance.Clear();
	}

	// The friends, mails and lent hero are left empty for the tests that follow (the helper pick lists the friends), the chat closed.
	public override void Dispose()
	{
		ClearManagers();
		NetworkManager.instance.ChattingLogout();
		GameConfig.instance.chattingChannel = -1;
		ExpeditionManager.instance.mercenaryID = 0;
		SetStatic(typeof(CombatPowerTableManager), "_instance", null);
		base.Dispose();
	}

	// The mail window, opened by the lobby's mail menu.
	MailGUI OpenMail()
	{
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.MailShop, null));
		return GUIManager.instance.GetWindow<MailGUI>(WindowType.Mail);
	}

	[Fact]
	public void MailWindowClaimsAMailByItsRowAndTheRestByReadAll()
	{
		GameServer.Mail gold = new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Gold, Value1 = "500" };
		GameServer.Mail coin = new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Coin, Value1 = "7" };
		GameServer.Mail stamina = new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Stamina, Value1 = "3" };
		foreach (GameServer.Mail mail in new[] { gold, coin, stamina })
			server.Packets.GiveMail(lord.LordIdx, mail);
		int lordGold = lord.Gold;
		MailGUI window = OpenMail();
		RunUntil(() => MailRows(window).Count == 3);

		// The newest first: the stamina mail ran out while the window was open; the server refuses it and the row goes.
		stamina.Expire = DateTime.UtcNow.AddMinutes(-1);
		Assert.True(UICamera.Click(MailRows(window)[0]));
		RunUntil(() => MailRows(window).Count == 2 && MessageBoxManager.instance.messageBox.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();
		Assert.True(UICamera.Click(MailRows(window)[1]));
		RunUntil(() => MailRows(window).Count == 1);
		Assert.Equal(lordGold + 500, LordUserManager.instance.lordUser.gold);

		Assert.True(UICamera.Click(window.transform.Find("uiReadAllButton").gameObject));
		RunUntil(() => MailRows(window).Count == 0);
		Assert.Equal(7, LordUserManager.instance.lordUser.coin);
		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.Empty(lord.Mails);
		// Closed, the mail window leaves the lobby showing the gold the mails brought.
		Click(window, "uiCloseButton");
		Assert.Equal(lord.Gold.ToString(), Field<UILabel>(GUIManager.instance.GetWindow<MainLobbyGUI>(WindowType.MainLobby).uiLordInfo, "uiGoldLabel").text);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// A present mail carries its present's id in hex: it is listed and claimed by its row.
	[Fact]
	public void PresentMailWithAHexIdIsListedAndClaimedByItsRow()
	{
		server.Packets.GiveMail(lord.LordIdx, new GameServer.Mail { Kind = (int)MailKind.Mail, Type = (int)MailSendType.Present, TypeValue = "1A", ItemType = (int)ServerResourceType.Gold, Value1 = "500" });
		int lordGold = lord.Gold;
		MailGUI window = OpenMail();
		RunUntil(() => MailRows(window).Count == 1);

		Assert.True(UICamera.Click(MailRows(window)[0]));
		RunUntil(() => MailRows(window).Count == 0);
		Assert.Equal(lordGold + 500, LordUserManager.instance.lordUser.gold);
		AssertNoException();
	}

	// 23 mails: the mail window lists the newest page and then the older ones, all 23. Reopened after
	// one was taken on another device and six came, it lists the server's 28, from the newest page on.
	[Fact]
	public void MailWindowListsTheMailsBeyondAPage()
	{
		Action<int> give = count =>
		{
			for (int i = 0; i < count; i++)
				server.Packets.GiveMail(lord.LordIdx, new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Gold, Value1 = "10" });
		};
		give(23);
		MailGUI window = OpenMail();
		RunUntil(() => MailRows(window).Count == 23);
		for (int i = 0; i < 5; i++)
			Engine.Frame();
		Assert.Equal(23, MailRows(window).Count);
		Assert.Equal(23, MailManager.instance.GetCurrentMailBox().mailContainer.Select(mail => mail.mailID).Distinct().Count());

		Click(window, "uiCloseButton");
		lord.Mails.RemoveAt(10);
		give(6);
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.MailShop, null));
		RunUntil(() => MailRows(window).Count == 28);
		for (int i = 0; i < 5; i++)
			Engine.Frame();
		Assert.Equal(lord.Mails.Select(mail => mail.Idx).OrderBy(idx => idx), MailManager.instance.GetCurrentMailBox().mailContainer.Select(mail => mail.mailID).OrderBy(idx => idx));
		AssertNoException();
	}

	// The friend window, as the lobby's friend menu opens it (its dungeon cleared, the game in the lobby's scene).
	FriendGUI OpenFriends()
	{
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		OpenMenus(MenuLockType.Friend);
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.FriendMenu, null));
		FriendGUI window = GUIManager.instance.GetWindow(WindowType.FriendInfo) as FriendGUI;
		Assert.True(window.isOpened);
		return window;
	}

	// The buttons' parent of the shown list's row of this lord.
	static FriendListItem Row(FriendGUI window, string nickName)
	{
		foreach (FriendListItem item in window.GetComponentsInChildren<FriendListItem>())
		{
			if (item.transform.Find("uiNickLabel").GetComponent<UILabel>().text == nickName)
				return item;
		}
		return null;
	}

	[Fact]
	public void FriendWindowFindsAsksAcceptsAndRemovesLords()
	{
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);
		GameServer.Account asker = server.Packets.Accounts.Create("site-asker", "Asker", server.Packets.NewAccount);
		Answer(asker, "REQ_ADD_FRIEND", "\"req_lord_idx\":" + lord.LordIdx);
		FriendGUI window = OpenFriends();

		// A lord found by nick is asked.
		Click(window, "uiSearchTabButton");
		window.transform.Find("uiSearchInput").GetComponent<UIInput>().value = "Other";
		Click(window, "uiSearchButton");
		RunUntil(() => Row(window, "Other") != null);
		Click(Row(window, "Other"), "uiAddButton");
		RunUntil(() => other.FriendRequests.Contains(lord.LordIdx) && MessageBoxManager.instance.messageBox.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();

		// The lord who asked is accepted.
		Click(window, "uiRequestTabButton");
		RunUntil(() => Row(window, "Asker") != null);
		Click(Row(window, "Asker"), "uiAcceptButton");
		RunUntil(() => FriendManager.instance.GetFriend(FriendType.Game, asker.LordIdx) != null);
		Assert.Contains(lord.LordIdx, asker.Friends);

		// A friend found again is not asked twice: the friend manager's check refuses it.
		Click(window, "uiSearchTabButton");
		window.transform.Find("uiSearchInput").GetComponent<UIInput>().value = "Asker";
		Click(window, "uiSearchButton");
		RunUntil(() => Row(window, "Asker") != null);
		Click(Row(window, "Asker"), "uiAddButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.DoesNotContain("[REQ_ADD_FRIEND]", log.ToString());
		Assert.DoesNotContain(lord.LordIdx, asker.FriendRequests);

		Click(window, "uiGameTabButton");
		Click(Row(window, "Asker"), "uiRemoveButton");
		RunUntil(() => FriendManager.instance.GetCount(FriendType.Game) == 0 && Row(window, "Asker") == null);
		Assert.Empty(asker.Friends);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	// Another lord speaks in the common chat; in a battle the chat popup (the menu's chat button) shows his line, and his
	// name tapped there opens his popup, whose request asks him through the friend manager's check.
	[Fact]
	public async System.Threading.Tasks.Task AChatLinesNameOpensTheFriendRequestPopupThatAsksThatLord()
	{
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);
		NetworkDefine.urlChatServer = server.ChatUrl;
		ChattingManager.instance.Init();
		NetworkManager.instance.ChattingConnect();
		RunUntil(() => GameConfig.instance.chattingChannel != -1);
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.GameMenus).ToString("X"), clear_cnt = 1 });
		EnterTheEventTower();
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI).uiChatButton.gameObject));
		UILabel text = Field<UILabel>(GUIManager.instance.GetWindow<ChattingPopupGUI>(WindowType.Chatting), "uiChatText");

		// The other lord's device: logged in to the chat, in the lord's channel (the newbies'), his line as his client sends it.
		ChatPacket_ChatInfo line = new ChatPacket_ChatInfo { type = ChatType.Message, tab_type = ChatTabType.Common, instanceId = other.LordIdx, random = "7",
			chat_msg = "Hello", json_data = UtilFunc.JsonSerialize(new ChatPacket_Lord { lord_nick = "Other", lord_level = 12 }) };
		using System.Net.WebSockets.ClientWebSocket device = new System.Net.WebSockets.ClientWebSocket();
		await device.ConnectAsync(new Uri("ws://127.0.0.1:" + server.Port + "/socket.io/?EIO=3&transport=websocket"), default);
		foreach (JsonArray packet in new[] { new JsonArray("login", new JsonObject { ["lord_idx"] = other.LordIdx, ["access_code"] = (string)Login(other.SiteUserId, "other")["access_code"] }),
			new JsonArray("join", new JsonObject { ["room_no"] = GameConfig.instance.chattingChannel }), new JsonArray("chat", new JsonObject { ["chat_msg"] = UtilFunc.JsonSerialize(line) }) })
			await device.SendAsync(System.Text.Encoding.UTF8.GetBytes("42" + packet.ToJsonString()), System.Net.WebSockets.WebSocketMessageType.Text, true, default);
		RunUntil(() => text.text.Contains("Hello"));

		Assert.True(UICamera.Click(text.gameObject));
		FriendRequestPopupGUI popup = GUIManager.instance.GetWindow<FriendRequestPopupGUI>(WindowType.FriendRequestPopup);
		Assert.True(popup != null && popup.isOpened);
		Assert.Equal("Other", Field<UILabel>(popup, "uiNickLabel").text);
		Click(popup, "uiRequestButton");
		RunUntil(() => other.FriendRequests.Contains(lord.LordIdx) && MessageBoxManager.instance.messageBox.isOpened);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}


	// Points sent to one friend, the window reopened: that friend's row offers no point, and point all
	// sends to the other friend only.
	[Fact]
	public void PointAllAfterReopeningSendsToTheFriendsNotYetSent()
	{
		GameServer.Account ann = server.Packets.Accounts.Create("site-ann", "Ann", server.Packets.NewAccount);
		GameServer.Account bob = server.Packets.Accounts.Create("site-bob", "Bob", server.Packets.NewAccount);
		foreach (GameServer.Account friend in new[] { ann, bob })
		{
			lord.Friends.Add(friend.LordIdx);
			friend.Friends.Add(lord.LordIdx);
		}
		FriendGUI window = OpenFriends();
		RunUntil(() => Row(window, "Ann") != null && Row(window, "Bob") != null);
		Click(Row(window, "Ann"), "uiPointButton");
		RunUntil(() => !Row(window, "Ann").transform.Find("uiPointButton").gameObject.activeSelf);

		Click(window, "uiBackButton");
		FriendManager.instance.Clear();
		window = OpenFriends();
		RunUntil(() => FriendManager.instance.GetFriendList(FriendType.Game).Count == 2);
		Engine.Frame();
		Assert.False(Row(window, "Ann").transform.Find("uiPointButton").gameObject.activeSelf);
		Assert.True(Row(window, "Bob").transform.Find("uiPointButton").gameObject.activeSelf);
		Click(window, "uiPointAllButton");
		RunUntil(() => bob.Mails.Count == 1);
		Assert.Single(ann.Mails);
		RunUntil(() => !Row(window, "Bob").transform.Find("uiPointButton").gameObject.activeSelf);
		AssertNoException();
	}

	[Fact]
	public void FriendGetsPointsTheMercenaryIsTakenAndAVisitsLeaveBringsBackTheOwnLobby()
	{
		// The lobby's tables, and a visited lobby's combat power's.
		HandLobbyTables();
		HandDecryptedBundle("combatpowertable_cn", "CombatPowerTableManager", "");
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);
		lord.Friends.Add(other.LordIdx);
		other.Friends.Add(lord.LordIdx);
		FriendGUI window = OpenFriends();
		RunUntil(() => Row(window, "Other") != null);

		Click(Row(window, "Other"), "uiPointButton");
		RunUntil(() => !Row(window, "Other").transform.Find("uiPointButton").gameObject.activeSelf);
		// Every friend has had today's points: send all sends nothing.
		Click(window, "uiPointAllButton");
		for (int i = 0; i < 5; i++)
			Engine.Frame();
		Assert.Single(other.Mails);

		// The hero the lord lends friends (set on another device) is taken again with its gear.
		GameServer.Creature lent = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" };
		lord.Creatures.Add(lent);
		Answer(lord, "SET_HIRED_SOLDIER", "\"crs_idx\":" + lent.Idx);
		ExpeditionManager.instance.mercenaryID = -1;
		Click(window, "uiMercenaryButton");
		RunUntil(() => ExpeditionManager.instance.mercenaryID == lent.Idx);

		// The visit opens the lobby as the friend's; leaving it brings back the lord's own.
		Click(Row(window, "Other"), "uiVisitButton");
		MainLobbyGUI lobby = GUIManager.instance.GetWindow<MainLobbyGUI>(WindowType.MainLobby);
		RunUntil(() => lobby.isOpened);
		Assert.False(window.isOpened);
		Assert.Equal(VisitMode.Friend, GUIManager.instance.visitMode);
		Assert.True(lobby.transform.Find("uiOwnerButtonMenuOnOff/FriendMenu").gameObject.activeSelf);
		Assert.Equal(other.LordIdx, GUIManager.instance.visitingLordID);
		lobby.uiMyButtonMode.state = ButtonState.On;
		Click(lobby, "uiOwnerButtonMenuOnOff/FriendMenu/uiButtonFriendLeave");
		Assert.True(lobby.isOpened);
		Assert.Equal(VisitMode.None, GUIManager.instance.visitMode);
		Assert.True(lobby.transform.Find("uiOwnerButtonMenuOnOff/OwnerMenu").gameObject.activeSelf);

		// The friend window's back button goes back to the lobby it came from.
		lobby.CloseWindow();
		window = OpenFriends();
		Click(window, "uiBackButton");
		Assert.True(lobby.isOpened && !window.isOpened);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	[Fact]
	public void FriendlyPvpFromAFriendsRowWantsARegisteredTeamAndReachesThePvpStage()
	{
		HandCreatureTables("CreatureHideTableManager");
		PVPManager.instance.Shutdown();
		GameServer.Account rival = server.Packets.Accounts.Create("site-rival", "Rival", server.Packets.NewAccount);
		Answer(rival, "SET_DEFENSE_TEAM_PVP", "\"pvp_defense_teams\":[" + string.Join(",", GiveCreatures(rival, 4)) + "]");
		lord.Friends.Add(rival.LordIdx);
		rival.Friends.Add(lord.LordIdx);
		HandStage(0x900001, 2304, 6);
		FriendGUI window = OpenFriends();
		RunUntil(() => Row(window, "Rival") != null);

		// No PvP team is registered yet: the game is refused.
		Click(Row(window, "Rival"), "uiPVPButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();
		Assert.Equal(0, lord.PvpFriendly);

		// The PvP team, registered since, as the login's team answer gives it.
		long[] team = GiveCreatures(lord, 4);
		Answer(lord, "REQ_REGISTER_PVP", "\"pvp_attack_teams\":[" + string.Join(",", team) + "]");
		PVPManager.instance.SetMyPVPTeam(team);
		Click(Row(window, "Rival"), "uiPVPButton");
		RunUntilStage(GameStageType.PVP);
		Assert.Equal(rival.LordIdx, lord.PvpFriendly);

		// Left from the battle menu, the friendly result goes out and the game comes back to the friend list (the region's
		// routes, which the way home reads, loaded before it unloads the bundles).
		Assert.NotNull(RouteDataManager.instance);
		GameStage.instance.MenuExit();
		RunUntil(() => lord.PvpFriendly == 0 && window.isOpened);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
		// The PvP manager (process-wide) is left as the next tests find it.
		PVPManager.instance.Shutdown();
		typeof(PVPManager).GetField("_bIsFriendlyMatch", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PVPManager.instance, false);
	}
}
