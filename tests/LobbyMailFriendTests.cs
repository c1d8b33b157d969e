using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Lobby jobs behind the key: the mailbox (a reward mail read, every mail read) and friends (found
// by nick, asked, accepted by the other lord, listed, removed, visited, their lent mercenary), each
// through the client's own managers and Send methods against the server stand-in (jobs 23, 24).
public class LobbyMailFriendTests : LobbySession
{
	protected override void ClearManagers()
	{
		((System.Collections.IDictionary)typeof(MailManager).GetField("_mailBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MailManager.instance)).Clear();
		FriendManager.instance.Clear();
		InventoryCreatureManager.instance.Clear();
		AttackTeamManager.instance.Clear();
	}

	// The tables a friend's hero is made from, and their rows (one hero kind at level 1).
	static readonly string[] heroTables = { "CreatureDataManager", "LearnSkillTableManager", "LevelTable1Manager", "GradeRewardManager", "CreatureHideTableManager" };
	static readonly string[] heroRows = { "{ \"_creatureId\": 1, \"_levelType\": 2, \"_skill0\": -1, \"_skill1\": -1, \"_skill2\": -1, \"_skill3\": -1, \"_skill4\": -1 }",
		"{ \"_grade\": 0, \"_level\": 0 }", "{ \"_level\": 1, \"_needExp\": 100, \"_totalExp\": 100 }", "", "" };

	public override void Dispose()
	{
		foreach (string table in heroTables)
			SetStatic(typeof(GameRule).Assembly.GetType(table), "_instance", null);
		base.Dispose();
	}

	// The mail window, opened on the reserved kind as the lobby's mail menu opens it.
	MailGUI OpenMail()
	{
		MailManager.instance.reserveOpenMailKind = MailKind.Mail;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Mail);
		GUIManager.instance.OpenWindow(WindowType.Mail);
		return GUIManager.instance.GetWindow<MailGUI>(WindowType.Mail);
	}

	static List<GameObject> MailRows(MailGUI window)
	{
		List<GameObject> rows = new List<GameObject>();
		foreach (Transform row in window.transform.Find("uiMailListRoot"))
		{
			if (row.gameObject.activeSelf)
				rows.Add(row.gameObject);
		}
		return rows;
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
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}

	[Fact]
	public void FriendFoundByNickAskedAcceptedListedAndRemoved()
	{
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);

		Assert.True(NetworkManager.instance.SendSearchFriend("Other"));
		RunUntil(() => FriendManager.instance.GetCount(FriendType.Search) == 1);
		FriendInfo found = FriendManager.instance.GetFriendList(FriendType.Search)[0];
		FriendManager.instance.RequestAddFriend(found.userId, found.nickName);
		RunUntil(() => other.FriendRequests.Contains(lord.LordIdx));

		// The other lord accepts on its own device.
		Answer(other, "ACCEPT_FRIEND", "\"friend_idx\":" + lord.LordIdx + ",\"accept\":true");

		Assert.True(NetworkManager.instance.SendGetFriendList());
		RunUntil(() => FriendManager.instance.GetFriend(FriendType.Game, other.LordIdx) != null);
		Assert.Equal("Other", FriendManager.instance.GetFriend(FriendType.Game, other.LordIdx).nickName);

		Assert.True(NetworkManager.instance.SendRemoveFriend(other.LordIdx, other.LordIdx));
		RunUntil(() => FriendManager.instance.GetCount(FriendType.Game) == 0);
		Assert.Empty(other.Friends);
	}

	[Fact]
	public void FriendVisitedShowsItsHeroesAndTeamAndListsTheMercenaryItLends()
	{
		for (int i = 0; i < heroTables.Length; i++)
		{
			HandDecryptedBundle(heroTables[i].Substring(0, heroTables[i].Length - "Manager".Length).ToLowerInvariant() + "_cn", heroTables[i], heroRows[i]);
			SetStatic(typeof(GameRule).Assembly.GetType(heroTables[i]), "_instance", null);
		}
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);
		GameServer.Creature leader = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" };
		GameServer.Creature lent = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" };
		other.Creatures.AddRange(new[] { leader, lent });
		other.AttackTeams = new long[] { leader.Idx, -1, -1, -1, -1 };
		lord.Friends.Add(other.LordIdx);
		// The friend lends its second hero on its own device; the friend list shows it.
		Answer(other, "SET_HIRED_SOLDIER", "\"crs_idx\":" + lent.Idx);
		Assert.True(NetworkManager.instance.SendGetFriendList());
		RunUntil(() => FriendManager.instance.GetFriend(FriendType.Game, other.LordIdx) != null);
		Assert.Equal(lent.Idx, FriendManager.instance.GetFriend(FriendType.Game, other.LordIdx).firstCreatureData.instanceId);

		VisitManager.instance.VisitUnknownUser(WindowType.FriendInfo, VisitMode.Friend, other.LordIdx);
		RunUntil(() => AttackTeamManager.instance.GetVisitCache(other.LordIdx) != null);
		Assert.Equal(2, InventoryCreatureManager.instance.GetVisitCache(other.LordIdx).Count);
		Assert.Equal(leader.Idx, AttackTeamManager.instance.GetVisitCache(other.LordIdx)[0]);
		GUIManager.instance.SetVisitMode(VisitMode.None);
	}
}
