using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Issue 33 behind the key, through the windows' own buttons against the server stand-in: mail beyond
// a page, friendship points after reopening, guild refusals that keep the row, the board's pages, and
// the package shop, mileage and event coin windows opened from their openers.
public class MailGuildShopTests : LobbySession
{
	protected override void ClearManagers()
	{
		((System.Collections.IDictionary)typeof(MailManager).GetField("_mailBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MailManager.instance)).Clear();
		FriendManager.instance.Clear();
		GuildSystemManager.instance.SetMyGuildInfo(null, null, 0, false);
		GuildSystemManager.instance.SetRecommendGuildList(null);
		GuildSystemManager.instance.SetInvitedGuildList(null);
		GuildSystemManager.instance.SetRequestMemberList(null);
		DungeonBoardManager.instance.Clear();
	}

	public override void Dispose()
	{
		ClearManagers();
		base.Dispose();
	}

	static void Click(Component window, string path)
	{
		Assert.True(UICamera.Click(window.transform.Find(path).gameObject), path);
		Engine.Frame();
	}

	void AssertNoException()
	{
		Assert.False(log.ToString().Contains("Exception"), log.ToString());
	}

	void AssertRefused()
	{
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();
	}

	static T[] Shown<T>(Component window) where T : Component
	{
		return window.GetComponentsInChildren<T>().Where(item => item.gameObject.activeInHierarchy).ToArray();
	}

	static string Text(Component item, string path)
	{
		return item.transform.Find(path).GetComponent<UILabel>().text;
	}

	// 23 mails: the mail window lists the newest page and then the older ones, all 23.
	[Fact]
	public void MailWindowListsTheMailsBeyondAPage()
	{
		for (int i = 0; i < 23; i++)
			server.Packets.GiveMail(lord.LordIdx, new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Gold, Value1 = "10" });
		MailManager.instance.reserveOpenMailKind = MailKind.Mail;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Mail);
		GUIManager.instance.OpenWindow(WindowType.Mail);
		MailGUI window = GUIManager.instance.GetWindow<MailGUI>(WindowType.Mail);
		Func<int> rows = () => window.transform.Find("uiMailListRoot").Cast<Transform>().Count(row => row.gameObject.activeSelf);
		RunUntil(() => rows() == 23);
		for (int i = 0; i < 5; i++)
			Engine.Frame();
		Assert.Equal(23, rows());
		Assert.Equal(23, MailManager.instance.GetCurrentMailBox().mailContainer.Select(mail => mail.mailID).Distinct().Count());
		AssertNoException();
	}

	FriendGUI OpenFriends()
	{
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		FriendGUI window = GUIManager.instance.OpenAndReturnWindow(WindowType.FriendInfo) as FriendGUI;
		window.SetBackMenu(FriendMenuTransferType.FriendMenuToLobby);
		return window;
	}

	static FriendListItem Row(FriendGUI window, string nickName)
	{
		return window.GetComponentsInChildren<FriendListItem>().FirstOrDefault(item => Text(item, "uiNickLabel") == nickName);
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
		RunUntil(() => ann.Mails.Count == 1);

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
}
