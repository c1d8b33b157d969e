using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// Rules the jobs rest on: list sorting (job 37), the nickname rule (job 4), path finding on the tile grid (job 12).
public class RulesTests
{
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
			GameConfig.instance.SetInverseOrder(1);
			GameRule.SortBySortType(friends, FriendSortType.Name);
			Assert.Equal(new[] { "Cid", "Bea", "Ann" }, friends.Select(f => f.nickName));

			GameConfig.instance.SetInverseOrder(2);
			GameRule.SortBySortType(friends, FriendSortType.Name);
			Assert.Equal(new[] { "Ann", "Bea", "Cid" }, friends.Select(f => f.nickName));
		}
		finally
		{
			GameConfig.instance.SetInverseOrder(1);
		}
	}

	// Writes a string data table bundle where the game looks for it (string tables are read unencrypted).
	static void PutTable(string name, string type, string rows)
	{
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, "{ \"" + name + "\": { \"type\": \"" + type + "\", \"fields\": { \"_data\": [" + rows + "] } } }");
	}

	[Fact]
	public void NickNameNeedsTwoToTwelveLettersOrDigitsAndNoBannedString()
	{
		UnityEngine.Engine.Reset();
		PutTable("stringtable_cn", "StringTableManager", "");
		PutTable("bannedstringtable_cn", "BannedStringTableManager", "{ \"_id\": 1, \"_text\": \"GM\" }");
		PutTable("bannedstringtablechinese_cn", "BannedStringTableChineseManager", "{ \"_id\": 1, \"_text\": \"管理\" }");
		GameRule rule = GameRule.instance;
		try
		{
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
			foreach (string name in new[] { "stringtable_cn", "bannedstringtable_cn", "bannedstringtablechinese_cn" })
				File.Delete(ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", name, false));
		}
	}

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
		List<PathFinderNode> path = Finder(grid).FindPath(new Point(2, 1), new Point(2, 3), true, false, true);

		Assert.Equal(5, path.Count);
		Assert.Equal(new[] { 2, 3 }, new[] { path[0].X, path[0].Y });
		Assert.Equal(new[] { 2, 1 }, new[] { path[4].X, path[4].Y });
		for (int i = 1; i < path.Count; i++)
		{
			Assert.Equal(1, System.Math.Abs(path[i].X - path[i - 1].X) + System.Math.Abs(path[i].Y - path[i - 1].Y));
			Assert.NotEqual(0, grid[path[i].X, path[i].Y]);
		}

		byte[,] closed = Grid(
			"..#..",
			"..p..",
			"..#..");
		Assert.Null(Finder(closed).FindPath(new Point(1, 0), new Point(1, 4), true, false, true));
		Assert.Equal(5, Finder(closed).FindPath(new Point(1, 0), new Point(1, 4), true, false, false).Count);
		closed[1, 2] = 0;
		Assert.Null(Finder(closed).FindPath(new Point(1, 0), new Point(1, 4), true, false, false));
	}
}
