using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 11-13 as a player runs them: a normal dungeon entered from the main lobby's Battle button through the
// windows' own buttons, its stage loaded by the loading screen, played to a win with the picked helper swapped in
// (and the member back after him), restarted from the result window and won, the result window's next dungeon played
// and lost, and the result window's Exit back to the region's list, whose way leads home.
public class DungeonLoopTests : LobbySession
{
	protected override void ClearManagers()
	{
		BattleTests.Forget();
		CreatureKindManager.instance.Clear();
		FriendManager.instance.Clear(FriendType.Game);
		FriendManager.instance.Clear(FriendType.DungeonRecommendMercenary);
	}

	public override void Dispose()
	{
		base.Dispose();
		ClearManagers();
	}

	internal static void HandLobbyTables()
	{
		foreach (string table in new[] { "Comment", "SetItemTable", "EquipTable", "MonsterFirstTurn", "SideMenuControl", "OnlineReward", "ShopSuggestionTable", "PackagePopUpTable", "PackageEventControl", "CostumeData" })
		{
			BattleTests.HandTable(table.ToLowerInvariant() + "_cn", table + "Manager", "");
			typeof(GameStage).Assembly.GetType(table + "Manager").GetProperty("instance").GetValue(null);
		}
	}

	// The windows open, in the order of their types.
	static List<WindowType> OpenWindows()
	{
		List<WindowType> open = new List<WindowType>();
		foreach (WindowType type in System.Enum.GetValues(typeof(WindowType)))
			if (GUIManager.instance.IsOpen(type) && !open.Contains(type))
				open.Add(type);
		return open;
	}

	// Nothing of a battle left after its stage went: no unit and no unit's HUD.
	static void AssertNoBattleLeft()
	{
		Assert.DoesNotContain(Engine.SceneObjects(), o => o.GetComponent<Character>() != null || o.GetComponent<BaseHUDGUI>() != null);
	}

