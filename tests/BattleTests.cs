using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// Jobs 12 and 13: a battle as a dungeon entered from the lobby runs it, on a small map and members made
// for the test, and its result sent to the server stand-in and applied.
public class BattleTests : LobbySession
{
	internal const string Dungeon = "Dungeon_T_01";
	// The play floor's rows: members walk the top row (or the bottom one) around the missing tiles.
	internal static readonly string[] Rows = { ".....", ".###.", "....." };

	protected override void ClearManagers()
	{
		Forget();
	}

	// After the scene's objects go (their OnDestroy may load a table again).
	public override void Dispose()
	{
		base.Dispose();
		Forget();
	}

	// The process-wide managers as no test touched them: no table loaded, no dungeon
	// entered or cleared, no hero owned or in a team, no battle's random rolled.
	internal static void Forget()
	{
		// No data table loaded (whichever test loaded it): each table manager loads anew from the bundles handed.
		foreach (Type type in typeof(GameStage).Assembly.GetTypes())
		{
			FieldInfo table = type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
			if (table != null && type.IsSubclassOf(typeof(ScriptableObject)))
				table.SetValue(null, null);
		}
		foreach (string field in new[] { "_regionClears", "_curDungeon", "_curRegion" })
			typeof(DungeonManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(DungeonManager.instance, null);
		((System.Collections.IDictionary)typeof(DungeonManager).GetField("_dungeonClears", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DungeonManager.instance)).Clear();
		InventoryCreatureManager.instance.Clear();
		AttackTeamManager.instance.Clear();
		InventoryItemManager.instance.Clear();
		GameConfig.instance.InitAutoPlay();
		// The battles' seeded random sequence as the program starts it.
		GameRule.fixedSeed = 1;
	}

	// A bundle as the game would have it after download (and decryption, for data tables), cached under its path.
	static void HandBundle(string path, string json)
	{
		AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(Encoding.UTF8.GetBytes(json));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(AssetBundleManager.instance, new object[] { path, bundle });
	}

	internal static void HandTable(string table, string type, string rows)
	{
		FieldInfo loaded = typeof(GameStage).Assembly.GetType(type).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
		if (loaded != null)
			loaded.SetValue(null, null);
		HandBundle(ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", table, false),
			"{ \"" + table + "\": { \"type\": \"" + type + "\", \"fields\": { \"_data\": [" + rows + "] } } }");
	}

	internal static void HandPrefab(string directory, string name, string components)
	{
		HandBundle(ResourceManager.GetAssetBundlePath(directory, name, false),
			"{ \"" + name + "\": { \"name\": \"" + name + "\", \"components\": [" + components + "] } }");
	}

	// The map file as the map editor writes it: floor 2 (the play floor) holds the walkable tiles of the rows given ('#' no tile).
	static byte[] MapFile(params string[] rows)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		w.Write(Dungeon);
		w.Write(0f); w.Write(0f); w.Write(1f); w.Write(1f);
		w.Write(rows[0].Length); w.Write(rows.Length); w.Write(3);
		w.Write(1); w.Write(1); w.Write(1);
		w.Write("Normal"); w.Write(""); w.Write(""); w.Write("");
		w.Write(0f);
		for (int y = 0; y < 3; y++)
			for (int z = 0; z < rows.Length; z++)
				for (int x = 0; x < rows[z].Length; x++)
				{
					bool has = y == 2 && rows[z][x] != '#';
					w.Write(has);
					if (!has)
						continue;
					w.Write(x * 100f); w.Write(z * -50f); w.Write(0f);
					w.Write(x); w.Write(y); w.Write(z);
					w.Write((byte)5); w.Write(true); w.Write(false); w.Write(false); w.Write(false); w.Write(false);
					w.Write((byte)0);
					w.Write(-1); w.Write(false); w.Write((byte)0);
					w.Write(false);
					w.Write(true); w.Write("TempRes"); w.Write(0f); w.Write(0f); w.Write(0f); w.Write(1f); w.Write(1f);
					w.Write(1f); w.Write(1f); w.Write(1f); w.Write(1f);
					w.Write(false);
					w.Write(0);
				}
		return ms.ToArray();
	}

