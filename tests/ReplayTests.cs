using System.Reflection;
using UnityEngine;
using Xunit;

// Job 34: a running battle's snapshot (as its decrypted file gives it) resumes the battle with its units and turn, and the battle goes on to its end.
public class ReplayTests
{
	// The battle scene of BattleTests' small dungeon: the units' tables, the GUI root with its battle manager, the map loaded.
	static DungeonMissionType HandBattle()
	{
		Engine.Reset();
		BattleTests.HandDungeon(new[] { ".....", ".###.", "....." });
		BattleTests.HandTable("monsterdata_cn", "MonsterDataManager", "{ \"_monsterId\": 9, \"_boss\": 1, \"_creatureid\": 2, \"_level\": 1, \"_hp\": 100, \"_ap\": 5, \"_movePoint\": 3, \"_moveSpeed\": 1 }");
		BattleTests.HandTable("creaturedata_cn", "CreatureDataManager",
			"{ \"_creatureId\": 1, \"_baseHp\": 100, \"_baseAttackPoint\": 40, \"_movePoint\": 3, \"_skill0\": 100, \"_graphicPrefeb\": \"Unit\" }, " +
			"{ \"_creatureId\": 2, \"_baseHp\": 100, \"_baseAttackPoint\": 5, \"_movePoint\": 3, \"_graphicPrefeb\": \"Unit\" }");
		BattleTests.HandTable("skilldata_cn", "SkillDataManager", "{ \"_skillId\": 100, \"_skillTarget\": 1, \"_targetNo\": 1, \"_range\": 1, \"_effectChance\": 1, \"_effect01\": 200, \"_effect02\": -1, \"_effect03\": -1, \"_effect04\": -1 }");
		BattleTests.HandTable("skilleffecttable_cn", "SkillEffectTableManager", "{ \"_skillEffectId\": 200, \"_effectTarget\": 0, \"_effectValue\": 1, \"_effectChance\": 1 }");
		BattleTests.HandTable("learnskilltable_cn", "LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		BattleTests.HandTable("scoretable_cn", "ScoreTableManager", "{ \"_killScore\": 10, \"_standard\": 100 }");
		BattleTests.HandTable("leveltable6_cn", "LevelTable6Manager", "{ \"_level\": 1 }");
		foreach (string table in new[] { "SpeakMonster", "EquipSetBonusTable", "StringTable", "JPVoiceTable", "SkillLevelTable", "ETCFX", "ActiveData", "ActiveSkillValue", "MonsterFirstTurn" })
			BattleTests.HandTable(table.ToLowerInvariant() + "_cn", table + "Manager", "");
		BattleTests.HandPrefab(ResourceManager.MonsterPrefabDirectory, "Unit", "");
		foreach (string mark in new[] { "ETC_T_Castrange_Opponent_01", "ETC_T_Affectedrange_Opponent_01" })
			BattleTests.HandPrefab(EffectManager.EffectPath, mark, "");
		// The app object the title scene keeps (not started again), in the dungeon as StartGameStage sets it.
		GameObject app = new GameObject("GameApp");
		app.SetActive(false);
		typeof(GameApp).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, app.AddComponent<GameApp>());
		GameApp.instance.SetGameSceneType(GameSceneType.Dungeon);
		new GameObject("ResourceManager").AddComponent<ResourceManager>();
		new GameObject("SoundManager").AddComponent<SoundManager>();
		BattleTests.HandPrefab("/Resources/Scene", "GUIRoot", "{ \"type\": \"GUIManager\" }, { \"type\": \"InputController\" }, { \"type\": \"BattleManager\" }");
		GameObject root = (GameObject)Object.Instantiate(ResourceManager.LoadPrefabFromAssetBundle(ResourceManager.GetAssetBundlePath("/Resources/Scene", "GUIRoot", false), "GUIRoot"));
		// The game events' windows (the pause menu the missions fill) come from the union windows, under the root as in the game scene.
		GameObject union = new GameObject("UnionGUIPrefabs");
		union.transform.parent = root.transform;
		union.AddComponent<UnionGUIPrefabs>();
		DungeonMissionType subject = (DungeonMissionType)DungeonManager.instance.curMissionNo;
		new LoadGameMap().LoadGameMapToReadBinary(BattleTests.Dungeon, subject, false, true);
		return subject;
	}

