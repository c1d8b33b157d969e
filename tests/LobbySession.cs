using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The lobby behind the key, shared by the lobby tests: the server stand-in runs, the lord is logged
// in with the session key the handshake gives (the server's own LOGIN answer), the lobby's scene is
// loaded and the lord's info is taken as OnGetMyInfo takes it after login.
public abstract class LobbySession : IDisposable
{
	protected readonly GameServer.Server server = new GameServer.Server();
	protected readonly GameServer.Account lord;
	protected readonly System.IO.StringWriter log = new System.IO.StringWriter();
	protected readonly string accessCode;

	protected LobbySession()
	{
		Engine.Reset();
		BattleTests.Forget();
		Engine.LogOutput = log;
		server.Start(0);
		NetworkDefine.urlGameServer = server.Url;
		lord = server.Packets.Accounts.Create("site-lord", "Lord", server.Packets.NewAccount);
		SceneFile.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes", "TitleScene.json"));

		JsonNode login = LogIn("site-lord", "client-login-code");
		accessCode = (string)login["access_code"];
		LordUserManager.instance.lordData.lordID = lord.LordIdx;

		// The string table as its data-table bundle gives it (the project ships no tables).
		HandDecryptedBundle("stringtable_cn", "StringTableManager", "");
		SetStatic(typeof(StringTableManager), "_instance", null);
		// The lord skills' tables that a battle's lord skill button reads: none to learn.
		foreach (string table in LordSkillTables)
			BattleTests.HandTable(table.ToLowerInvariant() + "_cn", table + "Manager", "");

		ClearManagers();

		// The lobby's scene, and the lord's info as OnGetMyInfo takes it after login.
		SceneFile.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes", "GameScene.json"));
		JsonNode myInfo = Answer(lord, "GET_MY_INFO", "");
		LordUserManager.instance.UpdateServerData(UtilFunc.JsonDeserialize<LordInfo>(myInfo["my_info"].ToJsonString()));
		// The stamina as the login's UPDATE_STAMINA_TIME answer sets it (OnUpdateStaminaTime, whose login chain is left out).
		JsonNode stamina = Answer(lord, "UPDATE_STAMINA_TIME", "");
		LordUser lordUser = LordUserManager.instance.lordUser;
		lordUser.leftTimeUpdateStamina = (int)stamina["left_seconds"];
		lordUser.SetStamina((int)stamina["left_stamina"], (int)stamina["max_stamina"]);
		// The scheduler's clocks as login and OnGetMyInfo start them (a day to the next midnight).
		GameScheduler.instance.StartSchduling();
		GameScheduler.instance.SetLeftTimeToUTCMidnight(DateTime.UtcNow);
		GameScheduler.instance.leftTimeToUpdateDailyData = (int)GameScheduler.instance.leftTimeToUTCMidnight;
		GameScheduler.instance.leftTimeToMidnightInULT = (int)GameScheduler.instance.leftTimeToUTCMidnight;
		Engine.Frame();
	}

	static readonly string[] LordSkillTables = { "ActiveData", "ActiveSkillValue", "MonsterFirstTurn" };

	// The tables the main lobby's opening and closing read (its menus, banners and package popups), with no rows.
	protected static readonly string[] LobbyTables = { "ShopSuggestionTableManager", "PackagePopUpTableManager", "SideMenuControlManager", "OnlineRewardManager", "PackageEventControlManager", "CostumeDataManager" };

	// The shop tables the shop list answer fills (the client's own are the decrypted bundles).
	protected static readonly string[] ShopTables =
	{
		"shopdata_cn ShopDataManager", "shopcontentsdata_cn ShopContentsDataManager", "packagedata_cn PackageDataManager",
		"packageeventcontrol_cn PackageEventControlManager", "packagepopuptable_cn PackagePopUpTableManager",
		"shopsuggestiontable_cn ShopSuggestionTableManager", "shoplisttable_cn ShopListTableManager", "cashpricetable_cn CashPriceTableManager",
		"mileagereward_cn MileageRewardManager",
	};

	// The shop tables as the shop list's answer leaves them (none), the game in the lobby's scene.
	protected static void HandShopTables()
	{
		foreach (string table in ShopTables)
			HandDecryptedBundle(table.Split(' ')[0], table.Split(' ')[1], "");
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
	}