	internal static void HandDungeon(string[] rows, int turnLimit = 10, int region = 1)
	{
		ResourceManager.ClearLoadedAssetBundles();
		HandTable("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1, \"_regionId\": " + region + ", \"_miNo\": 1, \"_mapPrefeb\": \"" + Dungeon + "\", \"_bgTheme\": \"\", \"_dungeonWeather\": \"\" }");
		HandTable("regiondata_cn", "RegionDataManager", "{ \"_regionId\": " + region + ", \"_regionType\": 0 }");
		HandTable("missiondata_cn", "MissionDataManager", "{ \"_missionId\": 1, \"_missionType\": \"kill\", \"_missionTarget\": \"-1\", \"_turnlimit\": " + turnLimit + " }");
		// The route of the first coocoo dungeon (the daily dungeons' menu opens after the one before it).
		HandTable("routedata_cn", "RouteDataManager", "{ \"_routeId\": 0, \"_regionId\": 1792, \"_dgId\": 3, \"_predgId\": 2, \"_nextdgId\": 4 }");
		// The region clears are made anew from these tables (a lobby's midnight reset made them from the tables it found).
		typeof(DungeonManager).GetField("_regionClears", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(DungeonManager.instance, null);
		HandMap(rows);
		DungeonManager.instance.SetCurrentDungeon(1);
	}

	// The dungeon's map of the rows, its art and the units', as bundles (a way back to the lobby unloads them).
	internal static void HandMap(string[] rows)
	{
		HandPrefab("/Resources/Map/Background", "Background", "{ \"type\": \"MeshRenderer\" }");
		HandPrefab("/Resources/Map/Background", "Forground", "{ \"type\": \"MeshRenderer\" }");
		HandPrefab(ResourceManager.PathOfTileComponentPrefabs[0] + "/", "TempRes", "{ \"type\": \"tk2dSprite\" }");
		string subject = ((DungeonMissionType)1).ToString();
		HandBundle(ResourceManager.GetAssetBundlePath(ResourceManager.GameDataResPath + GameStage.GetResRegionPath(Dungeon, true), Dungeon + "_" + subject),
			"{ \"" + Dungeon + "\": { \"type\": \"TextAsset\", \"bytes\": \"" + Convert.ToBase64String(MapFile(rows)) + "\" } }");
		HandPrefab(ResourceManager.MonsterPrefabDirectory, "Unit", "");
		foreach (string mark in new[] { "ETC_T_Castrange_Opponent_01", "ETC_T_Affectedrange_Opponent_01" })
			HandPrefab(EffectManager.EffectPath, mark, "");
	}

	[Fact]
	public void DungeonStageLoadsItsMapCampsAndMission()
	{
		HandDungeon(Rows);
		DungeonMissionType subject = (DungeonMissionType)DungeonManager.instance.curMissionNo;
		Assert.True(new LoadGameMap().LoadGameMapToReadBinary(Dungeon, subject, false, true));
		float progress = 0;
		GameStage.instance.OnLoadProgressEvent += p => progress = p;
		GameStage.instance.LoadGameStage(subject, false);

		Assert.Equal(1f, progress);
		Assert.Equal(GameCampType.Player0, GameStage.instance.playerCamp.campType);
		Assert.Equal(GameCampType.Opponent0, GameStage.instance.opponentCamp.campType);
		Assert.IsType<MainMissionKill>(GameStage.instance.missionMgr.mainMission);

		GameMap map = GameStage.currentMap;
		Assert.Null(map.GetMapTileOnTheMap(2, 1, 2));
		// Members walk the rows around the missing tiles: from the middle of the top row to the middle of the bottom one.
		System.Collections.Generic.List<PathFinderNode> path = map.FindPath(map.GetMapTileOnTheMap(2, 0, 2), map.GetMapTileOnTheMap(2, 2, 2), true);
		Assert.Equal(7, path.Count);
	}

	// The battle's tables and prefabs: the dungeon, a member (creature 1, or the hero given) and a monster (9) of the given strength.
	internal static void HandBattle(string[] rows, int turnLimit, int memberHp, int memberAttack, int monsterAttack, int region = 1,
		string learnSkills = "{ \"_grade\": 0, \"_level\": 0, \"_skill1\": true }", int hero = 1)
	{
		HandDungeon(rows, turnLimit, region);
		HandTable("monsterdata_cn", "MonsterDataManager", "{ \"_monsterId\": 9, \"_boss\": 1, \"_creatureid\": 2, \"_level\": 1, \"_hp\": 20, \"_ap\": " + monsterAttack + ", \"_movePoint\": 3, \"_moveSpeed\": 1 }");
		HandTable("creaturedata_cn", "CreatureDataManager",
			"{ \"_creatureId\": " + hero + ", \"_levelType\": 2, \"_baseHp\": " + memberHp + ", \"_baseAttackPoint\": " + memberAttack + ", \"_movePoint\": 3, \"_skill0\": 100, \"_skill1\": 101, \"_graphicPrefeb\": \"Unit\" }, " +
			"{ \"_creatureId\": 2, \"_baseHp\": 20, \"_baseAttackPoint\": " + monsterAttack + ", \"_movePoint\": 3, \"_skill0\": 100, \"_graphicPrefeb\": \"Unit\" }");
		HandTable("skilldata_cn", "SkillDataManager", "{ \"_skillId\": 100, \"_skillTarget\": 1, \"_targetNo\": 1, \"_range\": 1, \"_effectChance\": 1, \"_effect01\": 200, \"_effect02\": -1, \"_effect03\": -1, \"_effect04\": -1 }, " +
			"{ \"_skillId\": 101, \"_skillName\": \"Frost Mark\", \"_turnEnd\": 2, \"_skillTarget\": 1, \"_targetNo\": 1, \"_range\": 1, \"_effectChance\": 1, \"_effect01\": 201, \"_effect02\": -1, \"_effect03\": -1, \"_effect04\": -1 }");
		HandTable("skilleffecttable_cn", "SkillEffectTableManager", "{ \"_skillEffectId\": 200, \"_effectTarget\": 0, \"_effectValue\": 1, \"_effectChance\": 1 }, " +
			"{ \"_skillEffectId\": 201, \"_skillEffectType\": 18, \"_skillAffectedType\": 4, \"_effectTarget\": 0, \"_effectValue\": -2, \"_effectChance\": 1 }");
		HandTable("learnskilltable_cn", "LearnSkillTableManager", learnSkills);
		HandTable("speakmonster_cn", "SpeakMonsterManager", "");
		HandTable("speak_cn", "SpeakManager", "");
		HandTable("equipsetbonustable_cn", "EquipSetBonusTableManager", "");
		HandTable("jpvoicetable_cn", "JPVoiceTableManager", "");
		HandTable("skillleveltable_cn", "SkillLevelTableManager", "");
		HandTable("scoretable_cn", "ScoreTableManager", "{ \"_killScore\": 10, \"_standard\": 100 }");
		HandTable("leveltable6_cn", "LevelTable6Manager", "{ \"_level\": 1 }");
		HandTable("leveltable1_cn", "LevelTable1Manager", "{ \"_level\": 1, \"_needExp\": 100, \"_totalExp\": 100 }");
		HandTable("etcfx_cn", "ETCFXManager", "");
		HandTable("gradereward_cn", "GradeRewardManager", "");
		HandTable("creaturehidetable_cn", "CreatureHideTableManager", "");
		HandTable("creaturechangedata_cn", "CreatureChangeDataManager", "");
		HandTable("tutorialdata_cn", "TutorialDataManager", "");
	}

	// The stage loaded as the dungeon's loading does.
	static GameMap LoadStage()
	{
		new GameObject("ResourceManager").AddComponent<ResourceManager>();
		new GameObject("SoundManager").AddComponent<SoundManager>();
		// The battle scene's input and battle manager, as its scene holds them (the lobby's GUI manager stays).
		HandPrefab("/Resources/Scene", "BattleRoot", "{ \"type\": \"InputController\" }, { \"type\": \"BattleManager\" }");
		UnityEngine.Object.Instantiate(ResourceManager.LoadPrefabFromAssetBundle(ResourceManager.GetAssetBundlePath("/Resources/Scene", "BattleRoot", false), "BattleRoot"));
		// The scene move of the start (GameApp.StartGameStage): the battle's windows are of the dungeon.
		GameApp.instance.SetGameSceneType(GameSceneType.Dungeon);
		DungeonMissionType subject = (DungeonMissionType)DungeonManager.instance.curMissionNo;
		new LoadGameMap().LoadGameMapToReadBinary(Dungeon, subject, false, true);
		GameStage.instance.LoadGameStage(subject, false);
		// A frame of the loading: the missions start (the kill mission counts the monsters spawned after it).
		Engine.Frame();
		return GameStage.currentMap;
	}

	// The stage loaded as the dungeon's loading does, a monster and a member (and when asked, a second member below the
	// monster, or the map object given beside the monster's left) spawned by the start script, and the battle started.
	static Character[] StartBattle(string[] rows, InventoryCreatureData memberItem = null, int hero = 1, bool partner = false, int mapObject = 0)
	{
		GameMap map = LoadStage();

		Character monster = GameStage.instance.SpawnObject(StageObjectType.Monster, 9, map.GetMapTileOnTheMap(2, 0, rows[0].Length - 1), DirectionType.Left, isJoinCamp: true);
		Character member = GameStage.instance.SpawnObject(StageObjectType.Player, hero, map.GetMapTileOnTheMap(2, 0, 0), DirectionType.Right, characterItem: memberItem, isJoinCamp: true);
		Character second = partner ? GameStage.instance.SpawnObject(StageObjectType.Player, hero, map.GetMapTileOnTheMap(2, 1, rows[0].Length - 1), DirectionType.Up, isJoinCamp: true) : null;
		if (mapObject != 0)
			second = GameStage.instance.SpawnObject(StageObjectType.MapObject, mapObject, map.GetMapTileOnTheMap(2, 1, rows[0].Length - 2), DirectionType.Up, isJoinCamp: true);
		GameStage.instance.AwakeGameStage(false);
		GameStage.instance.ActionEventNextGameEvent();
		return new[] { member, monster, second };
	}

	// The lobby's dungeon info started the game (START_GAME, then START_GAME_2ND with the team): the
	// lord keeps the game's key, as OnStartGame keeps it, for the result to send.
	void StartedFromTheLobby(long memberIdx)
	{
		server.Packets.DungeonStamina["1"] = 0;
		int key = (int)Answer(lord, "START_GAME", "\"dg_code\":\"1\"")["dungeon_key"];
		Answer(lord, "START_GAME_2ND", "\"dg_code\":\"1\",\"dg_key\":" + key + ",\"attack_team\":[" + memberIdx + "]");
		LordUserManager.instance.lordUser.dungeonKey = key;
	}

	[Fact]
	public void TheMemberOnAutoWalksKillsTheMonsterAndTheWinIsReportedAndApplied()
	{
		// The member is the lord's creature of the team in play, as the lobby holds it.
		GameServer.Creature creature = new GameServer.Creature { Idx = server.Packets.Accounts.NextIdx(), Code = "1" };
		lord.Creatures.Add(creature);
		lord.AttackTeams = new long[] { creature.Idx, -1, -1, -1, -1 };
		HandBattle(Rows, 10, 100, 40, 5);
		JsonNode owned = Answer(lord, "GET_MY_CREATURE_INFO", "")["creatures"][0];
		InventoryCreatureData memberItem = new InventoryCreatureData(UtilFunc.JsonDeserialize<CreatureInfo>(owned.ToJsonString()), LordType.PlayerLocal);
		InventoryCreatureManager.instance.AddOwnedCreature(memberItem);
		StartedFromTheLobby(creature.Idx);
		int gold = LordUserManager.instance.lordUser.gold;

		Character[] sides = StartBattle(Rows, memberItem);
		Character member = sides[0], monster = sides[1];
		Assert.True(GameStage.instance.isStartGame);
		Assert.Same(GameStage.instance.playerCamp, GameStage.instance.currentCamp);

		((Player)member).SetAutoPlay(true);
		// The member (on auto) walks its found path along the top row up to the monster and attacks it.
		System.Collections.Generic.List<string> walked = new System.Collections.Generic.List<string>();
		for (int f = 0; f < 300 && !monster.stats.IsDead(); f++)
		{
			Engine.Frame();
			if (!walked.Contains(member.assets.tile.name))
				walked.Add(member.assets.tile.name);
		}
		Assert.Equal(new[] { "MapTile-2-0-0", "MapTile-2-0-1", "MapTile-2-0-2", "MapTile-2-0-3" }, walked);
		Assert.True(monster.stats.IsDead());

		// The kill mission is won; the result goes to the server and its answer is applied.
		RunUntil(() => GameStage.instance.missionMgr.isCheckMssionCompleted && GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.True(LordUserManager.instance.dungeonClientReward.winner);
		Assert.NotNull(DungeonManager.instance.GetDungeonClear(1));
		// Its rewards: the lord's gold for the win and the kill, the member's exp, the first clear's jewels.
		Assert.Equal(gold + 110, LordUserManager.instance.lordUser.gold);
		DungeonServerReward rewards = LordUserManager.instance.dungeonServerReward;
		Assert.Contains(rewards.creatureStatusList, c => c.instanceID == creature.Idx && c.exp == 20);
		Assert.True(rewards.firstClearReward.isFirstClear);
		Assert.Equal(50, rewards.firstClearReward.firstRewardCash);
	}

	[Fact]
	public void TurnsPassTheMonstersAIStrikesBackAndTheTurnLimitLoses()
	{
		// Neither side can kill the other within the mission's two turns.
		HandBattle(Rows, 2, 100, 1, 5);
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows);
		Character member = sides[0], monster = sides[1];
		float monsterAP = monster.stats.CalculateAP();
		((Player)member).SetAutoPlay(true);

		RunUntil(() => GameStage.instance.missionMgr.isCheckMssionCompleted && GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.Equal(2, GameStage.instance.currentTurnNo);
		Assert.True(member.stats.hp < 100 && monster.stats.hp < 20);
		// The member cast its skill 1, whose debuff lowers the monster's attack point.
		Assert.Equal(monsterAP - 2, monster.stats.CalculateAP());
		Assert.False(LordUserManager.instance.dungeonClientReward.winner);
		Assert.Equal(GameLoseType.TurnOver, LordUserManager.instance.dungeonClientReward.loseType);
		Assert.Null(DungeonManager.instance.GetDungeonClear(1));
		Assert.Null(lord.Game);
	}

	// The member's turn ended with the action buttons' end turn: the turn goes to the monster and comes back as the
	// next turn.
	[Fact]
	public void EndTurnPassesTheTurn()
	{
		HandBattle(Rows, 10, 100, 1, 5);
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows);
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		Assert.Equal(GameCampType.Player0, GameStage.instance.currentCamp.campType);
		Assert.Equal(0, GameStage.instance.currentTurnNo);
		Transform endTurn = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI).transform.Find("uiEndTurnButton");
		Assert.True(UICamera.Click(endTurn.gameObject));
		RunUntil(() => GameStage.instance.currentCamp.campType == GameCampType.Opponent0);
		RunUntil(() => GameStage.instance.currentTurnNo == 1 && GameStage.instance.currentCamp.campType == GameCampType.Player0);
	}