	// The stamina recharge in the operators' shop table, which the shop list gives the client.
	const string StaminaRecharge = "{ \"shop_code\": \"100001\", \"category\": 10, \"item_category\": 0, \"item_code\": \"0\", \"count\": 20, \"gamecash_price\": 35, "
		+ "\"package_code\": \"0\", \"item_code_price\": \"0\", \"price_code\": \"0\", \"shop_name\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"], \"shop_desc\": [\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\"] }";

	// The stage the loading screen loads (in place of the one before): once its map is in, the start
	// script's monster (on the top row, or out of reach in a turn on the bottom one) and member come.
	Character[] SpawnWhenLoaded(InventoryCreatureData memberItem, GameStage before, int monsterRow)
	{
		RunUntil(() => GameStage.instance != null && GameStage.instance != before && GameStage.currentMap != null && !GameStage.instance.isStartGame);
		// A frame of the loading: the missions start (the kill mission counts the monsters spawned after it).
		Engine.Frame();
		GameMap map = GameStage.currentMap;
		Character monster = GameStage.instance.SpawnObject(StageObjectType.Monster, 9, map.GetMapTileOnTheMap(2, monsterRow, 4), DirectionType.Left, isJoinCamp: true);
		Character member = GameStage.instance.SpawnObject(StageObjectType.Player, 1, map.GetMapTileOnTheMap(2, 0, 0), DirectionType.Right, characterItem: memberItem, isJoinCamp: true);
		// The loading screen wakes the stage; the start script's event starts the battle.
		RunUntil(() => !GUIManager.instance.isLoading);
		GameStage.instance.ActionEventNextGameEvent();
		RunUntil(() => GameStage.instance.isStartGame);
		return new[] { member, monster };
	}

	// The lord's creature, his attack team's member, as the login lists it; region 256's two dungeons in a route, with their
	// missions; the tables of what the loading screen, the battle and the lobby show, loaded as the login loads them (the way
	// home unloads the bundles).
	InventoryCreatureData HandMemberAndRegion256()
	{
		GameServer.Creature creature = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" };
		lord.Creatures.Add(creature);
		lord.AttackTeams = new long[] { creature.Idx, -1, -1, -1, -1 };
		HandRegion256();
		HandDecryptedBundle("missiondata_cn", "MissionDataManager", "{ \"_missionId\": 1, \"_missionType\": \"kill\", \"_missionTarget\": \"-1\", \"_turnlimit\": 10 }, { \"_missionId\": 2, \"_missionType\": \"kill\", \"_missionTarget\": \"-1\", \"_turnlimit\": 1 }");
		BattleTests.HandBattle(BattleTests.Rows, 1, 100, 15, 5, 256);
		JsonNode owned = Answer(lord, "GET_MY_CREATURE_INFO", "")["creatures"][0];
		InventoryCreatureData memberItem = new InventoryCreatureData(UtilFunc.JsonDeserialize<CreatureInfo>(owned.ToJsonString()), LordType.PlayerLocal);
		InventoryCreatureManager.instance.AddOwnedCreature(memberItem);
		HandLobbyTables();
		CreatureKindManager.instance.playerCreatureKindContainer.Add(new CreatureKind(1, CreatureDataManager.GetData(1)));
		server.Packets.DungeonStamina["1"] = 5;
		server.Packets.DungeonStamina["2"] = 5;
		return memberItem;
	}

	[Fact]
	public void NormalDungeonFromTheWorldMapWonWithTheHelperRestartedNextLostAndLeftForHome()
	{
		// The stamina's refill time, as the login asks it (before the tutorial table, which would start the new lord's tutorial).
		NetworkManager.instance.SendUpdateStaminaTime();
		RunUntil(() => !PacketLockManager.instance.IsLock("UPDATE_STAMINA_TIME"));
		// Another lord, who lends his creature to the lords he is recommended to.
		GameServer.Account helper = server.Packets.Accounts.Create("site-helper", "Helper", server.Packets.NewAccount);
		helper.Creatures.Add(new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" });
		InventoryCreatureData memberItem = HandMemberAndRegion256();
		GameServer.Creature creature = lord.Creatures[0];
		// The tutorial dungeon 101020 cleared, as the login's clear list gives it: the helper's swap is open.
		lord.ClearStages.Add(new GameServer.ClearStage { DungeonCode = "101020", ClearCount = 1 });
		Assert.True(NetworkManager.instance.SendGetClearStage());
		RunUntil(() => DungeonManager.instance.isClearDungeon(1052704, false));
		log.GetStringBuilder().Clear();
		int gold = LordUserManager.instance.lordUser.gold;

		// The main lobby, as the login's end opens it.
		GameApp.instance.EnterLobby();
		List<WindowType> lobby = OpenWindows();
		Assert.Contains(WindowType.MainLobby, lobby);

		// The main lobby's Battle, the world conquest, the first continent's world map, region 256, its first
		// dungeon, Enter: the start's answer opens the helper pick.
		Click(WindowType.MainLobby, "uiOwnerButtonMenuOnOff/OwnerMenu/uiButtonWorldMap");
		Click(WindowType.WorldLobby, "uiWorldConquerButton");
		Click(WindowType.WorldChoiceLobby, "uiS1WorldmapButton");
		Click(WindowType.DungeonWorldMap, "uiScrollView/Region256");
		Click(WindowType.WorldDungeonList, "uiDungeon0");
		// The dungeon's detail over the region's list on the world map, under its top bar.
		List<WindowType> wayIn = OpenWindows();
		Assert.Equal(new List<WindowType> { WindowType.Blind, WindowType.LordInfo, WindowType.WidgetGUIPrefabs, WindowType.DungeonWorldMap, WindowType.WorldDungeonList, WindowType.DungeonInfo }, wayIn);
		Click(WindowType.DungeonInfo, "uiEnterButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Assert.Equal(lord.Game.Key, LordUserManager.instance.lordUser.dungeonKey);

		// The helper picked, another lord the start recommends: the second start hires his lent creature, the stamina
		// is spent and the stage loads.
		Transform helpers = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall).transform.Find("uiIconRoot");
		Assert.Equal(1, helpers.childCount);
		Assert.True(UICamera.Click(helpers.GetChild(0).gameObject));
		Click(WindowType.InventoryCreatureSmall, "uiConfirmButton");
		RunUntil(() => BattleManager.instance.tagManager.friendData != null);
		Assert.Equal(helper.LordIdx, BattleManager.instance.tagManager.friendData.info.friend_idx);
		Assert.Equal(helper.Creatures[0].Idx, BattleManager.instance.tagManager.mercenaryCreatureData.instanceId);
		Character[] sides = SpawnWhenLoaded(memberItem, null, 0);
		// The helper's tag panel is up; the lobby's windows closed with the move into the dungeon.
		Assert.Contains(WindowType.FriendChangeGUI, OpenWindows());
		// On the member's turn the panel's swap puts the helper on the map in his place, and the turn is the helper's.
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>());
		Click(WindowType.FriendChangeGUI, "changeButton");
		Character hired = GameStage.instance.currentMember;
		Assert.True(BattleManager.instance.tagManager.IsMercenaryCharacter(hired));
		Assert.Same(sides[0], BattleManager.instance.tagManager.tagOuttedOriginalCharacter);
		// (The member's HUD goes off the map with him.)
		Assert.False(sides[0].assets.hud.gameObject.activeInHierarchy);
		Assert.Equal(hired, GameStage.currentMap.GetMapTileOnTheMap(2, 0, 0).character);
		RunUntil(() => hired.states.IsEqualState<HandleInputState>());
		((Player)hired).SetAutoPlay(true);
		Assert.DoesNotContain(WindowType.InventoryCreatureSmall, OpenWindows());
		Assert.DoesNotContain(WindowType.DungeonInfo, OpenWindows());
		// The spent stamina is the server's, and its refill counts down.
		Assert.Equal(lord.Stamina, LordUserManager.instance.lordUser.stamina);
		Assert.True(LordUserManager.instance.lordUser.leftTimeUpdateStamina > 0);
		// The helper fights his two turns in the member's place (the monster hits him, he hits it) and leaves: the member comes
		// back in his place. On his next turn he waits for input, his action buttons up, and by hand ends his turn; the
		// monster's turn comes, and on his next turn, on auto, he kills it.
		RunUntil(() => hired.DropOut);
		Assert.True(hired.stats.hp < hired.stats.maxHp);
		Assert.True(sides[1].stats.hp < sides[1].stats.maxHp);
		int turn = GameStage.instance.currentTurnNo;
		RunUntil(() => GameStage.instance.currentTurnNo > turn && sides[0].states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		Assert.Same(sides[0], GameStage.instance.currentMember);
		Click(WindowType.ActionButtonGUI, "uiEndTurnButton");
		RunUntil(() => GameStage.instance.currentCamp.campType == GameCampType.Opponent0);
		RunUntil(() => GameStage.instance.currentCamp.campType == GameCampType.Player0 && sides[0].states.IsEqualState<HandleInputState>());
		((Player)sides[0]).SetAutoPlay(true);
		RunUntil(() => sides[1].stats.IsDead());
		Assert.Same(sides[0], GameStage.instance.currentMember);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));

		// The result window shows the server's gold and first clear; the hero has the exp it gave.
		Transform result = GUIManager.instance.GetWindow(WindowType.DungeonResult).transform;
		int goldGiven = LordUserManager.instance.lordUser.gold - gold;
		Assert.Equal(server.Packets.DungeonReward.Gold + server.Packets.DungeonReward.GoldPerKill, goldGiven);
		Assert.Equal(goldGiven.ToString(), result.Find("uiGoldLabel").GetComponent<UILabel>().text);
		Assert.True(result.Find("uiFirstClearReward").gameObject.activeSelf);
		Assert.Equal(creature.Exp, memberItem.exp);

		// Restart: the start and the helper pick again (none picked: no tag panel), the new stage in place of the old one, won again.
		GameStage won = GameStage.instance;
		Click(WindowType.DungeonResult, "uiRestartButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Click(WindowType.InventoryCreatureSmall, "uiConfirmButton");
		((Player)SpawnWhenLoaded(memberItem, won, 0)[0]).SetAutoPlay(true);
		Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonResult) || GUIManager.instance.IsOpen(WindowType.FriendChangeGUI));
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));

		// Next: the stage goes and the next dungeon's detail opens the way the player came to the first, under the top bar;
		// nothing of the battle is left. The detail's Back shows the list, whose second dungeon opens the detail again.
		Click(WindowType.DungeonResult, "uiNextDungeonButton");
		RunUntil(() => GameStage.instance == null && GUIManager.instance.IsOpen(WindowType.DungeonInfo));
		Assert.Equal(2, DungeonManager.instance.curDungeonId);
		Assert.Equal(wayIn, OpenWindows());
		AssertNoBattleLeft();
		Click(WindowType.DungeonInfo, "uiBackButton");
		Assert.Equal(wayIn.GetRange(0, 5), OpenWindows());
		Click(WindowType.WorldDungeonList, "uiDungeon1");
		Assert.Equal(wayIn, OpenWindows());
		// Its Enter plays the next dungeon, a loss (the monster out of reach in the one turn) and its result (a loss gives no gold).
		// (The map's bundles, which the way to the lobby unloaded, as the loading finds them.)
		BattleTests.HandMap(BattleTests.Rows);
		Click(WindowType.DungeonInfo, "uiEnterButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Click(WindowType.InventoryCreatureSmall, "uiConfirmButton");
		((Player)SpawnWhenLoaded(memberItem, null, 2)[0]).SetAutoPlay(true);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.Equal(GameLoseType.TurnOver, LordUserManager.instance.dungeonClientReward.loseType);
		result = GUIManager.instance.GetWindow(WindowType.DungeonResult).transform;
		Assert.Equal("0", result.Find("uiGoldLabel").GetComponent<UILabel>().text);

		// Restart with less stamina than the dungeon costs offers the recharge; Exit leaves it with the stage and opens the
		// region's list the way the player came, under the top bar, nothing of the battle left. The list's Back shows the
		// world map; the region's list opened again, the top bar's Home goes home from it.
		lord.Stamina = 2;
		NetworkManager.instance.SendUpdateStaminaTime();
		RunUntil(() => LordUserManager.instance.lordUser.stamina == 2);
		BattleTests.HandTable("shopdata_cn", "ShopDataManager", "");
		ShopDataManager.instance.SetShopData(new List<ShopInfo> { UtilFunc.JsonDeserialize<ShopInfo>(StaminaRecharge) });
		Click(WindowType.DungeonResult, "uiRestartButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		Click(WindowType.DungeonResult, "uiExitButton");
		RunUntil(() => GameStage.instance == null && GUIManager.instance.IsOpen(WindowType.WorldDungeonList));
		Assert.Equal(wayIn.GetRange(0, 5), OpenWindows());
		AssertNoBattleLeft();
		Click(WindowType.WorldDungeonList, "uiBackButton");
		Assert.Equal(wayIn.GetRange(0, 4), OpenWindows());
		Click(WindowType.DungeonWorldMap, "uiScrollView/Region256");
		Click(WindowType.LordInfo, "uiHomeButton");
		// (The offer the restart made started no game.)
		Assert.Null(lord.Game);
		Assert.Equal(GameSceneType.Lobby, GameApp.instance.gameSceneType);
		// Only the windows of the lobby are open, as before its Battle: none of the way to the dungeons.
		Assert.Equal(lobby, OpenWindows());
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// A game the result's Restart starts plays as one entered from the list: after a win, its menu opens the pause
	// window; given up there (quit, OK), the next Restart's game plays its turns calling nothing of the given-up one.
	[Fact]
	public void RestartedGameOpensThePauseWindowAndAGivenUpGameRestartsAnew()
	{
		InventoryCreatureData memberItem = HandMemberAndRegion256();
		log.GetStringBuilder().Clear();

		// The dungeon entered from its list and won.
		OpenDungeonFromTheLobby(0);
		Click(WindowType.DungeonInfo, "uiEnterButton");
		ConfirmTheHelperPick();
		((Player)SpawnWhenLoaded(memberItem, null, 0)[0]).SetAutoPlay(true);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));

		// Restarted: on the member's turn the menu opens the pause window, whose quit, OK, gives the game up.
		GameStage won = GameStage.instance;
		Click(WindowType.DungeonResult, "uiRestartButton");
		ConfirmTheHelperPick();
		Character member = SpawnWhenLoaded(memberItem, won, 0)[0];
		RunUntil(() => member.states.IsEqualState<HandleInputState>());
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI).uiMenuButton.gameObject));
		Assert.True(GUIManager.instance.IsOpen(WindowType.PauseInGameGUI));
		Click(GUIManager.instance.GetWindow(WindowType.PauseInGameGUI), "uiGameQuitButton");
		Click(MessageBoxManager.instance.messageBox, "uiOKButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));

		// Restarted again: its member's turns on auto pass to a win, nothing of the given-up game's member called.
		GameStage givenUp = GameStage.instance;
		Click(WindowType.DungeonResult, "uiRestartButton");
		ConfirmTheHelperPick();
		((Player)SpawnWhenLoaded(memberItem, givenUp, 0)[0]).SetAutoPlay(true);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// A tutorial step on the awakening skill's button (phase 10 of its script data) puts the tutorial's circle button in
	// for it as the steps on the other skills' buttons do, and the step waits for the button.
	[Fact]
	public void TutorialStepOnTheAwakeningSkillsButtonWaitsOnTheCircleButton()
	{
		TutorialGUIManager tutorialGui = GUIManager.instance.tutorialGUIManager;
		IDictionary guiObjects = (IDictionary)typeof(TutorialGUIManager).GetField("guiObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tutorialGui);
		GameObject circle = new GameObject("MarkCircle");
		circle.transform.parent = tutorialGui.transform;
		circle.SetActive(false);
		guiObjects[TutorialGUIRes.MarkCircle] = circle;
		log.GetStringBuilder().Clear();
		TutorialButtonEventAction step = new GameObject("Step").AddComponent<TutorialButtonEventAction>();
		step.SelfSetupData("TutorialButtonEventAction", "0", "Sequential", ((int)TutorialActionBtnPhase.SkillAwakening).ToString());
		try
		{
			// Its start (a frame), then its event runs it.
			Engine.Frame();
			step.ExecuteAction();
			Engine.Frame();
			Engine.Frame();
			Assert.DoesNotContain("[Exception]", log.ToString());
			Assert.NotNull(circle.GetComponent<TutorialEventButton>());
			Assert.True(step.IsEqual(EventAction.ExcutionMode.Running));
		}
		finally
		{
			step.OnSkipEventScript();
			TutorialManager.instance.SetStopPushButton(false);
			guiObjects.Remove(TutorialGUIRes.MarkCircle);
			Object.Destroy(circle);
		}
	}

	// A map whose tile has its ground named in two parts ("Ground_01"; the missing prefab stands in by TempRes): the map
	// loads, the ground on its tile.
	[Fact]
	public void MapWithAGroundNamedInTwoPartsLoads()
	{
		BattleTests.HandDungeon(BattleTests.Rows);
		BattleTests.HandPrefab(ResourceManager.PathOfTileComponentPrefabs[3] + "/", "TempRes", "{ \"type\": \"tk2dSprite\" }");
		const string dungeon = "Dungeon_T_02";
		DungeonMissionType subject = (DungeonMissionType)1;
		// The map file of one tile, with no tile sprite and the ground named.
		System.IO.MemoryStream ms = new System.IO.MemoryStream();
		System.IO.BinaryWriter w = new System.IO.BinaryWriter(ms);
		w.Write(dungeon);
		w.Write(0f); w.Write(0f); w.Write(1f); w.Write(1f);
		w.Write(1); w.Write(1); w.Write(1);
		w.Write(1); w.Write(1); w.Write(1);
		w.Write("Normal"); w.Write(""); w.Write(""); w.Write("");
		w.Write(0f);
		w.Write(true);
		w.Write(0f); w.Write(0f); w.Write(0f);
		w.Write(0); w.Write(0); w.Write(0);
		w.Write((byte)5); w.Write(true); w.Write(false); w.Write(false); w.Write(false); w.Write(false);
		w.Write((byte)0);
		w.Write(-1); w.Write(false); w.Write((byte)0);
		w.Write(false);
		w.Write(false);
		w.Write(true); w.Write("Ground_01"); w.Write(0f); w.Write(0f); w.Write(0f); w.Write(1f); w.Write(1f);
		w.Write(1f); w.Write(1f); w.Write(1f); w.Write(1f);
		w.Write(0);
		AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes(
			"{ \"" + dungeon + "\": { \"type\": \"TextAsset\", \"bytes\": \"" + System.Convert.ToBase64String(ms.ToArray()) + "\" } }"));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AssetBundleManager.instance,
			new object[] { ResourceManager.GetAssetBundlePath(ResourceManager.GameDataResPath + GameStage.GetResRegionPath(dungeon, true), dungeon + "_" + subject), bundle });

		Assert.True(new LoadGameMap().LoadGameMapToReadBinary(dungeon, subject, false, true));
		Assert.NotNull(GameStage.currentMap.transform.Find("Floor-0/MapTile-0-0-0/Ground"));
	}

	// The camera's zoom of a stage's event takes its time: a zoom of 2 seconds takes longer than one of half a second.
	[Fact]
	public void CameraZoomOfALongerTimeTakesLonger()
	{
		BattleTests.HandDungeon(BattleTests.Rows);
		Assert.True(new LoadGameMap().LoadGameMapToReadBinary(BattleTests.Dungeon, (DungeonMissionType)1, false, true));
		List<int> frames = new List<int>();
		foreach (string time in new[] { "0.5", "2" })
		{
			GameCamera.instance.SetOrthoSize(1.4f);
			// The action as its event's line makes it.
			TweeningAction zoom = new GameObject("Zoom").AddComponent<TweeningAction>();
			zoom.SelfSetupData(("TweeningAction|0|Sequential||CameraOrthoSize|linear|none|" + time + "|TweeningScaleParam|scale|1.7").Split('|'));
			Engine.Frame();
			zoom.ExecuteAction();
			int frame = 0;
			while (!zoom.IsEqual(EventAction.ExcutionMode.Completion) && frame < 10000)
			{
				Engine.Frame();
				frame++;
			}
			Assert.Equal(1.7f, GameCamera.instance.orthoSize, 1);
			frames.Add(frame);
		}
		Assert.True(frames[1] > frames[0], string.Join(",", frames));
	}

	// A dungeon's Enter with too little stamina: no offer while the shop has no stamina recharge (the Enter does
	// nothing), then the recharge offered, declined by the offer's close, offered again and bought (its jewels spent,
	// the stamina the server's, the top bar following) and the Enter goes on to the helper pick.
	[Fact]
	public void StaminaShortAtEnterIsRechargedFromTheOffer()
	{
		GameServer.Creature creature = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" };
		lord.Creatures.Add(creature);
		lord.AttackTeams = new long[] { creature.Idx, -1, -1, -1, -1 };
		HandRegion256();
		BattleTests.HandBattle(BattleTests.Rows, 1, 100, 40, 5, 256);
		BattleTests.HandTable("shopdata_cn", "ShopDataManager", "");
		server.Packets.DungeonStamina["1"] = 5;
		NetworkDefine.urlShopServer = server.Url;
		lord.Stamina = 2;
		NetworkManager.instance.SendUpdateStaminaTime();
		RunUntil(() => LordUserManager.instance.lordUser.stamina == 2);
		int jewels = lord.Jewelry;
		log.GetStringBuilder().Clear();

		// The dungeon's info, as the main lobby's Battle and the world map open it, under the world map's top bar.
		HandLobbyTables();
		OpenDungeonFromTheLobby(0);
		LordInfoGUI bar = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		Click(WindowType.DungeonInfo, "uiEnterButton");
		Assert.False(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		Assert.Null(lord.Game);

		// The recharge in the shop table: the offer's close declines it (nothing bought), its OK buys it.
		((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_list"]).Add(JsonNode.Parse(StaminaRecharge));
		ShopDataManager.instance.SetShopData(new List<ShopInfo> { UtilFunc.JsonDeserialize<ShopInfo>(StaminaRecharge) });
		Click(WindowType.DungeonInfo, "uiEnterButton");
		Click(WindowType.MessageBoxGUIIcon, "uiCloseButton");
		Assert.False(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIIcon));
		Click(WindowType.DungeonInfo, "uiEnterButton");
		Click(WindowType.MessageBoxGUIIcon, "uiOKButton");
		RunUntil(() => LordUserManager.instance.lordUser.stamina == 22);
		Assert.Equal(lord.Stamina, LordUserManager.instance.lordUser.stamina);
		Assert.Equal(jewels - 35, lord.Jewelry);
		// The top bar follows.
		Assert.Equal("22/50", bar.transform.Find("uiStaminaLabel").GetComponent<UILabel>().text);
		Assert.Equal((jewels - 35).ToString(), bar.transform.Find("uiCashLabel").GetComponent<UILabel>().text);

		Click(WindowType.DungeonInfo, "uiEnterButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}

	// The world lobby of the main lobby's Battle under its top bar: the library in the sky, still locked (its dungeon
	// not cleared), says so and the world lobby stays; the top bar's close goes back to the main lobby.
	[Fact]
	public void WorldLobbyTellsALockedModeAndGoesBackToTheMainLobby()
	{
		BattleTests.HandBattle(BattleTests.Rows, 1, 100, 40, 5, 256);
		HandLobbyTables();
		GameApp.instance.EnterLobby();
		log.GetStringBuilder().Clear();

		Click(WindowType.MainLobby, "uiOwnerButtonMenuOnOff/OwnerMenu/uiButtonWorldMap");
		Assert.True(GUIManager.instance.IsOpen(WindowType.WorldLobby) && GUIManager.instance.IsOpen(WindowType.LordInfo));
		Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Click(WindowType.WorldLobby, "uiLibraryInTheSkyButton");
		Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		Assert.False(GUIManager.instance.IsOpen(WindowType.DefenseList));
		Assert.True(GUIManager.instance.IsOpen(WindowType.WorldLobby));
		MessageBoxManager.instance.messageBox.CloseWindow();

		Click(WindowType.LordInfo, "uiCloseButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		Assert.False(GUIManager.instance.IsOpen(WindowType.WorldLobby) || GUIManager.instance.IsOpen(WindowType.LordInfo));
		Assert.DoesNotContain("[Exception]", log.ToString());
	}
}