	// The lobby's tables handed, for a test that goes through the lobby's menus; forgotten again at the end.
	protected void HandLobbyTables()
	{
		foreach (string table in LobbyTables)
		{
			HandDecryptedBundle(table.Substring(0, table.Length - "Manager".Length).ToLowerInvariant() + "_cn", table, "");
			SetStatic(typeof(GameRule).Assembly.GetType(table), "_instance", null);
		}
	}

	// The managers are process-wide singletons: each test class empties those it reads.
	protected virtual void ClearManagers()
	{
	}

	// The lord's heroes, equipment, items, runes, soul gear and attack teams on the client, emptied.
	protected static void ClearInventories()
	{
		InventoryCreatureManager.instance.Clear();
		InventoryEquipmentManager.instance.Clear();
		InventoryItemManager.instance.Clear();
		InventoryRuneManager.instance.Clear();
		InventorySoulGearManager.instance.Clear();
		AttackTeamManager.instance.Clear();
	}

	// The tables a test handed with Table, dropped when it ends.
	static readonly System.Collections.Generic.List<Type> handedTables = new System.Collections.Generic.List<Type>();

	// A table (its manager's type name) handed in decrypted with these rows; dropped after the test.
	protected static void Table(string type, string rows)
	{
		HandDecryptedBundle(type.Substring(0, type.Length - "Manager".Length).ToLowerInvariant() + "_cn", type, rows);
		Type manager = typeof(GameRule).Assembly.GetType(type);
		SetStatic(manager, "_instance", null);
		handedTables.Add(manager);
	}

	// The tables a lord's creatures (and an opponent's) are built with: creature 1's, with its level and skill rows; the
	// rest and the tables named here with no rows (a table handed before keeps the rows it was handed with).
	protected static void HandCreatureTables(params string[] emptyTables)
	{
		Table("MasteryDataManager", "");
		Table("CreatureDataManager", "{ \"_creatureId\": 1, \"_baseHp\": 100, \"_levelType\": 2, \"_skill0\": -1, \"_graphicPrefeb\": \"Unit\" }");
		Table("LevelTable1Manager", "{ \"_level\": 1 }");
		Table("LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0, \"_skill1\": true }");
		foreach (string table in new[] { "GradeRewardManager", "SkillLevelTableManager", "EquipSetBonusTableManager", "ExpeditionPartTableManager" }.Concat(emptyTables))
			Table(table, "");
	}

