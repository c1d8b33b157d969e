/*
 * Checks game rules in xunit facts: list sorting under GameConfig's inverse-order option, nickname
 * checks against banned-string tables, a unit's texture swap animator, tile icons, and path
 * finding on a byte grid. Rows reach the game's table managers in two ways: HandTable registers an
 * in-memory bundle, and PutTable writes a file on disk. The managers and config are shared
 * statics, so each fact resets the engine first. Afterwards it nulls the managers' private
 * _instance fields or sets the option back to 1, in finally blocks where asserts could fail.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// Rules the jobs rest on: list sorting (job 37: friends, heroes by each key in both orders), the nickname rule (job 4), path finding on the tile grid (job 12).
public class RulesTests
{
	/// <summary>
	/// Only the nickname is set on the row, since the name sort reads nothing else.
	/// </summary>
	static FriendInfo Friend(string nick)
	{
		LordFriend row = new LordFriend();
		row.friend_nick = nick;
		return new FriendInfo(row, FriendType.Game);
	}

	[Fact]
	public void FriendListSortsByNameInTheOrderTheOptionPicks()
	{
		UnityEngine.Engine.Reset();
		List<FriendInfo> friends = new List<FriendInfo> { Friend("Bea"), Friend("Cid"), Friend("Ann") };
		try
		{
			// Option 1 sorts names descending (Cid, Bea, Ann) and option 2 ascending, whatever
			// order the list had before.
			GameConfig.instance.SetInverseOrder(1);
			GameRule.SortBySortType(friends, FriendSortType.Name);
			Assert.Equal(new[] { "Cid", "Bea", "Ann" }, friends.Select(f => f.nickName));

			GameConfig.instance.SetInverseOrder(2);
			GameRule.SortBySortType(friends, FriendSortType.Name);
			Assert.Equal(new[] { "Ann", "Bea", "Cid" }, friends.Select(f => f.nickName));
		}
		finally
		{
			// The option goes back to 1 even if an assert fails, so a later test does not start
			// from the ascending order.
			GameConfig.instance.SetInverseOrder(1);
		}
	}

	// A decrypted data-table bundle, as AssetBundleManager would hold it.
	static void HandTable(string table, string type, string rows)
	{
		// The bundle is registered under the same path the game computes for the table, through
		// the private RegisterAssetBundle, so lookups find it without a file. Its JSON wraps the
		// rows in a _data array under the table's name and manager type, and an empty rows string
		// gives an empty array.
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", table, false);
		UnityEngine.AssetBundle bundle = UnityEngine.AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes(
			"{ \"" + table + "\": { \"type\": \"" + type + "\", \"fields\": { \"_data\": [ " + rows + " ] } } }"));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AssetBundleManager.instance, new object[] { path, bundle });
	}

	// Three heroes whose levels, grades, ids, names and ages each order them differently.
	static List<InventoryCreatureData> Heroes()
	{
		HandTable("creaturedata_cn", "CreatureDataManager", "{ \"_creatureId\": 1114145, \"_name\": \"Cy\", \"_levelType\": 1 }, { \"_creatureId\": 1179697, \"_name\": \"Al\", \"_levelType\": 1 }, { \"_creatureId\": 1245201, \"_name\": \"Bo\", \"_levelType\": 1 }");
		// The grade reward table and the three level tables are handed empty, so building the
		// heroes finds each table present.
		HandTable("gradereward_cn", "GradeRewardManager", "");
		foreach (int table in new[] { 1, 2, 3 })
			HandTable("leveltable" + table + "_cn", "LevelTable" + table + "Manager", "");
		// Levels 5, 1, 9 and grades 1, 2, 3 put the heroes in different orders: descending by
		// level gives the third, first, second hero, while descending by grade gives the third,
		// second, first.
		return new List<InventoryCreatureData>
		{
			new InventoryCreatureData(new CreatureInfo { crs_idx = 2, crs_code = "130011", crs_level = 5, grade = 1 }, LordType.None),
			new InventoryCreatureData(new CreatureInfo { crs_idx = 3, crs_code = "110021", crs_level = 1, grade = 2 }, LordType.None),
			new InventoryCreatureData(new CreatureInfo { crs_idx = 1, crs_code = "120031", crs_level = 9, grade = 3 }, LordType.None),
		};
	}

	// The managers keep the tables they loaded (other tests load their own).
	static void ForgetHeroTables()
	{
		// Nulling each _instance field drops the manager that holds these rows, and
		// ClearLoadedAssetBundles drops the registered bundles as well.
		foreach (System.Type t in new[] { typeof(CreatureDataManager), typeof(GradeRewardManager), typeof(LevelTable1Manager), typeof(LevelTable2Manager), typeof(LevelTable3Manager) })
			t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		ResourceManager.ClearLoadedAssetBundles();
		// Out of any dungeon a battle test left (its region's buff events would apply).
		typeof(DungeonManager).GetField("_curRegion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(DungeonManager.instance, null);
	}

	[Fact]
	public void HeroListSortsByEachKeyInBothOrders()
	{
		UnityEngine.Engine.Reset();
		ForgetHeroTables();
		// The lobby's scene holds the event posters a hero's data reports to.
		UnityEngine.SceneFile.Load(Path.Combine(System.AppContext.BaseDirectory, "Scenes", "GameScene.json"));
		List<InventoryCreatureData> heroes = Heroes();
		// Each entry holds the sort key, a projection that reads the sorted list back as text, and
		// the expected order under option 1.
		var keys = new (InventoryCreatureSortType key, System.Func<InventoryCreatureData, string> value, string first)[]
		{
			(InventoryCreatureSortType.Level, h => h.level.ToString(), "9,5,1"),
			(InventoryCreatureSortType.Grade, h => h.grade.ToString(), "3,2,1"),
			(InventoryCreatureSortType.DataId, h => h.name, "Bo,Al,Cy"),
			(InventoryCreatureSortType.JobType, h => h.jobType.ToString(), "Paper,Scissors,Rock"),
			(InventoryCreatureSortType.Time, h => h.instanceId.ToString(), "3,2,1"),
			(InventoryCreatureSortType.Name, h => h.name, "Al,Bo,Cy"),
		};
		try
		{
			// The list is sorted in place, so each key starts from the order the previous key
			// left. Each key separates all three heroes, so the expected order does not depend on
			// that start.
			foreach (var k in keys)
			{
				GameConfig.instance.SetInverseOrder(1);
				GameRule.SortBySortType(heroes, k.key);
				Assert.Equal(k.key + ":" + k.first, k.key + ":" + string.Join(",", heroes.Select(k.value)));
				GameConfig.instance.SetInverseOrder(2);
				GameRule.SortBySortType(heroes, k.key);
				// Option 2 must give the exact reverse, e.g. Level's 9,5,1 becomes 1,5,9. The key
				// is prefixed on both sides so a failed assert names the key.
				Assert.Equal(k.key + ":" + string.Join(",", k.first.Split(',').Reverse()), k.key + ":" + string.Join(",", heroes.Select(k.value)));
			}
		}
		finally
		{
			GameConfig.instance.SetInverseOrder(1);
			ForgetHeroTables();
		}
	}

	// Writes a string data table bundle where the game looks for it (string tables are read unencrypted).
	static void PutTable(string name, string type, string rows)
	{
		// Unlike HandTable, this writes a real file in the same JSON shape, creating the directory
		// first.
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, "{ \"" + name + "\": { \"type\": \"" + type + "\", \"fields\": { \"_data\": [" + rows + "] } } }");
	}

	[Fact]
	public void NickNameNeedsTwoToTwelveLettersOrDigitsAndNoBannedString()
	{
		UnityEngine.Engine.Reset();
		PutTable("stringtable_cn", "StringTableManager", "");
		// The test expects "TheGmHero" to be refused, so the banned "GM" entry must match
		// regardless of letter case.
		PutTable("bannedstringtable_cn", "BannedStringTableManager", "{ \"_id\": 1, \"_text\": \"GM\" }");
		PutTable("bannedstringtablechinese_cn", "BannedStringTableChineseManager", "{ \"_id\": 1, \"_text\": \"管理\" }");
		GameRule rule = GameRule.instance;
		try
		{
			// "Hero77" has six letters or digits and "勇者" two, so both pass. "A" is one short of
			// two, "ThirteenChars" is one over twelve, "Bad Name" contains a space, and "超级管理员"
			// contains the banned Chinese entry.
			Assert.True(rule.VerifyNickName("Hero77"));
			Assert.True(rule.VerifyNickName("勇者"));
			Assert.False(rule.VerifyNickName("A"));
			Assert.False(rule.VerifyNickName("ThirteenChars"));
			Assert.False(rule.VerifyNickName("Bad Name"));
			Assert.False(rule.VerifyNickName("TheGmHero"));
			Assert.False(rule.VerifyNickName("超级管理员"));
		}
		finally
		{
			// The managers keep the loaded tables; later tests load their own.
			foreach (System.Type t in new[] { typeof(StringTableManager), typeof(BannedStringTableManager), typeof(BannedStringTableChineseManager) })
				t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			// The files are deleted so that no later test finds these tables on disk.
			foreach (string name in new[] { "stringtable_cn", "bannedstringtable_cn", "bannedstringtablechinese_cn" })
				File.Delete(ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false));
		}
	}

	// A unit whose body carries its own texture swap animator (as its prefab gives it): the hit's swap starts that
	// animator and its end stops it.
	[Fact]
	public void UnitsOwnTextureSwapAnimatorStartsAndStopsWithTheHit()
	{
		UnityEngine.Engine.Reset();
		UnityEngine.GameObject unit = new UnityEngine.GameObject("Unit");
		UnityEngine.GameObject body = new UnityEngine.GameObject("Body");
		// The animator sits on the child body, not on the unit that the CharacterAsset is built
		// from, so the asset must find it under the unit.
		body.transform.parent = unit.transform;
		// Its material (the prefab's art).
		body.AddComponent<UnityEngine.MeshRenderer>().material = (UnityEngine.Material)System.Activator.CreateInstance(typeof(UnityEngine.Material), true);
		TextureSwapAnimator swap = body.AddComponent<TextureSwapAnimator>();
		CharacterAsset assets = new CharacterAsset(unit.AddComponent<Character>());

		// Starting the swap for a normal hit enables the animator, and stopping it disables it
		// again.
		assets.StartTextureSwapAnimation(DamageType.Normal);
		Assert.True(swap.enabled);
		assets.StopTextureSwapAnimation();
		Assert.False(swap.enabled);
	}

	// The scene's ResourceManager with the tile icons its view gives: a tile's icon is a copy of the one given.
	[Fact]
	public void TileIconIsACopyOfTheIconTheSceneGives()
	{
		UnityEngine.Engine.Reset();
		// The bundle holds a ResourceManager object whose icon list has the Move child and a null
		// entry. Instantiating it puts that manager in the scene for the static CreateTileIcon.
		UnityEngine.GameObject view = (UnityEngine.GameObject)UnityEngine.AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes(
			"{ \"ResourceManager\": { \"name\": \"ResourceManager\", \"components\": [ { \"type\": \"ResourceManager\", \"fields\": { \"_tileIconPrefabs\": [ \"Move\", null ] } } ], " +
			"\"children\": [ { \"name\": \"Move\", \"components\": [ { \"type\": \"UISprite\", \"fields\": { \"spriteName\": \"Icon_Move\" } } ] } ] } }"))
			.Load("ResourceManager", typeof(UnityEngine.GameObject));
		UnityEngine.Object.Instantiate(view);

		// The test expects a movable tile to give a sprite named Icon_Move and a non-movable tile
		// to give none.
		UISprite icon = ResourceManager.CreateTileIcon(TileAttribute.MovableTile);
		Assert.NotNull(icon);
		Assert.Equal("Icon_Move", icon.spriteName);
		Assert.Null(ResourceManager.CreateTileIcon(TileAttribute.NonMovableTile));
	}

	/// <summary>
	/// The grid is indexed [row, column]: '#' becomes 0, 'p' becomes 254, and any other character
	/// becomes 1.
	/// </summary>
	static byte[,] Grid(params string[] rows)
	{
		byte[,] grid = new byte[rows.Length, rows[0].Length];
		for (int r = 0; r < rows.Length; r++)
			for (int c = 0; c < rows[r].Length; c++)
				grid[r, c] = rows[r][c] == '#' ? (byte)0 : rows[r][c] == 'p' ? (byte)254 : (byte)1;
		return grid;
	}

	// Configured as GameMap configures its finder.
	static PathFinderFast Finder(byte[,] grid)
	{
		PathFinderFast finder = new PathFinderFast(grid);
		finder.Formula = HeuristicFormula.Manhattan;
		finder.PunishChangeDirection = true;
		finder.SearchLimit = 3000;
		finder.ReopenCloseNodes = true;
		return finder;
	}

	[Fact]
	public void PathGoesAroundWallsAndIsNullWhenWalledOff()
	{
		byte[,] grid = Grid(
			".....",
			".###.",
			"..#..",
			".....");
		// Point X is the row. From (2,1) to (2,3), the wall at (2,2) and the row-1 wall force the
		// route through row 3: (2,1), (3,1), (3,2), (3,3), (2,3), five nodes. The list runs from
		// the goal back to the start.
		List<PathFinderNode> path = Finder(grid).FindPath(new Point(2, 1), new Point(2, 3), true, false, true);

		Assert.Equal(5, path.Count);
		Assert.Equal(new[] { 2, 3 }, new[] { path[0].X, path[0].Y });
		Assert.Equal(new[] { 2, 1 }, new[] { path[4].X, path[4].Y });
		// Each step moves exactly one tile orthogonally and never lands on a 0 cell.
		for (int i = 1; i < path.Count; i++)
		{
			Assert.Equal(1, System.Math.Abs(path[i].X - path[i - 1].X) + System.Math.Abs(path[i].Y - path[i - 1].Y));
			Assert.NotEqual(0, grid[path[i].X, path[i].Y]);
		}

		// Column 2 is walled except for the 254 cell at row 1, which is the only way across.
		byte[,] closed = Grid(
			"..#..",
			"..p..",
			"..#..");
		// The last argument decides the 254 cell: true gives no path, while false gives five nodes
		// through it.
		Assert.Null(Finder(closed).FindPath(new Point(1, 0), new Point(1, 4), true, false, true));
		Assert.Equal(5, Finder(closed).FindPath(new Point(1, 0), new Point(1, 4), true, false, false).Count);
		// Once that cell is 0, no path exists even with false.
		closed[1, 2] = 0;
		Assert.Null(Finder(closed).FindPath(new Point(1, 0), new Point(1, 4), true, false, false));
	}
}
