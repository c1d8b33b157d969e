using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// Job 33 (options): a setting changed on its option page as the player does, applied and saved, and
// read back at the next start.
public class OptionTests : IDisposable
{
	public OptionTests()
	{
		GuiTests.LoadGameScene();
		GameConfig.instance.optoinSoundBGM = 1;
	}

	public void Dispose()
	{
		GameConfig.instance.optoinSoundBGM = 1;
		GuiTests.UnloadStringTable();
		Engine.Reset();
	}

	// The pause menu of a dungeon: its option tab turns the music off; the music stops, the choice is
	// saved, and the config of the next start reads it back.
	[Fact]
	public void MusicTurnedOffInThePauseOptionsStopsAndStaysOffAtTheNextStart()
	{
		BattleTests.HandTable("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1, \"_regionId\": 1, \"_miNo\": 1 }");
		BattleTests.HandTable("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 1, \"_regionType\": 0 }");
		DungeonManager.instance.SetCurrentDungeon(1);
		SoundManager.PlayBGM(SoundSceneType.Lobby);
		AudioSource music = SoundManager.instance.gameObject.audio;
		Assert.True(music.isPlaying);

		// The pause menu as the union windows make it on its Create event (in a dungeon's scene).
		GUIManager.instance.CreateGUI<PauseInGameGUI>(WindowType.PauseInGameGUI, GUIManager.instance.uiAnchor.transform);
		GUIManager.instance.OpenWindow(WindowType.PauseInGameGUI);
		Transform pause = GUIManager.instance.GetWindow(WindowType.PauseInGameGUI).transform;
		Assert.True(UICamera.Click(pause.Find("TabOption").gameObject));
		Engine.Frame();
		Assert.True(pause.Find("Graphics/Toggles/BGMOn").GetComponent<UIToggle>().value);
		Assert.True(UICamera.Click(pause.Find("Graphics/Toggles/BGMOff").gameObject));

		Assert.False(music.isPlaying);
		GameConfig nextStart = (GameConfig)Activator.CreateInstance(typeof(GameConfig), true);
		Assert.Equal(0, nextStart.optoinSoundBGM);
	}

	// Job 2 (voice patch) from the options' misc tab: the voice download checks the voice data against
	// the patch stand-in, which finds the voice folder's data current; the patch window reports it up to date and goes.
	[Fact]
	public void VoiceDownloadOnTheMiscTabReportsTheVoiceUpToDate()
	{
		// The string table again, with the line the patch window shows (the scene loaded an empty one).
		System.IO.File.WriteAllText(ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "stringtable_cn", false),
			"{ \"stringtable_cn\": { \"type\": \"StringTableManager\", \"fields\": { \"_data\": [ { \"_id\": 8805, \"_text\": \"Voice data up to date\" } ] } } }");
		AssetBundleManager.instance.UnloadAssetBundles();
		ResourceManager.ClearLoadedAssetBundles();
		typeof(StringTableManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		BattleTests.HandTable("voicepatch_cn", "VoicePatchManager", "{ \"_id\": 1, \"_chineseCn\": 0 }");
		System.IO.Directory.CreateDirectory(Global.defaultDataPath + "/VoiceResources/");
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.Option, null));
		Transform option = GUIManager.instance.GetWindow(WindowType.Option).transform;
		Assert.True(UICamera.Click(option.Find("TabMisc").gameObject));
		Transform misc = option.Find("Misc");
		Assert.True(UICamera.Click(misc.Find("uiVoiceLanguageDownloadButton").gameObject));
		VoicePatchGUI patch = GUIManager.instance.GetWindow<VoicePatchGUI>(WindowType.VoicePatchGUI);
		Assert.True(patch.isOpened);

		MessageBoxGUI message = MessageBoxManager.instance.messageBox;
		for (int i = 0; i < 30 && !message.isOpened; i++)
			Engine.Frame();
		Assert.Equal("Voice data up to date", message.transform.Find("uiDesc").GetComponent<UILabel>().text);
		Assert.False(patch.isOpened);
	}

	// A voice folder with no pack yet: the download is asked and taken, and its version is recorded where
	// the game reads it, so the pack counts installed and the language chosen stays when the options refresh.
	[Fact]
	public void VoiceDownloadTakenCountsThePackInstalledAndKeepsTheLanguage()
	{
		BattleTests.HandTable("voicepatch_cn", "VoicePatchManager", "{ \"_id\": 1, \"_chineseCn\": 12 }");
		if (System.IO.Directory.Exists(Global.defaultDataPath + "/VoiceResources/"))
			System.IO.Directory.Delete(Global.defaultDataPath + "/VoiceResources/", true);
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.Option, null));
		Transform option = GUIManager.instance.GetWindow(WindowType.Option).transform;
		Assert.True(UICamera.Click(option.Find("TabMisc").gameObject));
		Assert.True(UICamera.Click(option.Find("Misc/uiVoiceLanguageDownloadButton").gameObject));
		VoicePatchGUI patch = GUIManager.instance.GetWindow<VoicePatchGUI>(WindowType.VoicePatchGUI);
		MessageBoxGUI message = MessageBoxManager.instance.messageBox;
		for (int i = 0; i < 30 && !message.isOpened; i++)
			Engine.Frame();
		Assert.True(UICamera.Click(message.transform.Find("uiOKButton").gameObject));
		for (int i = 0; i < 30 && patch.isOpened; i++)
			Engine.Frame();

		Assert.False(patch.isOpened);
		VoiceLanguageManager.instance.RefreshData();
		Assert.Equal(0, VoiceLanguageManager.instance.GetPatchSize(VoiceLanguageType.Chinese_CN));
		Assert.False(VoiceLanguageManager.instance.IsFirstDownload(VoiceLanguageType.Chinese_CN));
		Assert.Equal(VoiceLanguageType.Chinese_CN, VoiceLanguageManager.currentVoiceLanguageType);
	}
}