	// Creatures of an account; the lord's are also the client's, as its creature list gives them.
	protected long[] GiveCreatures(GameServer.Account account, int count)
	{
		for (int i = 0; i < count; i++)
			account.Creatures.Add(new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" });
		if (account == lord)
			foreach (JsonNode info in Answer(lord, "GET_MY_CREATURE_INFO", "")["creatures"].AsArray())
				if (!InventoryCreatureManager.instance.HasItem((long)info["crs_idx"]))
					InventoryCreatureManager.instance.AddOwnedCreature(new InventoryCreatureData(UtilFunc.JsonDeserialize<CreatureInfo>(info.ToJsonString()), LordType.PlayerLocal));
		return account.Creatures.Select(c => c.Idx).ToArray();
	}

	// Another lord of this PvP score, with a defense team of four creatures.
	protected GameServer.Account Rival(string name, int score)
	{
		GameServer.Account rival = server.Packets.Accounts.Create("site-" + name, name, server.Packets.NewAccount);
		rival.PvpScore = score;
		Answer(rival, "SET_DEFENSE_TEAM_PVP", "\"pvp_defense_teams\":[" + string.Join(",", GiveCreatures(rival, 4)) + "]");
		return rival;
	}

	// The master of another lord's guild of this name (KnightsMaster's Knights).
	protected GameServer.Account Master(string guild)
	{
		GameServer.Account master = server.Packets.Accounts.Create("site-" + guild, guild + "Master", server.Packets.NewAccount);
		Assert.Equal(0, (int)Answer(master, "REQ_ESTABLISH_GUILD", "\"guild_name\":\"" + guild + "\"")["ERROR"]);
		return master;
	}

	// Another lord's guild, Knights, which the lord is a member of: its master.
	protected GameServer.Account GuildMaster()
	{
		GameServer.Account master = Master("Knights");
		server.Packets.GuildOf(master.LordIdx).Members.Add(lord.LordIdx);
		return master;
	}

	// The lobby's guild button: the window for the lord's place in a guild opens.
	protected T OpenGuild<T>(WindowType type) where T : WindowGUI
	{
		GuildSystemManager.instance.OpenGuildMenu(GuildMenuOpenType.GuildOpen);
		RunUntil(() => GUIManager.instance.IsOpen(type));
		return GUIManager.instance.GetWindow(type) as T;
	}

	// The shown rows of this kind in a window.
	protected static T[] Items<T>(Component window) where T : Component
	{
		return window.GetComponentsInChildren<T>().Where(item => item.gameObject.activeInHierarchy).ToArray();
	}

	// The server's refusal, told in the message box, which is closed.
	protected void AssertRefused()
	{
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		MessageBoxManager.instance.messageBox.CloseWindow();
	}

	// The PvP lobby, opened by the main lobby's PvP button (the game in the lobby's scene), and one of its buttons pressed.
	protected void PressInPvpLobby(string button)
	{
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		Click(SettledLobby(), "uiButtonPVP");
		PVPLobbyGUI pvpLobby = GUIManager.instance.GetWindow(WindowType.PVPLobby) as PVPLobbyGUI;
		Assert.True(pvpLobby.isOpened);
		Assert.True(UICamera.Click(Field<Component>(pvpLobby, button).gameObject));
	}

	// The guild raid region's list, as the guild lobby's raid button opens it (the lord a member of a guild).
	protected DungeonListMenuGUI OpenGuildRaidList()
	{
		Click(OpenGuild<GuildLobbyGUI>(WindowType.GuildLobbyGUI), "uiGuildRaidButton");
		DungeonListMenuGUI list = GUIManager.instance.GetWindow(WindowType.DungeonList) as DungeonListMenuGUI;
		Assert.True(list.isOpened);
		return list;
	}

	// The settled lobby, the dungeon that opens its equipment menu cleared (as the server's clear list gives it).
	protected MainLobbyGUI LobbyWithTheEquipmentMenu()
	{
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = GameRule.GetDungeonIDAsOpenMenu(MenuLockType.EquipSet).ToString("x"), ClearCount = 1 });
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet));
		return SettledLobby();
	}

	// The equipment menu, as the lobby's equipment button opens it.
	protected EquipmentMenuGUI OpenEquipmentMenu()
	{
		Click(LobbyWithTheEquipmentMenu(), "uiButtonEquipMenu");
		EquipmentMenuGUI menu = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		Assert.True(menu.isOpened);
		return menu;
	}

	// Region 256's dungeons 1 and 2 in a route, 5 stamina a run, on the battles' map, the region and dungeon 1 with no day
	// limit (255); with the route and dungeon of the bridge region 274, which the world choice reads, and the route of the
	// first coocoo dungeon (a bundle handed twice keeps its first). Dungeons 1 and 2 are missions (_miNo 1) of main mission 0,
	// which the lord has cleared (as the login's clear list gives it), so the entry check lets them in.
	protected static void HandRegion256()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1, \"_regionId\": 256, \"_miNo\": 1, \"_costStamina\": 5, \"_joinLimit\": 255, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }, "
			+ "{ \"_dgId\": 2, \"_regionId\": 256, \"_miNo\": 1, \"_costStamina\": 5, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }, { \"_dgId\": 5, \"_regionId\": 274, \"_miNo\": 1 }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 256, \"_regionType\": 0, \"_useNo\": 255 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_routeId\": 1, \"_regionId\": 256, \"_dgId\": 1, \"_predgId\": -1, \"_nextdgId\": 2 }, { \"_routeId\": 2, \"_regionId\": 256, \"_dgId\": 2, \"_predgId\": 1 }, "
			+ "{ \"_routeId\": 3, \"_regionId\": 274, \"_dgId\": 5, \"_predgId\": 4 }, { \"_routeId\": 0, \"_regionId\": 1792, \"_dgId\": 3, \"_predgId\": 2, \"_nextdgId\": 4 }");
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = "0", clear_cnt = 1 });
	}

	// The main lobby, as the login's end opens it: its Battle, the world conquest, the first continent's world map, region 256
	// (HandRegion256) and its dungeon's detail (0: the first).
	protected static void OpenDungeonFromTheLobby(int dungeon)
	{
		GameApp.instance.EnterLobby();
		Click(WindowType.MainLobby, "uiOwnerButtonMenuOnOff/OwnerMenu/uiButtonWorldMap");
		Click(WindowType.WorldLobby, "uiWorldConquerButton");
		Click(WindowType.WorldChoiceLobby, "uiS1WorldmapButton");
		Click(WindowType.DungeonWorldMap, "uiScrollView/Region256");
		Click(WindowType.WorldDungeonList, "uiDungeon" + dungeon);
		Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonInfo));
	}

	// The lord has cleared the dungeons that open these menus (as the login's clear list gives them).
	protected static void OpenMenus(params MenuLockType[] menus)
	{
		foreach (MenuLockType menu in menus)
			DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = GameRule.GetDungeonIDAsOpenMenu(menu).ToString("X"), clear_cnt = 1 });
	}

	// The lord has cleared the dungeon that opens the world boss and the lobby's requests brought the running cycle: the
	// main lobby shows the shortcut, whose tap opens the world boss lobby. The raid's dungeon (the cycle's a1) of the world
	// boss region (type 12) is handed.
	protected GameObject EnterTheWorldBossLobby()
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 161, \"_regionId\": 12, \"_miNo\": 1, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 12, \"_regionType\": 12 }");
		OpenMenus(MenuLockType.WorldBossDungeon);
		Assert.True(NetworkManager.instance.SendGetWorldBossInfo());
		RunUntil(() => WorldBossRaidManager.instance.isOpenWorldBoss());
		SettledLobby();
		Click(WindowType.MainLobby, "uiButtonWorldBossLobbyShortCut");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.WorldBossLobby));
		return GUIManager.instance.GetWindow(WindowType.WorldBossLobby).gameObject;
	}

	// A field of a window or manager, at any access level.
	protected static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
	}

	public virtual void Dispose()
	{
		foreach (Type table in handedTables)
			SetStatic(table, "_instance", null);
		handedTables.Clear();
		server.Dispose();
		if (stageHanded >= 0)
		{
			CreatureKindManager.instance.Clear();
			TutorialManager.instance.UITutorialClearInfomation();
		}
		SetYelshoiDefault(true);
		SetStatic(typeof(StringTableManager), "_instance", null);
		foreach (string table in LordSkillTables)
			SetStatic(typeof(GameStage).Assembly.GetType(table + "Manager"), "_instance", null);
		foreach (string table in LobbyTables)
			SetStatic(typeof(GameRule).Assembly.GetType(table), "_instance", null);
		ResourceManager.ClearLoadedAssetBundles();
		// The regions' clear records are built anew from the region handed.
		typeof(DungeonManager).GetField("_regionClears", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(DungeonManager.instance, null);
		// A shop opener's one-shot handler waits for a shop list answer that a popup opened without the list never brings: it
		// goes with the engine's windows, not to a later test's shop.
		typeof(EventGenerator).GetField("OnShopOpenComplete", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(EventGenerator.instance, null);
		Engine.Reset();
		Engine.LogOutput = Console.Out;
	}

	protected JsonNode Login(string siteUser, string loginCode)
	{
		return JsonNode.Parse(server.Packets.Answer("{\"CMD\":\"LOGIN\",\"site_user_id\":\"" + siteUser + "\",\"login_code\":\"" + loginCode + "\"}"));
	}

	// A login of the sign-in account's lord: the client takes the session key (made as MakeYelshoi
	// makes it) and the access code the handshake gives.
	protected JsonNode LogIn(string siteUser, string loginCode)
	{
		JsonNode login = Login(siteUser, loginCode);
		string serverCode = (string)login["server_code"];
		SetStatic(typeof(SecureDataManager), "authKey", GameServer.SessionKey.Md5Hex(loginCode + serverCode).Substring(0, 32));
		SetStatic(typeof(SecureDataManager), "authIV", GameServer.SessionKey.Md5Hex(serverCode + loginCode).Substring(0, 16));
		SetYelshoiDefault(false);
		NetworkManager.instance.SetAuth((long)login["lord_idx"], (string)login["access_code"]);
		return login;
	}

	// A request of another lord's device (or of this one, outside the client): the server's plain answer.
	// fields is the rest of the JSON body, e.g. "\"friend_idx\":5".
	protected JsonNode Answer(GameServer.Account account, string cmd, string fields)
	{
		string code = account == lord ? accessCode : (string)Login(account.SiteUserId, "other-" + account.LordIdx)["access_code"];
		return JsonNode.Parse(server.Packets.Answer("{\"CMD\":\"" + cmd + "\",\"lord_idx\":" + account.LordIdx + ",\"access_code\":\"" + code + "\"" + (fields.Length > 0 ? "," + fields : "") + "}"));
	}

	protected static void SetStatic(Type type, string name, object value)
	{
		type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	static void SetYelshoiDefault(bool isDefault)
	{
		Type yelshoi = typeof(NetworkManager).Assembly.GetType("NetworkYelshoi");
		object instance = yelshoi.GetProperty("instance").GetValue(null);
		yelshoi.GetField("isUserDefaultYelshoi", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance, isDefault);
	}

	// The decrypted data-table bundle, as AssetBundleManager would hold it (decryption needs the hidden key).
	// rows: the table's rows as JSON objects of their serialized fields, comma separated.
	protected static void HandDecryptedBundle(string table, string type, string rows)
	{
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", table, false);
		AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes(
			"{ \"" + table + "\": { \"type\": \"" + type + "\", \"fields\": { \"_data\": [ " + rows + " ] } } }"));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AssetBundleManager.instance, new object[] { path, bundle });
		ResourceManager.ClearLoadedAssetBundles();
		// The regions' clear records are built anew from the region handed.
		typeof(DungeonManager).GetField("_regionClears", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(DungeonManager.instance, null);
	}

	// The string table's rows (the session's, handed with none, is replaced).
	protected static void HandStrings(string rows)
	{
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "stringtable_cn", false);
		System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		int index = ((System.Collections.Generic.List<string>)typeof(AssetBundleManager).GetField("bundleNames", field).GetValue(AssetBundleManager.instance)).IndexOf(path);
		((System.Collections.Generic.List<AssetBundle>)typeof(AssetBundleManager).GetField("bundles", field).GetValue(AssetBundleManager.instance))[index] = AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes(
			"{ \"stringtable_cn\": { \"type\": \"StringTableManager\", \"fields\": { \"_data\": [ " + rows + " ] } } }"));
		ResourceManager.ClearLoadedAssetBundles();
		SetStatic(typeof(StringTableManager), "_instance", null);
	}

	// Every data table the login chain reads, as its decrypted bundle with no rows (the tables a
	// manager names "<name>_cn" after its class); the managers load them again.
	protected static void HandEmptyTables(bool hand)
	{
		foreach (Type type in typeof(GameApp).Assembly.GetTypes())
		{
			if (!type.IsSubclassOf(typeof(ScriptableObject)) || !type.Name.EndsWith("Manager") || type == typeof(StringTableManager))
				continue;
			if (hand)
				HandDecryptedBundle(type.Name.Substring(0, type.Name.Length - 7).ToLowerInvariant() + "_cn", type.Name, "");
			foreach (FieldInfo instance in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
				if (instance.FieldType == type)
					instance.SetValue(null, null);
		}
	}

	// The login's last request (GET_MY_INFO) brings the lord's record, its batch his clears, and the lobby opens.
	protected void LogInToTheLobby()
	{
		HandLoginTables();
		AddHero(lord, "1");
		GameApp.instance.InitializeGame();
		GUIManager.instance.OpenWindow(WindowType.Title);
		Assert.True(NetworkManager.instance.SendGetMyInfo());
		RunUntil(() => GameApp.instance.gameSceneType == GameSceneType.Lobby);
	}

	// The lord logs out (the sign-in service's logout) and in again the same day, and the lobby opens anew.
	protected void LogInAgain()
	{
		HandLoginTables();
		NetworkManager.instance.OnTSILogOut(string.Empty);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.Title) && !PacketLockManager.instance.IsLock("LOGOUT"));
		LogIn(lord.SiteUserId, "login-again");
		AddHero(lord, "1");
		Assert.True(NetworkManager.instance.SendGetMyInfo());
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.MainLobby));
	}

	// The tables the login chain, the lobby and the option window read (the chain's with no rows).
	protected void HandLoginTables()
	{
		// The chat server's, and the server list (no shop server in it) makes the game server the shop server.
		NetworkDefine.urlChatServer = server.ChatUrl;
		NetworkDefine.urlShopServer = server.Url;
		HandDecryptedBundle("creaturedata_cn", "CreatureDataManager", "{ \"_creatureId\": 1, \"_baseHp\": 100, \"_levelType\": 2, \"_graphicPrefeb\": \"Unit\" }, { \"_creatureId\": 2, \"_baseHp\": 100, \"_levelType\": 2, \"_graphicPrefeb\": \"Unit\" }");
		HandDecryptedBundle("learnskilltable_cn", "LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		HandEmptyTables(true);
	}

	// The lord's hero as OnGetMyCreatureInfo adds it (it keeps its answer under the hidden key first).
	protected void AddHero(GameServer.Account account, string code)
	{
		GameServer.Creature hero = account.Creatures.FirstOrDefault(c => c.Code == code);
		if (hero == null)
			account.Creatures.Add(hero = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = code });
		InventoryCreatureManager.instance.AddOwnedCreature(new InventoryCreatureData(new CreatureInfo { crs_idx = hero.Idx, crs_code = hero.Code, crs_level = 1, grade = 1 }, LordType.PlayerLocal));
	}

	// Where the log stood once the lobby settled.
	protected int logMark;

	// The main lobby, its tables handed, opened once its own requests are answered (those behind the key fail
	// there, not in the window under test) and the notices they raise are closed; the log's mark set.
	protected MainLobbyGUI SettledLobby()
	{
		HandLobbyTables();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
		for (int quiet = 0, i = 0; quiet < 10 && i < 400; i++)
		{
			int logged = log.ToString().Length;
			Engine.Frame();
			System.Threading.Thread.Sleep(5);
			quiet = log.ToString().Length == logged ? quiet + 1 : 0;
		}
		for (int i = 0; i < 10 && MessageBoxManager.instance.messageBox.isOpened; i++, Engine.Frame())
			MessageBoxManager.instance.messageBox.CloseWindow();
		logMark = log.ToString().Length;
		return GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
	}

	// No exception logged since the lobby settled.
	protected void AssertNoException()
	{
		string logged = log.ToString().Substring(logMark);
		Assert.True(!logged.Contains("[Exception]"), logged);
	}

	// Runs frames until the client's handler has applied the server's answer.
	protected void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Engine.Frame();
			System.Threading.Thread.Sleep(5);
		}
		Assert.True(done(), "no answer; log:\n" + log);
	}

	// The tables a mode's start, its loading screen and its result read: its dungeon and region (no day limit, 255) and route
	// (with the first coocoo dungeon's) handed first, as a bundle handed twice keeps its first, then the battle's map (job
	// 12's) and tables; the loading screen shows creature 1. The dungeon is a mission (_miNo 1) of its main mission (its
	// code's last digit 0), which the lord has cleared, so the entry check lets it in.
	protected void HandStage(int dungeon, int region, int regionType)
	{
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + dungeon + ", \"_regionId\": " + region + ", \"_miNo\": 1, \"_joinLimit\": 255, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }");
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": " + region + ", \"_regionType\": " + regionType + ", \"_useNo\": 255 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_regionId\": 1792, \"_dgId\": 3, \"_predgId\": 2 }, { \"_routeId\": 1, \"_regionId\": " + region + ", \"_dgId\": " + dungeon + ", \"_predgId\": -1 }");
		BattleTests.HandBattle(BattleTests.Rows, 10, 100, 40, 5, region);
		foreach (string table in new[] { "Comment", "SetItemTable", "EquipTable" })
			BattleTests.HandTable(table.ToLowerInvariant() + "_cn", table + "Manager", "");
		CreatureKindManager.instance.Clear();
		CreatureKindManager.instance.playerCreatureKindContainer.Add(new CreatureKind(1, CreatureDataManager.GetData(1)));
		// A lord who reaches these modes has used his lord skill in the first dungeons' tutorial.
		if (!TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.UseLordSkill))
			TutorialManager.instance.SetTutorialClear(TutorialNumbering.UseLordSkill);
		DungeonManager.instance.AddDungeonClear(new ClearStageInfo { dg_code = (dungeon & ~0xF).ToString("X"), clear_cnt = 1 });
		stageHanded = log.ToString().Length;
	}

	// Opens the region's dungeon list by the opener the player presses and its first dungeon's detail window (of the
	// region's kind): the guild raid's (1024) by the guild lobby's raid button (OpenGuildRaidList), the event tower's (14)
	// by the lobby's move to it (a side menu's or a banner's), the nightmare's lobby (11, its menu open) and the ticket's
	// (13) by the world lobby's buttons, which the main lobby's Battle opens.
	protected void OpenTheDetailFromTheList(int region, WindowType detail)
	{
		if (region != 1024 && !GUIManager.instance.IsOpen(WindowType.MainLobby))
			SettledLobby();
		if (region == 11)
			OpenMenus(MenuLockType.NightmareDungeon);
		if (region == 1024)
			OpenGuildRaidList();
		else if (region == 14)
			Assert.True(GameRule.MoveToMenuFromMainLobby(MoveToMenuType.EventTowerDungeonLobby, null));
		else
		{
			Click(WindowType.MainLobby, "uiOwnerButtonMenuOnOff/OwnerMenu/uiButtonWorldMap");
			Click(WindowType.WorldLobby, region == 11 ? "uiNightmareButton" : "uiTicketDungeonButton");
		}
		Click(region == 11 ? WindowType.NightmareLobby : WindowType.DungeonList, "uiDungeon0");
		Assert.True(GUIManager.instance.IsOpen(detail));
	}

	// Nightmare dungeon 0xB01 (2 nightmare stamina a game, no entry limit of its own), whose route leads to 0xB02, of a
	// nightmare region (type 11) with 3 entries a day; the lord, of 3 nightmare stamina (5 at most) and his record as the
	// login's GET_MY_INFO gives it, has cleared the dungeon's main mission (0xB00) and the dungeons named, as the clear list
	// gives them.
	protected void HandNightmareDungeon(params string[] cleared)
	{
		string dungeon = ", \"_regionId\": 11, \"_miNo\": 1, \"_costStamina\": 2, \"_joinLimit\": 255, \"_mapPrefeb\": \"" + BattleTests.Dungeon + "\" }";
		HandDecryptedBundle("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": " + 0xB01 + dungeon + ", { \"_dgId\": " + 0xB02 + dungeon);
		HandDecryptedBundle("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 11, \"_regionType\": 11, \"_useNo\": 3 }");
		HandDecryptedBundle("routedata_cn", "RouteDataManager", "{ \"_regionId\": 1792, \"_dgId\": 3, \"_predgId\": 2 }, { \"_routeId\": 1, \"_regionId\": 11, \"_dgId\": " + 0xB01 + ", \"_predgId\": -1, \"_nextdgId\": " + 0xB02 + " }");
		HandStage(0xB01, 11, 11);
		server.Packets.DungeonStamina["B01"] = 2;
		lord.NightmareStamina = 3;
		lord.MaxNightmareStamina = 5;
		LordUserManager.instance.UpdateServerData(UtilFunc.JsonDeserialize<LordInfo>(Answer(lord, "GET_MY_INFO", "")["my_info"].ToJsonString()));
		foreach (string code in cleared.Concat(new[] { "B00" }))
			lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = code, ClearCount = 1, Nightmare = true });
		// In the lobby's scene, where the answer is not taken as the login's (whose no-hero box would stay on the back key).
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => DungeonManager.instance.isClearDungeon(0xB00));
	}

	// Ticket dungeon 0xD01 of the ticket region (13), 5 stamina a game, whose ticket (TicketDataManager) is ticket 5: the
	// lord holds its ticket mails (one by default), the oldest of his mails.
	protected void HandTicketDungeon(int tickets = 1)
	{
		HandStage(0xD01, 13, 13);
		HandDecryptedBundle("ticketdata_cn", "TicketDataManager", "{ \"_id\": 5, \"_dgId\": " + 0xD01 + " }");
		server.Packets.DungeonStamina["D01"] = 5;
		for (int i = 0; i < tickets; i++)
			lord.Mails.Add(new GameServer.Mail { Idx = server.Packets.Accounts.NextIdx(), ItemType = (int)ServerResourceType.TicketDungeonTicket, TypeValue = "5" });
	}

	// The defense's detail: the world lobby's library in the sky (its menu open) opens the defense list, whose dragon lair
	// button opens its region's list, whose first dungeon opens the detail.
	protected void OpenTheDefenseDetail()
	{
		OpenMenus(MenuLockType.Guild);
		PressInWorldLobby("uiLibraryInTheSkyButton");
		Click(WindowType.DefenseList, "uiDragonLairButton");
		Click(WindowType.DungeonList, "uiDungeon0");
	}

	// The detail opened from its region's list, and its Enter pressed.
	protected void EnterFromTheList(int region, WindowType detail)
	{
		OpenTheDetailFromTheList(region, detail);
		Click(detail, "uiEnterButton");
	}

	// The mail window's rows shown.
	protected static System.Collections.Generic.List<GameObject> MailRows(MailGUI window)
	{
		System.Collections.Generic.List<GameObject> rows = new System.Collections.Generic.List<GameObject>();
		foreach (Transform row in window.transform.Find("uiMailListRoot"))
		{
			if (row.gameObject.activeSelf)
				rows.Add(row.gameObject);
		}
		return rows;
	}

	// The main lobby's Battle opens the world lobby, whose button is pressed.
	protected void PressInWorldLobby(string button)
	{
		GameApp.instance.SetGameSceneType(GameSceneType.Lobby);
		SettledLobby();
		Click(WindowType.MainLobby, "uiOwnerButtonMenuOnOff/OwnerMenu/uiButtonWorldMap");
		Click(WindowType.WorldLobby, button);
	}

	// The hero's window as a tap in the lobby's hero list opens it, on its detail page.
	protected HeroInfoMenuGUISeason2 HeroWindow(long idx)
	{
		Click(SettledLobby(), "uiButtonCreatureInfo");
		Assert.True(UICamera.Click((GUIManager.instance.GetWindow(WindowType.InventoryCreature) as InventoryBaseGUI).GetPortraitAtId(idx).gameObject));
		Engine.Frame();
		return GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUISeason2;
	}

	// The event tower's dungeon 0xE01 entered from its list, the helper picked, its stage loaded.
	protected void EnterTheEventTower()
	{
		HandStage(0xE01, 14, 14);
		server.Packets.DungeonStamina["E01"] = 5;
		EnterFromTheList(14, WindowType.DungeonInfo);
		ConfirmTheHelperPick();
		RunUntilStage(GameStageType.TowerOfGodEventDungeon);
	}

	// The first start's answer opens the helper pick, whose confirm sends the mode's second start.
	protected void ConfirmTheHelperPick()
	{
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Click(WindowType.InventoryCreatureSmall, "uiConfirmButton");
	}

	protected static void Click(WindowType window, string path)
	{
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow(window).transform.Find(path).gameObject));
	}

	protected static string Label(WindowType window, string path)
	{
		return GUIManager.instance.GetWindow(window).transform.Find(path).GetComponent<UILabel>().text;
	}

	// A window's button (its field, a widget or an object; else its path under the window), tapped, and the frame it acts in.
	protected static void Click(object window, string button)
	{
		FieldInfo info = window.GetType().GetField(button, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
		object field = info != null ? info.GetValue(window) : ((Component)window).transform.Find(button).gameObject;
		Assert.True(UICamera.Click(field is Component ? ((Component)field).gameObject : (GameObject)field), button);
		Engine.Frame();
	}

	// Where the log stood when the stage was handed (-1: not handed).
	int stageHanded = -1;

	// The stage a mode's start loads through the loading screen: its map in, of the stage type its region gives,
	// the loading screen gone, the battle's menu and lord skill windows up, and no exception logged since the stage was handed.
	protected void RunUntilStage(GameStageType stageType)
	{
		RunUntil(() => GameStage.instance != null && GameStage.currentMap != null && !GUIManager.instance.isLoading);
		Assert.Equal(stageType, GameStage.instance.stageType);
		Assert.True(GUIManager.instance.IsOpen(WindowType.MenuButtonGUI) && GUIManager.instance.IsOpen(WindowType.LordSkillGUI));
		string logged = log.ToString().Substring(stageHanded);
		Assert.True(!logged.Contains("[Exception]"), logged);
	}
}
