using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Lobby jobs behind the key: the mailbox (a reward mail read, every mail read) and friends (found
// by nick, asked, accepted by the other lord, listed, removed), each through the client's own
// managers and Send methods against the server stand-in.
public class LobbyMailFriendTests : LobbySession
{
	protected override void ClearManagers()
	{
		((System.Collections.IDictionary)typeof(MailManager).GetField("_mailBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MailManager.instance)).Clear();
		FriendManager.instance.Clear();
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
}
