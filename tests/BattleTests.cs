using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

// Job 13: a battle as a dungeon entered from the lobby runs it, on a small map and members made for the test.
public class BattleTests
{
	internal const string Dungeon = "Dungeon_T_01";

	// A bundle as the game would have it after download (and decryption, for data tables), cached under its path.
	static void HandBundle(string path, string json)
	{
		AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(Encoding.UTF8.GetBytes(json));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(AssetBundleManager.instance, new object[] { path, bundle });
	}

	internal static void HandTable(string table, string type, string rows)
	{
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

	internal static void HandDungeon(string[] rows)
	{
		UnityEngine.Engine.Reset();
		ResourceManager.ClearLoadedAssetBundles();
		HandTable("dungeondata_cn", "DungeonDataManager", "{ \"_dgId\": 1, \"_regionId\": 1, \"_miNo\": 1, \"_mapPrefeb\": \"" + Dungeon + "\", \"_bgTheme\": \"\", \"_dungeonWeather\": \"\" }");
		HandTable("regiondata_cn", "RegionDataManager", "{ \"_regionId\": 1, \"_regionType\": 0 }");
		HandTable("missiondata_cn", "MissionDataManager", "{ \"_missionId\": 1, \"_missionType\": \"kill\", \"_turnlimit\": 10 }");
		HandPrefab("/Resources/Map/Background", "Background", "");
		HandPrefab("/Resources/Map/Background", "Forground", "{ \"type\": \"MeshRenderer\" }");
		HandPrefab(ResourceManager.PathOfTileComponentPrefabs[0] + "/", "TempRes", "{ \"type\": \"tk2dSprite\" }");
		string subject = ((DungeonMissionType)1).ToString();
		HandBundle(ResourceManager.GetAssetBundlePath(ResourceManager.GameDataResPath + GameStage.GetResRegionPath(Dungeon, true), Dungeon + "_" + subject),
			"{ \"" + Dungeon + "\": { \"type\": \"TextAsset\", \"bytes\": \"" + Convert.ToBase64String(MapFile(rows)) + "\" } }");
		DungeonManager.instance.SetCurrentDungeon(1);
	}

	[Fact]
	public void DungeonStageLoadsItsMapCampsAndMission()
	{
		HandDungeon(new[] { ".....", ".###.", "....." });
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

	[Fact]
	public void SpawnedMembersBattleAndTheMemberOnAutoWalksToTheMonster()
	{
		HandDungeon(new[] { ".....", ".###.", "....." });
		HandTable("monsterdata_cn", "MonsterDataManager", "{ \"_monsterId\": 9, \"_boss\": 1, \"_creatureid\": 2, \"_level\": 1, \"_hp\": 20, \"_ap\": 5, \"_movePoint\": 3, \"_moveSpeed\": 1 }");
		HandTable("creaturedata_cn", "CreatureDataManager",
			"{ \"_creatureId\": 1, \"_baseHp\": 100, \"_baseAttackPoint\": 40, \"_movePoint\": 3, \"_skill0\": 100, \"_graphicPrefeb\": \"Unit\" }, " +
			"{ \"_creatureId\": 2, \"_baseHp\": 20, \"_baseAttackPoint\": 5, \"_movePoint\": 3, \"_graphicPrefeb\": \"Unit\" }");
		HandTable("skilldata_cn", "SkillDataManager", "{ \"_skillId\": 100, \"_skillTarget\": 1, \"_targetNo\": 1, \"_range\": 1, \"_effectChance\": 1, \"_effect01\": 200, \"_effect02\": -1, \"_effect03\": -1, \"_effect04\": -1 }");
		HandTable("skilleffecttable_cn", "SkillEffectTableManager", "{ \"_skillEffectId\": 200, \"_effectTarget\": 0, \"_effectValue\": 1, \"_effectChance\": 1 }");
		HandTable("learnskilltable_cn", "LearnSkillTableManager", "{ \"_grade\": 0, \"_level\": 0 }");
		HandTable("speakmonster_cn", "SpeakMonsterManager", "");
		HandTable("equipsetbonustable_cn", "EquipSetBonusTableManager", "");
		HandTable("stringtable_cn", "StringTableManager", "");
		HandTable("jpvoicetable_cn", "JPVoiceTableManager", "");
		HandTable("skillleveltable_cn", "SkillLevelTableManager", "");
		HandTable("scoretable_cn", "ScoreTableManager", "{ \"_killScore\": 10, \"_standard\": 100 }");
		HandTable("leveltable6_cn", "LevelTable6Manager", "{ \"_level\": 1 }");
		HandTable("etcfx_cn", "ETCFXManager", "");
		HandPrefab(ResourceManager.MonsterPrefabDirectory, "Unit", "");
		foreach (string mark in new[] { "ETC_T_Castrange_Opponent_01", "ETC_T_Affectedrange_Opponent_01" })
			HandPrefab(EffectManager.EffectPath, mark, "");
		new GameObject("ResourceManager").AddComponent<ResourceManager>();
		new GameObject("SoundManager").AddComponent<SoundManager>();
		// The battle scene's GUI root, input and battle manager, as its scene holds them (the members' HUDs come from its widget prefabs).
		HandPrefab("/Resources/Scene", "GUIRoot", "{ \"type\": \"GUIManager\" }, { \"type\": \"InputController\" }, { \"type\": \"BattleManager\" }");
		UnityEngine.Object.Instantiate(ResourceManager.LoadPrefabFromAssetBundle(ResourceManager.GetAssetBundlePath("/Resources/Scene", "GUIRoot", false), "GUIRoot"));
		DungeonMissionType subject = (DungeonMissionType)DungeonManager.instance.curMissionNo;
		new LoadGameMap().LoadGameMapToReadBinary(Dungeon, subject, false, true);
		GameStage.instance.LoadGameStage(subject, false);
		GameMap map = GameStage.currentMap;

		Character monster = GameStage.instance.SpawnObject(StageObjectType.Monster, 9, map.GetMapTileOnTheMap(2, 0, 4), DirectionType.Left, isJoinCamp: true);
		Character member = GameStage.instance.SpawnObject(StageObjectType.Player, 1, map.GetMapTileOnTheMap(2, 0, 0), DirectionType.Right, isJoinCamp: true);
		Assert.NotNull(monster);
		Assert.NotNull(member);

		GameStage.instance.AwakeGameStage(false);
		GameStage.instance.ActionEventNextGameEvent();
		Assert.True(GameStage.instance.isStartGame);
		Assert.Same(GameStage.instance.playerCamp, GameStage.instance.currentCamp);
		Assert.Equal(0, GameStage.instance.currentTurnNo);

		((Player)member).SetAutoPlay(true);
		// The member (on auto) walks its found path along the top row up to the monster.
		System.Collections.Generic.List<string> walked = new System.Collections.Generic.List<string>();
		for (int f = 0; f < 300 && GameStage.instance.currentCamp == GameStage.instance.playerCamp; f++)
		{
			UnityEngine.Engine.Frame();
			if (!walked.Contains(member.assets.tile.name))
				walked.Add(member.assets.tile.name);
		}
		Assert.Equal(new[] { "MapTile-2-0-0", "MapTile-2-0-1", "MapTile-2-0-2", "MapTile-2-0-3" }, walked);
		// From there it attacks and kills the monster before the turn passes to the monster's camp.
		Assert.True(monster.stats.IsDead());
		Assert.Same(GameStage.instance.opponentCamp, GameStage.instance.currentCamp);
	}
}