	// The unit tables keep the rows they first read (BattleTests hands other hp), as do the lord skill button's: emptied before and after this test.
	static void ClearUnitTables()
	{
		foreach (System.Type table in new[] { typeof(MonsterDataManager), typeof(CreatureDataManager), typeof(ActiveDataManager), typeof(ActiveSkillValueManager), typeof(MonsterFirstTurnManager) })
			table.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	static object Call(string method, params object[] args)
	{
		return typeof(GameSnapShotSystem).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GameSnapShotSystem.instance, args);
	}

	[Fact]
	public void SnapshotOfARunningBattleResumesItsUnitsAndTurn()
	{
		int seed = GameRule.fixedSeed;
		ClearUnitTables();
		DungeonMissionType subject = HandBattle();
		GameStage.instance.LoadGameStage(subject, false);
		GameMap map = GameStage.currentMap;
		Character monster = GameStage.instance.SpawnObject(StageObjectType.Monster, 9, map.GetMapTileOnTheMap(2, 0, 4), DirectionType.Left, isJoinCamp: true);
		Character member = GameStage.instance.SpawnObject(StageObjectType.Player, 1, map.GetMapTileOnTheMap(2, 0, 0), DirectionType.Right, isJoinCamp: true);
		GameStage.instance.AwakeGameStage(false);
		GameStage.instance.ActionEventNextGameEvent();
		((Player)member).SetAutoPlay(true);
		// The member walks up to the monster and hits it; then the monster's camp takes its turn.
		for (int f = 0; f < 300 && GameStage.instance.currentCamp == GameStage.instance.playerCamp; f++)
			UnityEngine.Engine.Frame();
		Assert.Same(monster, GameStage.instance.currentMember);
		int monsterHp = monster.stats.hp;
		string monsterTile = monster.assets.tile.name, memberTile = member.assets.tile.name;
		Assert.True(monsterHp < 100);
		Assert.NotEqual("MapTile-2-0-0", memberTile);

		// The snapshot the monster's turn start makes, as its file decrypts (writing and reading the file need the hidden key).
		GameSnapShotSystem.GameSnapInfo snap = new GameSnapShotSystem.GameSnapInfo();
		snap.basisSnapInfo = (GameSnapShotSystem.BasisSnapInfo)Call("CreateBasisSnapInfo", GameStage.instance.stageType);
		snap.inGameSnapInfo = (GameSnapShotSystem.InGameSnapInfo)Call("CreateInGameSnapInfo");
		string file = UtilFunc.JsonSerialize(snap);

		// The game starts again and resumes the battle from it.
		subject = HandBattle();
		typeof(GameSnapShotSystem).GetField("_gameSnapInfo", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(GameSnapShotSystem.instance, UtilFunc.JsonDeserialize<GameSnapShotSystem.GameSnapInfo>(file));
		GameStage.instance.LoadGameStage(subject, true);
		// A frame of the loading: the missions start (the kill mission counts the units put back after it).
		UnityEngine.Engine.Frame();
		GameStage.instance.AwakeGameStage(true);

		Assert.True(GameStage.instance.isStartGame);
		Assert.Equal(0, GameStage.instance.currentTurnNo);
		Character resumedMember = GameStage.instance.playerCamp[0], resumedMonster = GameStage.instance.opponentCamp[0];
		Assert.Same(resumedMonster, GameStage.instance.currentMember);
		Assert.Equal(memberTile, resumedMember.assets.tile.name);
		Assert.Equal(monsterTile, resumedMonster.assets.tile.name);
		Assert.Equal(monsterHp, resumedMonster.stats.hp);
		Assert.Equal(100, resumedMember.stats.maxHp);
		// The monster takes its turn again and hands the turn on.
		((Player)resumedMember).SetAutoPlay(true);
		for (int f = 0; f < 300 && GameStage.instance.currentCamp == GameStage.instance.opponentCamp; f++)
			UnityEngine.Engine.Frame();
		Assert.NotSame(GameStage.instance.opponentCamp, GameStage.instance.currentCamp);
		// The resumed battle goes on to its end as the unresumed one: the member kills the monster and the kill mission is won.
		for (int f = 0; f < 3000 && !LordUserManager.instance.dungeonClientReward.winner; f++)
			UnityEngine.Engine.Frame();
		Assert.True(resumedMonster.stats.IsDead());
		Assert.True(LordUserManager.instance.dungeonClientReward.winner);
		// What follows sees the battle statics as this test found them.
		GameSnapShotSystem.instance.UnLoadSnapShot();
		GameRule.fixedSeed = seed;
		ClearUnitTables();
		typeof(GameApp).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}
}
