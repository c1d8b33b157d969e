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

	// Fills the mailbox the mail window opens on, as it does when it opens.
	MailBox OpenMailBox(params GameServer.Mail[] mails)
	{
		foreach (GameServer.Mail mail in mails)
			server.Packets.GiveMail(lord.LordIdx, mail);
		MailBox box = MailManager.instance.GetCurrentMailBox();
		Assert.True(NetworkManager.instance.SendGetMailList(MailManager.instance.reserveOpenMailKind, 0, 20));
		RunUntil(() => box.GetMail(mails[mails.Length - 1].Idx) != null);
		return box;
	}

	[Fact]
	public void ReadMailGivesItsGoldAndLeavesTheBox()
	{
		GameServer.Mail mail = new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Gold, Value1 = "500" };
		MailBox box = OpenMailBox(mail);
		int gold = LordUserManager.instance.lordUser.gold;

		Assert.True(NetworkManager.instance.SendReadMail(mail.Idx));
		RunUntil(() => box.GetMail(mail.Idx) == null);

		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.Equal(gold + 500, lord.Gold);
	}

	[Fact]
	public void ReadAllTakesEveryRewardAndEmptiesTheBox()
	{
		GameServer.Mail gold = new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Gold, Value1 = "300" };
		GameServer.Mail coin = new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Coin, Value1 = "7" };
		MailBox box = OpenMailBox(gold, coin);

		Assert.True(NetworkManager.instance.SendReadMailAll(new List<long> { gold.Idx, coin.Idx }));
		RunUntil(() => box.mailContainer.Count == 0);

		Assert.Equal(lord.Gold, LordUserManager.instance.lordUser.gold);
		Assert.Equal(7, LordUserManager.instance.lordUser.coin);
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
