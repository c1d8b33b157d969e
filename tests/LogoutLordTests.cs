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
		HandEmptyTables(false);
		base.Dispose();
	}

	// The tables the login chain, the lobby and the option window read (the chain's with no rows).
	void HandLoginTables()
	{
		NetworkDefine.urlChatServer = server.ChatUrl;
		NetworkDefine.urlShopServer = server.Url;
		HandDecryptedBundle("creaturedata_cn", "CreatureDataManager", "{ \"_creatureId\": 1, \"_baseHp\": 100, \"_levelType\": 2, \"_graphicPrefeb\": \"Unit\" }, { \"_creatureId\": 2, \"_baseHp\": 100, \"_levelType\": 2, \"_graphicPrefeb\": \"Unit\" }");
		HandDecryptedBundle("learnskilltable_cn", "LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		HandDecryptedBundle("voicepatch_cn", "VoicePatchManager", "{ \"_id\": 1, \"_chineseCn\": 0 }");
		HandEmptyTables(true);
	}

	// The lord's hero as OnGetMyCreatureInfo adds it (it keeps its answer under the hidden key first).
	static void AddHero(GameServer.Account account, string code)
	{
		GameServer.Creature hero = account.Creatures.FirstOrDefault(c => c.Code == code);
		if (hero == null)
			account.Creatures.Add(hero = new GameServer.Creature { Idx = 5000 + account.Creatures.Count + account.LordIdx, Code = code });
		InventoryCreatureManager.instance.AddOwnedCreature(new InventoryCreatureData(new CreatureInfo { crs_idx = hero.Idx, crs_code = hero.Code, crs_level = 1, grade = 1 }, LordType.PlayerLocal));
	}

	// The lord logs in (the handshake's answer taken as OnLogin takes it) and the login chain, from
	// its GET_MY_INFO, fills the lord and opens the lobby.
	void LogInAndEnterTheLobby(GameServer.Account account, string code)
	{
		LogIn(account.SiteUserId, "login-" + account.LordIdx);
		AddHero(account, code);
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

	// A line sent from the chat popup comes back to its tab.
	static string SendChatLine(string line)
	{
		GUIManager.instance.OpenWindow(WindowType.Chatting);
		ChattingPopupGUI chat = GUIManager.instance.GetWindow<ChattingPopupGUI>(WindowType.Chatting);
		chat.transform.Find("uiInputText").GetComponent<UIInput>().value = line;
		Assert.True(UICamera.Click(chat.transform.Find("uiSendButton").gameObject));
		UILabel text = chat.transform.Find("uiChatText").GetComponent<UILabel>();
		for (int i = 0; i < 300 && !text.text.Contains(line); i++)
		{
			Engine.Frame();
			System.Threading.Thread.Sleep(5);
		}
		// Lines of a second socket come a moment after the first's.
		for (int i = 0; i < 20; i++, Engine.Frame())
			System.Threading.Thread.Sleep(5);
		string shown = text.text;
		GUIManager.instance.CloseWindow(WindowType.Chatting);
		return shown;
	}

	// The lord logs out through the option window: the chat socket closes and his goods, heroes and
	// tutorial clears go. Another lord logs in and holds only his own, his chat line shows once;
	// he logs out and in again and gets his tutorial clears again without an error.
	[Fact]
	public void LogoutThroughTheOptionWindowAndLoginAgainHoldOnlyThatLordsData()
	{
		HandLoginTables();
		lord.Gold = 4321;
		GameServer.Account other = server.Packets.Accounts.Create("site-other", "Other", server.Packets.NewAccount);
		other.Gold = 777;
		other.Level = 20;
		other.ClearTutorials.Add(((int)TutorialNumbering.UseLordSkill).ToString());
		LogInAndEnterTheLobby(lord, "1");
		Assert.Equal(4321, LordUserManager.instance.lordUser.gold);
		Assert.True(WaitForChat());

		LogOutThroughTheOptionWindow();
		Assert.False(NetworkManager.instance.isReadyChatting());
		Assert.Equal(GameSceneType.Title, GameApp.instance.gameSceneType);
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.Equal(0, InventoryCreatureManager.instance.count);
		Assert.Equal(0, LordUserManager.instance.lordUser.gold);

		LogInAndEnterTheLobby(other, "2");
		Assert.Equal(777, LordUserManager.instance.lordUser.gold);
		Assert.Equal(other.LordIdx, LordUserManager.instance.lordData.lordID);
		Assert.Equal(2, Assert.Single(InventoryCreatureManager.instance.items).dataId);
		Assert.True(TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseLordSkill));
		Assert.True(WaitForChat());
		string shown = SendChatLine("Hello once");
		Assert.True(shown.Split('\n').Count(l => l.Contains("Hello once")) == 1, shown + log);

		LogOutThroughTheOptionWindow();
		LogInAndEnterTheLobby(other, "2");
		Assert.Single(InventoryCreatureManager.instance.items);
		Assert.True(TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseLordSkill));
		// The lobby's boxes, each closed (the next shows): none tells of a tutorial cleared twice.
		MessageBoxGUI message = MessageBoxManager.instance.messageBox;
		for (int i = 0; i < 20 && message.isOpened; i++, Engine.Frame())
		{
			Assert.DoesNotContain("Error Same Tutorial", message.transform.Find("uiDesc").GetComponent<UILabel>().text);
			message.CloseWindow();
		}
	}

	// The chat joins its channel once the lobby is entered.
	bool WaitForChat()
	{
		RunUntil(() => NetworkManager.instance.isReadyChatting() && GameConfig.instance.chattingChannel != -1);
		return true;
	}
}
