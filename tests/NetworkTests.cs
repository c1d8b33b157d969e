using System;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The network under all jobs: a request goes out through the client's own Send method under the session key, the
// server stand-in answers it and the client's handler applies the answer or reports its error.
public class NetworkTests : IDisposable
{
	const int MaxFrames = 1000;

	readonly GameServer.Server server = new GameServer.Server();
	readonly GameServer.Account lord;
	readonly System.IO.StringWriter log = new System.IO.StringWriter();

	// Logged in behind the key: the server opens the session through its own LOGIN handling, and
	// the client gets what its OnLogin would set from that answer (lord, access code, session key).
	public NetworkTests()
	{
		Engine.Reset();
		Engine.LogOutput = log;
		server.Start(0);
		NetworkDefine.urlGameServer = server.Url;
		lord = server.Packets.Accounts.Create("site-lord", "Lord", server.Packets.NewAccount);
		// No mail of an earlier test's server (whose numbers this one gives again) stays in the boxes.
		((System.Collections.IDictionary)typeof(MailManager).GetField("_mailBoxes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MailManager.instance)).Clear();

		// The title scene holds the network manager, the packet lock, the UI the message box goes under.
		SceneFile.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes", "TitleScene.json"));

		const string loginCode = "client-login-code";
		JsonNode login = JsonNode.Parse(server.Packets.Answer("{\"CMD\":\"LOGIN\",\"site_user_id\":\"site-lord\",\"login_code\":\"" + loginCode + "\"}"));
		string serverCode = (string)login["server_code"];
		SetStatic(typeof(SecureDataManager), "authKey", GameServer.SessionKey.Md5Hex(loginCode + serverCode).Substring(0, 32));
		SetStatic(typeof(SecureDataManager), "authIV", GameServer.SessionKey.Md5Hex(serverCode + loginCode).Substring(0, 16));
		SetYelshoiDefault(false);
		NetworkManager.instance.SetAuth((long)login["lord_idx"], (string)login["access_code"]);
		LordUserManager.instance.lordData.lordID = lord.LordIdx;
		LordUserManager.instance.lordUser.nickName = (string)login["nick_name"];

		// The string table as its data-table bundle gives it (the project ships no tables).
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "stringtable_cn", false);
		AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes("{ \"stringtable_cn\": { \"type\": \"StringTableManager\", \"fields\": { \"_data\": [ " +
			"{ \"_id\": 28711, \"_text\": \"No lord of that name\" }, { \"_id\": 29273, \"_text\": \"Packet error\" } ] } } }"));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AssetBundleManager.instance, new object[] { path, bundle });
		ResourceManager.ClearLoadedAssetBundles();
		SetStatic(typeof(StringTableManager), "_instance", null);
	}

	public void Dispose()
	{
		server.Dispose();
		SetYelshoiDefault(true);
		SetStatic(typeof(StringTableManager), "_instance", null);
		Engine.Reset();
		Engine.LogOutput = Console.Out;
	}

	static void SetStatic(Type type, string name, object value)
	{
		type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	// NetworkYelshoi (internal) encrypts under the session key once its default key is off.
	static void SetYelshoiDefault(bool isDefault)
	{
		Type yelshoi = typeof(NetworkManager).Assembly.GetType("NetworkYelshoi");
		object instance = yelshoi.GetProperty("instance").GetValue(null);
		yelshoi.GetField("isUserDefaultYelshoi", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance, isDefault);
	}

	static string MessageText()
	{
		object desc = typeof(MessageBoxGUI).GetField("uiDesc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MessageBoxManager.instance.messageBox);
		return ((UILabel)desc).text;
	}

	// Runs frames until the condition holds, at most MaxFrames (a few ms apart, for the chat socket's thread).
	void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < MaxFrames && !done(); i++)
		{
			Engine.Frame();
			System.Threading.Thread.Sleep(5);
		}
		Assert.True(done(), "no answer within " + MaxFrames + " frames; log:\n" + log);
	}

	[Fact]
	public void MailListAnswerFillsTheMailBox()
	{
		GameServer.Mail mail = new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = 2, Value1 = "500", FromNick = "Operator" };
		server.Packets.GiveMail(lord.LordIdx, mail);

		Assert.True(NetworkManager.instance.SendGetMailList(MailKind.Mail, 0, 20));
		RunUntil(() => MailManager.instance.GetMailBox(MailKind.Mail).GetMail(mail.Idx) != null);

		MailInfo info = MailManager.instance.GetMailBox(MailKind.Mail).GetMail(mail.Idx);
		Assert.Equal("500", info[0]);
	}

	[Fact]
	public void UnknownNickIsReportedInTheMessageBox()
	{
		Assert.True(NetworkManager.instance.SendSearchFriend("Nobody"));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);

		Assert.Equal("No lord of that name", MessageText());
		Assert.False(PacketLockManager.instance.IsLock("REQ_SEARCH_FRIEND"));
	}

	// A request under a key the server no longer holds (the lord logged in again elsewhere) gets an
	// answer the client can't read: reported as a packet error, nothing applied.
	[Fact]
	public void AnswerUnderAnotherKeyIsReportedAsPacketError()
	{
		server.Packets.Answer("{\"CMD\":\"LOGIN\",\"site_user_id\":\"site-lord\",\"login_code\":\"other-device\"}");
		GameServer.Mail mail = new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = 2, Value1 = "500" };
		server.Packets.GiveMail(lord.LordIdx, mail);

		Assert.True(NetworkManager.instance.SendGetMailList(MailKind.Mail, 0, 20));
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);

		Assert.Equal("Packet error", MessageText());
		Assert.Null(MailManager.instance.GetMailBox(MailKind.Mail).GetMail(mail.Idx));
	}
}