// Job 33 (options) in the lobby behind the key: the option window's tabs, its coupon menu (shown only
// while the server opens it) and the misc tab's logout, through the window's buttons.
public class OptionLobbyTests : LobbySession
{
	readonly string shopServer = NetworkDefine.urlShopServer;

	public override void Dispose()
	{
		NetworkDefine.urlShopServer = shopServer;
		SetStatic(typeof(VoicePatchManager), "_instance", null);
		base.Dispose();
	}

	// The option window opened by the lobby's option menu (its misc tab reads the voice packs' table).
	Transform OpenOption()
	{
		HandDecryptedBundle("voicepatch_cn", "VoicePatchManager", "{ \"_id\": 1, \"_chineseCn\": 0 }");
		SetStatic(typeof(VoicePatchManager), "_instance", null);
		SettledLobby();
		Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.Option, null));
		return GUIManager.instance.GetWindow(WindowType.Option).transform;
	}

	// With no coupon the misc tab hides the coupon row; once there is one, the code typed in the
	// coupon popup sends its mail, and the same code again is refused.
	[Fact]
	public void CouponMenuOfTheMiscTabSendsItsMailOnce()
	{
		NetworkDefine.urlShopServer = server.Url;
		Transform option = OpenOption();
		Transform misc = option.Find("Misc"), row = misc.Find("CouponRow");
		Assert.True(option.Find("General").gameObject.activeSelf);
		Assert.False(misc.gameObject.activeSelf);
		Assert.True(UICamera.Click(option.Find("TabMisc").gameObject));
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_COUPON_OPEN_INFO"));
		Assert.False(option.Find("General").gameObject.activeSelf);
		Assert.False(row.gameObject.activeSelf);

		server.Packets.Coupons["SPRING"] = new GameServer.Mail { Kind = (int)MailKind.Mail, ItemType = (int)ServerResourceType.Gold, Value1 = "1000" };
		Assert.True(UICamera.Click(option.Find("TabGeneral").gameObject));
		Assert.True(UICamera.Click(option.Find("TabMisc").gameObject));
		RunUntil(() => row.gameObject.activeSelf);
		MessageBoxGUI message = MessageBoxManager.instance.messageBox;
		for (int i = 0; i < 2; i++)
		{
			Assert.True(UICamera.Click(row.Find("uiCouponButton").gameObject));
			OptionCouponPopupGUI coupon = GUIManager.instance.GetWindow<OptionCouponPopupGUI>(WindowType.CouponGUI);
			coupon.transform.Find("uiCodeInput").GetComponent<UIInput>().value = "SPRING";
			Assert.True(UICamera.Click(coupon.transform.Find("uiOkButton").gameObject));
			RunUntil(() => message.isOpened);
			Assert.True(UICamera.Click(message.transform.Find("uiOKButton").gameObject));
		}
		Assert.Contains("[USE_COUPON_CN] error ERROR_COUPON_ALREAD_USED", log.ToString());
		Assert.Single(lord.Mails);
		AssertNoException();
	}

	// The misc tab's logout, once cancelled in its question and then confirmed: the session ends and
	// only the title is open, no lobby window left (the PvP record it drops reads the mastery table).
	[Fact]
	public void LogoutFromTheMiscTabLeavesOnlyTheTitleOpen()
	{
		Table("MasteryDataManager", "");
		Transform option = OpenOption();
		MessageBoxGUI message = MessageBoxManager.instance.messageBox;
		Assert.True(UICamera.Click(option.Find("TabMisc").gameObject));
		RunUntil(() => !PacketLockManager.instance.IsLock("GET_COUPON_OPEN_INFO"));
		GameObject logout = option.Find("Misc/uiLogoutButton").gameObject;

		Assert.True(UICamera.Click(logout));
		RunUntil(() => message.isOpened);
		Assert.True(UICamera.Click(message.transform.Find("uiCancelButton").gameObject));
		Assert.True(GUIManager.instance.IsOpen(WindowType.Option));
		Assert.True(UICamera.Click(logout));
		RunUntil(() => message.isOpened);
		Assert.True(UICamera.Click(message.transform.Find("uiOKButton").gameObject));
		RunUntil(() => !PacketLockManager.instance.IsLock("LOGOUT"));

		Assert.True(GUIManager.instance.IsOpen(WindowType.Title));
		foreach (WindowType type in Enum.GetValues(typeof(WindowType)))
			Assert.True(type == WindowType.Title || type == WindowType.WidgetGUIPrefabs || !GUIManager.instance.IsOpen(type), type + " is open");
		Assert.Equal(GameSceneType.Title, GameApp.instance.gameSceneType);
		Assert.False(log.ToString().Contains("[Exception]"), log.ToString());
	}
}