	// The member's first skill (index 1, after the basic attack) opens at level 5, the learn-skill table's second row:
	// its turn starts without an exception and the locked first skill's button tells that level, not the skill's name
	// (the member is a hero, of the player group 0x1: it holds its first skill whatever its level; creature 1 would not).
	[Fact]
	public void AHerosTurnWithItsFirstSkillLockedLogsNoException()
	{
		HandBattle(Rows, 10, 100, 1, 5, learnSkills: "{ \"_grade\": 0, \"_level\": 0 }, { \"_grade\": 0, \"_level\": 5, \"_skill1\": true }", hero: 0x100001);
		HandTable("limitbreakdata_cn", "LimitBreakDataManager", "");
		HandStrings("{ \"_id\": 24612, \"_text\": \"Lv.{0}\" }");
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows, hero: 0x100001);
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		AssertNoException();
		Assert.Equal("Lv.5", Label(WindowType.ActionButtonGUI, "CastButton1/uiOffLabels"));
	}

	// The member's second skill opens at level 5, the learn-skill table's second row, while his own row is the first (level
	// 0): the locked second skill's button tells level 5, the level that opens it.
	[Fact]
	public void AHerosSecondSkillLockedTellsTheLevelThatOpensIt()
	{
		HandBattle(Rows, 10, 100, 1, 5, learnSkills: "{ \"_grade\": 0, \"_level\": 0, \"_skill1\": true }, { \"_grade\": 0, \"_level\": 5, \"_skill1\": true, \"_skill2\": true }", hero: 0x100001);
		HandTable("limitbreakdata_cn", "LimitBreakDataManager", "");
		HandStrings("{ \"_id\": 24612, \"_text\": \"Lv.{0}\" }");
		CreatureDataManager.GetData(0x100001).skill2 = 101;
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows, hero: 0x100001);
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		Assert.Equal("Lv.5", Label(WindowType.ActionButtonGUI, "CastButton2/uiOffLabels"));
	}

	// The member's first skill cast by its button pressed twice (the first press picks it and its target, the second
	// casts it): the cast lowers the monster's attack point, ends the member's turn and the battle goes on to the next turn.
	[Fact]
	public void ASkillCastByItsButtonPassesTheTurn()
	{
		HandBattle(Rows, 10, 100, 1, 5);
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows);
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		float monsterAP = sides[1].stats.CalculateAP();
		Click(WindowType.ActionButtonGUI, "CastButton1");
		Click(WindowType.ActionButtonGUI, "CastButton1");
		RunUntil(() => GameStage.instance.currentTurnNo == 1 && GameStage.instance.currentCamp.campType == GameCampType.Player0);
		Assert.Equal(monsterAP - 2, sides[1].stats.CalculateAP());
		AssertNoException();
	}

	// The member (who always counters) ends his turn; the monster, which sees him from its tile, walks up and attacks
	// him, he counters, and the monster's turn ends once, after the counter: the member's next turn comes in his own
	// camp's turn 1.
	[Fact]
	public void AMonsterCounteredEndsItsTurnOnce()
	{
		HandBattle(Rows, 10, 100, 1, 5);
		CreatureDataManager.GetData(1).baseCar = 1;
		MonsterDataManager.GetData(9).cognitionRange = 9;
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows);
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		Click(WindowType.ActionButtonGUI, "uiEndTurnButton");
		RunUntil(() => GameStage.instance.currentTurnNo == 1 && sides[0].states.IsEqualState<HandleInputState>());
		Assert.Equal(GameCampType.Player0, GameStage.instance.currentCamp.campType);
		Assert.Equal(19, sides[1].stats.hp);
		AssertNoException();
	}

	// The monster kills the second of two members, beside it: its turn ends once, when the death has played out (the dead
	// member gone from the field), and the first member's next turn waits for his input with no end of turn queued behind it.
	[Fact]
	public void AMonstersKillLeavesTheNextMembersTurnWhole()
	{
		HandBattle(Rows, 10, 10, 1, 50);
		MonsterDataManager.GetData(9).cognitionRange = 9;
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows, partner: true);
		foreach (Character member in new[] { sides[0], sides[2] })
		{
			RunUntil(() => member.states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
			Click(WindowType.ActionButtonGUI, "uiEndTurnButton");
		}
		RunUntil(() => sides[2].stats.IsDead());
		RunUntil(() => GameStage.instance.currentCamp.campType != GameCampType.Opponent0);
		Assert.True(sides[2].DropOut);
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>());
		for (int f = 0; f < 60; f++)
			Engine.Frame();
		Assert.True(sides[0].states.IsEqualState<HandleInputState>() && !sides[0].states.HasState<EndTurnState>());
		Assert.Equal(GameCampType.Player0, GameStage.instance.currentCamp.campType);
		AssertNoException();
	}

	// A challenge monster that follows an ally (the one tagged "leader", or the nearest one for a healer), in the middle of
	// a row: the member at its left end, in its sight, and the leader at its right end. The member ends his turn, and the
	// challenge monster walks up beside the leader, away from the member, who is not struck.
	[Theory]
	[InlineData(SpawnMoveType.OnlyTarget)]
	[InlineData(SpawnMoveType.OnlyHasHealSkill)]
	public void AChallengeMonsterWalksUpBesideTheAllyItFollows(SpawnMoveType moveType)
	{
		string[] rows = { "........" };
		HandBattle(rows, 10, 100, 1, 5);
		MonsterDataManager.GetData(9).cognitionRange = 9;
		StartedFromTheLobby(-1);
		GameMap map = LoadStage();
		SpawnContainerAdditionalData challenge = new SpawnContainerAdditionalData(SpawnType.SpecialChallengeType);
		challenge.aIStateDataType.moveType = moveType;
		challenge.aIStateDataType.moveToTargetTag = "leader";
		Character monster = GameStage.instance.SpawnObject(StageObjectType.Monster, 9, map.GetMapTileOnTheMap(2, 0, 4), DirectionType.Left, specialSpawnData: challenge, isJoinCamp: true);
		GameStage.instance.SpawnObject(StageObjectType.Monster, 9, map.GetMapTileOnTheMap(2, 0, 7), DirectionType.Left, tagName: "leader", isJoinCamp: true);
		Character member = GameStage.instance.SpawnObject(StageObjectType.Player, 1, map.GetMapTileOnTheMap(2, 0, 0), DirectionType.Right, isJoinCamp: true);
		GameStage.instance.AwakeGameStage(false);
		GameStage.instance.ActionEventNextGameEvent();
		Assert.IsType<ChallengeMonsterAI>(monster.ai);

		RunUntil(() => member.states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		Click(WindowType.ActionButtonGUI, "uiEndTurnButton");
		RunUntil(() => GameStage.instance.currentTurnNo == 1 && member.states.IsEqualState<HandleInputState>());
		Assert.Equal("MapTile-2-0-6", monster.assets.tile.name);
		Assert.Equal(100, member.stats.hp);
		AssertNoException();
	}

	// The member's first skill aimed by its button pressed once (the skill and its target picked), then a tap on a tile
	// with no one on it, as the input hands a picked tile to the stage: nothing is cast and end turn still passes the turn.
	[Fact]
	public void ATapOnAnEmptyTileWithASkillAimedCastsNothing()
	{
		HandBattle(Rows, 10, 100, 1, 5);
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows);
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		float monsterAP = sides[1].stats.CalculateAP();
		Click(WindowType.ActionButtonGUI, "CastButton1");
		RunUntil(() => sides[0].currentAction == ActionPhase.Cast && sides[0].states.IsEqualState<HandleInputState>());
		GameStage.HandleInput(GameStage.currentMap.GetMapTileOnTheMap(2, 2, 2));
		Engine.Frame();
		Click(WindowType.ActionButtonGUI, "uiEndTurnButton");
		RunUntil(() => GameStage.instance.currentTurnNo == 1 && GameStage.instance.currentCamp.campType == GameCampType.Player0);
		Assert.Equal(monsterAP, sides[1].stats.CalculateAP());
		AssertNoException();
	}

	// Two members on auto: the first walks to the monster and attacks it (its skill 1 locked, with its basic attack), and
	// the second, beside the monster, joins in a coop attack whose strike, the first to land, kills the monster. The
	// monster dies and the kill mission is won.
	[Fact]
	public void AMonsterKilledByACoopPartnersStrikeDiesAndTheBattleIsWon()
	{
		HandBattle(Rows, 2, 100, 40, 1, learnSkills: "{ \"_grade\": 0, \"_level\": 0 }, { \"_grade\": 0, \"_level\": 5, \"_skill1\": true }");
		HandTable("intimacydata_cn", "IntimacyDataManager", "");
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows, partner: true);
		((Player)sides[0]).SetAutoPlay(true);
		((Player)sides[2]).SetAutoPlay(true);
		RunUntil(() => sides[2].states.IsEqualState<CoopOffenseState>());
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.True(sides[1].DropOut);
		Assert.True(LordUserManager.instance.dungeonClientReward.winner);
		AssertNoException();
	}

	// The second of two members is made a summoned one beside the first, at level 10 (of the 10 levels of the table handed
	// first): he takes the level of the other member, the average of the camp's others.
	[Fact]
	public void ASummonedMemberTakesTheAverageLevelOfTheOthers()
	{
		HandTable("leveltable6_cn", "LevelTable6Manager", "{ \"_level\": 1 }, { \"_level\": 2 }, { \"_level\": 3 }, { \"_level\": 4 }, { \"_level\": 5 }, " +
			"{ \"_level\": 6 }, { \"_level\": 7 }, { \"_level\": 8 }, { \"_level\": 9 }, { \"_level\": 10 }");
		HandBattle(Rows, 10, 100, 1, 5);
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows, partner: true);
		sides[0].stats.level = 10;
		((Player)sides[2]).InitSummonedPlayer();
		Assert.Equal(10, sides[2].stats.level);
	}

	// The monster, one step a turn, walks up beside the map object of this row (one that monsters may strike), the member
	// still out of its reach; the member ends his turn and the test waits for his next. The map object's death skill, if
	// any, is the skill 1 row (Frost Mark), reaching the tiles beside it. The monster's attack point at the start is given.
	Character[] MonsterWalksUpToMapObject(string mapObjectRow, out float monsterAP)
	{
		string[] rows = { "......", "......" };
		HandBattle(rows, 10, 100, 1, 5);
		MonsterDataManager.GetData(9).cognitionRange = 9;
		MonsterDataManager.GetData(9).movePoint = 1;
		SkillDataManager.GetData(101).skillEffectRange = 1;
		HandTable("mapobjectdata_cn", "MapObjectDataManager", mapObjectRow);
		HandPrefab(ResourceManager.MapObjectPrefabDirectory, "Unit", "");
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(rows, mapObject: 7);
		monsterAP = sides[1].stats.CalculateAP();
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		Click(WindowType.ActionButtonGUI, "uiEndTurnButton");
		RunUntil(() => GameStage.instance.currentTurnNo == 1 && sides[0].states.IsEqualState<HandleInputState>());
		return sides;
	}

	// The monster strikes the map object beside it, its turn ends and the member's next turn comes.
	[Fact]
	public void AMonsterWhoseWalkEndsBesideAMapObjectStrikesItAndItsTurnEnds()
	{
		Character[] sides = MonsterWalksUpToMapObject("{ \"_objectId\": 7, \"_graphic\": \"Unit\", \"_hp\": 10, \"_attacked\": 3 }", out _);
		Assert.Equal("MapTile-2-0-4", sides[1].assets.tile.name);
		Assert.Equal(5, sides[2].stats.hp);
		AssertNoException();
	}

	// The map object, of 3 hp, falls to the strike: it plays its death skill, which lowers the monster's attack point, the
	// monster's turn ends and the member's next turn comes.
	[Fact]
	public void AMapObjectKilledByAMonstersStrikePlaysItsDeathSkillAndTheTurnEnds()
	{
		Character[] sides = MonsterWalksUpToMapObject("{ \"_objectId\": 7, \"_graphic\": \"Unit\", \"_hp\": 3, \"_attacked\": 3, \"_deathSkill\": 101 }",
		                                             out float monsterAP);
		Assert.True(sides[2].DropOut);
		Assert.Equal(monsterAP - 2, sides[1].stats.CalculateAP());
		AssertNoException();
	}

	// A trigger bound to the map object (tagged "crate", one that skips its own turns) of this row, set to fire at the ends
	// of the member's camp turns from turn 1 on: the end of the member's turn 0 leaves it unfired, the end of his turn 1
	// fires it.
	[Fact]
	public void AMapObjectTriggerFiresFromItsStartTurnOn()
	{
		string[] rows = { "......", "......" };
		HandBattle(rows, 10, 100, 1, 5);
		HandTable("mapobjectdata_cn", "MapObjectDataManager", "{ \"_objectId\": 7, \"_graphic\": \"Unit\", \"_hp\": 10, \"_turnskip\": 1 }");
		HandPrefab(ResourceManager.MapObjectPrefabDirectory, "Unit", "");
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(rows, mapObject: 7);
		sides[2].gametag.Init("crate");
		MapObjectTrigger trigger = new GameObject("MapObjectTrigger").AddComponent<MapObjectTrigger>();
		trigger.SelfCreateTrigger(new[] { "MapObjectTrigger", "1", "PlayerCampEnd", "1", "1", "crate" });
		bool fired = false;
		trigger.OnTriggerEvent += t => fired = true;
		RunUntil(() => sides[0].states.IsEqualState<HandleInputState>() && GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		Click(WindowType.ActionButtonGUI, "uiEndTurnButton");
		RunUntil(() => fired || GameStage.instance.currentTurnNo == 1 && sides[0].states.IsEqualState<HandleInputState>());
		Assert.False(fired);
		Click(WindowType.ActionButtonGUI, "uiEndTurnButton");
		RunUntil(() => fired);
		AssertNoException();
	}

	// The revival stone (item 7, which the server uses up as the stone) and its shop row (9 jewels); the lord holds the
	// stones and jewels given, on both sides. With the game's auto on (as its auto button sets it), the lone member walks
	// to the monster, which kills him, and the resurrection offer's OK is pressed.
	void RevivalTaken(int stones, int jewels)
	{
		HandBattle(Rows, 10, 10, 1, 50, region: 2);
		Table("ItemManager", "{ \"_itemid\": 7 }");
		Table("ItemTypeManager", "{ \"_itemid\": 7, \"_type\": " + (int)ItemFunctionType.RevivalStone + " }");
		Table("ShopDataManager", "{ \"_shopId\": 5, \"_itemId\": 7, \"_gamecashPrice\": 9 }");
		server.Packets.HeroGrowth.RevivalStone = "7";
		lord.Items.Add(new GameServer.Item { Idx = 1, Code = "7", Count = stones });
		InventoryItemManager.instance.UpdateItem(new ItemInfo { item_idx = 1, item_code = "7", item_count = stones });
		LordUserManager.instance.lordUser.cash = lord.Jewelry = jewels;
		NetworkDefine.urlShopServer = server.Url;
		StartedFromTheLobby(-1);
		StartBattle(Rows);
		GameConfig.instance.SetAutoPlay(true);
		RunUntil(() => MessageBoxManager.instance.messageBox.isOpened);
		Click(MessageBoxManager.instance.messageBox, "uiOKButton");
	}

	// A revival stone held: the offer's OK brings the member back, and on auto he plays his next turn by himself.
	[Fact]
	public void AHeroRevivedOnAutoPlaysHisNextTurnOnAuto()
	{
		RevivalTaken(1, 0);
		RunUntil(() => GameStage.instance.currentTurnNo == 2 && GameStage.instance.currentCamp.campType == GameCampType.Opponent0);
		AssertNoException();
	}

	// Two revival stones held: the revival uses up one of them, on the client and on the server.
	[Fact]
	public void AStoneRevivalUsesUpOneStoneOnBothSides()
	{
		RevivalTaken(2, 0);
		RunUntil(() => InventoryItemManager.instance.ItemStackCount(ItemFunctionType.RevivalStone) == 1);
		Assert.Equal(1, lord.Items.Find(i => i.Code == "7").Count);
		AssertNoException();
	}

	// No revival stone held and 5 jewels for the 9 that a revival costs: the offer's OK buys nothing (no SHOP_BUY goes out,
	// which the server, selling no stone, would refuse with its alarm) and the battle ends lost.
	[Fact]
	public void ARevivalTheLordCantPayEndsTheBattleLost()
	{
		RevivalTaken(0, 5);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.False(LordUserManager.instance.dungeonClientReward.winner);
		Assert.Equal(5, lord.Jewelry);
		Assert.DoesNotContain("[SHOP_BUY]", log.ToString());
		AssertNoException();
	}

	// No revival stone held and the jewels for it: the offer's OK buys it, the server (selling no stone) refuses, its alarm
	// shows and the battle ends lost.
	[Fact]
	public void ARevivalBuyTheServerRefusesEndsTheBattleLost()
	{
		RevivalTaken(0, 20);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.False(LordUserManager.instance.dungeonClientReward.winner);
		Assert.Contains("[SHOP_BUY] error", log.ToString());
		AssertNoException();
	}

	// No revival stone held and the jewels for it, the server selling the stone (shop row 5, 9 jewels): the offer's OK buys it,
	// the hero comes back and the bought stone is used up: 11 jewels and 0 stones left, on the client and on the server.
	[Fact]
	public void ACashRevivalTheServerPaysBringsTheHeroBackAndUsesUpTheBoughtStone()
	{
		((JsonArray)server.Packets.Tables["GET_SHOP_LIST"].Fields["shop_list"]).Add(JsonNode.Parse("{ \"shop_code\": \"5\", \"item_category\": 17, \"item_code\": \"7\", \"count\": 1, \"gamecash_price\": 9 }"));
		RevivalTaken(0, 20);
		RunUntil(() => !GameStage.instance.playerCamp.IsAnnihilated && InventoryItemManager.instance.ItemStackCount(ItemFunctionType.RevivalStone) == 0);
		Assert.Equal(11, LordUserManager.instance.lordUser.cash);
		Assert.Equal(11, lord.Jewelry);
		Assert.Equal(0, lord.Items.Find(i => i.Code == "7").Count);
		AssertNoException();
	}

	// Two members on auto: the monster falls in the first one's turn of the second round, before the second member has
	// acted in it. The battle is won, and its result shows with no member's action buttons (nor battle info) over it.
	[Fact]
	public void ABattleWonByTheFirstOfTwoMembersShowsItsResultWithTheActionButtonsClosed()
	{
		HandBattle(Rows, 10, 100, 40, 1);
		HandTable("intimacydata_cn", "IntimacyDataManager", "");
		StartedFromTheLobby(-1);
		Character[] sides = StartBattle(Rows, partner: true);
		((Player)sides[0]).SetAutoPlay(true);
		((Player)sides[2]).SetAutoPlay(true);
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.True(sides[1].DropOut);
		Assert.False(GUIManager.instance.IsOpen(WindowType.BattleInfoGUI));
		Assert.False(GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		AssertNoException();
	}

	// The battle's menu gives the battle up (quit, OK) while its member's first turn waits to start: its result shows with
	// no member's action buttons (nor battle info) over it.
	[Fact]
	public void ABattleGivenUpAsItsFirstTurnStartsShowsItsResultWithTheActionButtonsClosed()
	{
		HandBattle(Rows, 10, 100, 40, 1);
		StartedFromTheLobby(-1);
		StartBattle(Rows);
		Assert.True(UICamera.Click(GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI).uiMenuButton.gameObject));
		Click(GUIManager.instance.GetWindow(WindowType.PauseInGameGUI), "uiGameQuitButton");
		Click(MessageBoxManager.instance.messageBox, "uiOKButton");
		RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult));
		Assert.False(GUIManager.instance.IsOpen(WindowType.BattleInfoGUI));
		Assert.False(GUIManager.instance.IsOpen(WindowType.ActionButtonGUI));
		AssertNoException();
	}
}
