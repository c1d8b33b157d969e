using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Lobby jobs behind the key: the mailbox (a reward mail read, every mail read) and friends (found
// by nick, asked, accepted by the other lord, listed, removed), each through the client's own
// managers and Send methods against the server stand-in.
public class LobbyMailFriendTests : IDisposable
{
	readonly GameServer.Server server = new GameServer.Server();
	readonly GameServer.Account lord;
	readonly System.IO.StringWriter log = new System.IO.StringWriter();

	// Logged in behind the key as NetworkTests does: the server's own LOGIN answer gives the lord,
	// the access code and the session key that the client's OnLogin would set.
	public LobbyMailFriendTests()
	{
		Engine.Reset();
		Engine.LogOutput = log;
		server.Start(0);
		NetworkDefine.urlGameServer = server.Url;
		lord = server.Packets.Accounts.Create("site-lord", "Lord", server.Packets.NewAccount);
		SceneFile.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes", "TitleScene.json"));

		JsonNode login = Login("site-lord", "client-login-code");
		string serverCode = (string)login["server_code"];
		SetStatic(typeof(SecureDataManager), "authKey", GameServer.SessionKey.Md5Hex("client-login-code" + serverCode).Substring(0, 32));
		SetStatic(typeof(SecureDataManager), "authIV", GameServer.SessionKey.Md5Hex(serverCode + "client-login-code").Substring(0, 16));
		SetYelshoiDefault(false);
		NetworkManager.instance.SetAuth((long)login["lord_idx"], (string)login["access_code"]);
		LordUserManager.instance.lordData.lordID = lord.LordIdx;

		// The string table as its data-table bundle gives it (the project ships no tables).
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "stringtable_cn", false);
		AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes("{ \"stringtable_cn\": { \"type\": \"StringTableManager\", \"fields\": { \"_data\": [] } } }"));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AssetBundleManager.instance, new object[] { path, bundle });
		ResourceManager.ClearLoadedAssetBundles();
		SetStatic(typeof(StringTableManager), "_instance", null);

		// The managers are process-wide singletons: start from empty boxes and lists.
		((System.Collections.IDictionary)typeof(MailManager).GetField("_mailBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MailManager.instance)).Clear();
		FriendManager.instance.Clear();

		// The lobby's scene, and the lord's info as OnGetMyInfo takes it after login.
		SceneFile.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes", "GameScene.json"));
		Engine.Frame();
		JsonNode myInfo = JsonNode.Parse(server.Packets.Answer("{\"CMD\":\"GET_MY_INFO\",\"lord_idx\":" + lord.LordIdx + ",\"access_code\":\"" + (string)login["access_code"] + "\"}"));
		LordUserManager.instance.UpdateServerData(UtilFunc.JsonDeserialize<LordInfo>(myInfo["my_info"].ToJsonString()));
	}

	public void Dispose()
	{
		server.Dispose();
		SetYelshoiDefault(true);
		SetStatic(typeof(StringTableManager), "_instance", null);
		Engine.Reset();
		Engine.LogOutput = Console.Out;
	}

	JsonNode Login(string siteUser, string loginCode)
	{
		return JsonNode.Parse(server.Packets.Answer("{\"CMD\":\"LOGIN\",\"site_user_id\":\"" + siteUser + "\",\"login_code\":\"" + loginCode + "\"}"));
	}

	static void SetStatic(Type type, string name, object value)
	{
		type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	static void SetYelshoiDefault(bool isDefault)
	{
		Type yelshoi = typeof(NetworkManager).Assembly.GetType("NetworkYelshoi");
		object instance = yelshoi.GetProperty("instance").GetValue(null);
		yelshoi.GetField("isUserDefaultYelshoi", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance, isDefault);
	}

	void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Engine.Frame();
			System.Threading.Thread.Sleep(5);
		}
		Assert.True(done(), "no answer; log:\n" + log);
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
		JsonNode otherLogin = Login("site-other", "other-login-code");
		server.Packets.Answer("{\"CMD\":\"ACCEPT_FRIEND\",\"lord_idx\":" + other.LordIdx + ",\"access_code\":\"" + (string)otherLogin["access_code"] +
			"\",\"friend_idx\":" + lord.LordIdx + ",\"accept\":true}");

		Assert.True(NetworkManager.instance.SendGetFriendList());
		RunUntil(() => FriendManager.instance.GetFriend(FriendType.Game, other.LordIdx) != null);
		Assert.Equal("Other", FriendManager.instance.GetFriend(FriendType.Game, other.LordIdx).nickName);

		Assert.True(NetworkManager.instance.SendRemoveFriend(other.LordIdx, other.LordIdx));
		RunUntil(() => FriendManager.instance.GetCount(FriendType.Game) == 0);
		Assert.Empty(other.Friends);
	}
}
