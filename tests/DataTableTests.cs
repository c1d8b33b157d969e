/*
 * Tests that data tables load from in-memory JSON bundles, that their rows parse from CSV, and
 * that hex ids convert as expected. Each bundle test resets the engine and the loaded bundles, and
 * clears the managers' static `_instance`. It then registers a bundle through AssetBundleManager's
 * private RegisterAssetBundle, so that the next static lookup loads its rows from that bundle. The
 * CSV test feeds one AlchemyTable row two records in order.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using UnityEngine;
using Xunit;

// Job 36: data tables load from their bundle through their managers, rows read from CSV, and the rules they rest on.
public class DataTableTests
{
	// The decrypted data-table bundle as AssetBundleManager.LoadAssetBundle would make it, cached under the
	// path the manager asks for (the decryption itself needs the hidden key).
	static void HandDecryptedBundle(string table, string json)
	{
		// The path comes from ResourceManager so the bundle is cached under the same key the
		// manager later asks for.
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", table, false);
		AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(Encoding.UTF8.GetBytes(json));
		typeof(AssetBundleManager).GetMethod("RegisterAssetBundle", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(AssetBundleManager.instance, new object[] { path, bundle });
	}

	[Fact]
	public void ManagerFindsRowsOfItsBundle()
	{
		UnityEngine.Engine.Reset();
		ResourceManager.ClearLoadedAssetBundles();
		// With the singleton cleared, the next static call loads the rows again; a surviving
		// instance would keep rows from an earlier test.
		typeof(AlchemyTableManager).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		HandDecryptedBundle("alchemytable_cn", "{ \"alchemytable_cn\": { \"type\": \"AlchemyTableManager\", \"fields\": { \"_data\": [" +
			"{ \"_grade\": 1, \"_alchemyPointid\": 4096, \"_alchemyMax\": 100 }," +
			"{ \"_grade\": 2, \"_alchemyPointid\": 4097, \"_alchemyMax\": 250, \"_alchemySetcount\": 3 } ] } } }");

		// Index 1 is the second row, whose `_alchemyMax` is 250.
		Assert.Equal(250, AlchemyTableManager.GetDataAtIndex(1).alchemyMax);
		// The grade column is a byte; the screens look it up with an int.
		Assert.Equal(4097, AlchemyTableManager.GetDataWithValue((int)AlchemyTable.eCOLUMN.GRADE, 2).alchemyPointid);
		// Only the second row sets `_alchemySetcount`, so a value of 3 is found at index 1.
		Assert.Equal(1, AlchemyTableManager.GetIndexWithValue(AlchemyTable.iAlchemySetcount, 3));

		// Index 2 is past the two rows, and -1 is before them; both are expected to give null
		// rather than throw.
		Assert.Null(AlchemyTableManager.GetDataAtIndex(2));
		Assert.Null(AlchemyTableManager.GetDataAtIndex(-1));
		Assert.Null(AlchemyTableManager.GetDataWithValue(AlchemyTable.iGrade, 9));
		Assert.Equal(-1, AlchemyTableManager.GetIndexWithValue(AlchemyTable.iAlchemyPointid, 1));
	}

	[Fact]
	public void RunesPossibleForAWeightCoverEveryGradeThatCanDrop()
	{
		UnityEngine.Engine.Reset();
		ResourceManager.ClearLoadedAssetBundles();
		foreach (Type t in new[] { typeof(RuneRewardManager), typeof(RuneTableManager) })
			t.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		HandDecryptedBundle("runereward_cn", "{ \"runereward_cn\": { \"type\": \"RuneRewardManager\", \"fields\": { \"_data\": [" +
			"{ \"_weightNo\": 7, \"_runeSlot\": 1, \"_runeGrade4\": 50, \"_runeGrade5\": 30, \"_runeGrade6\": 20 } ] } } }");
		HandDecryptedBundle("runetable_cn", "{ \"runetable_cn\": { \"type\": \"RuneTableManager\", \"fields\": { \"_data\": [" +
			"{ \"_runeId\": 1041, \"_runeSlot\": 1, \"_runeGrade\": 4 }, { \"_runeId\": 1051, \"_runeSlot\": 1, \"_runeGrade\": 5 }," +
			"{ \"_runeId\": 1061, \"_runeSlot\": 1, \"_runeGrade\": 6 }, { \"_runeId\": 2061, \"_runeSlot\": 2, \"_runeGrade\": 6 } ] } } }");
		try
		{
			// Weight 7 rewards slot 1 with grades 4, 5 and 6, so the expected runes are 1041, 1051
			// and 1061. Rune 2061 is left out because it is in slot 2.
			Assert.Equal(new[] { 1041, 1051, 1061 }, RuneRewardManager.GetRunePossible(7));
		}
		finally
		{
			// Resetting in finally keeps these tables away from later tests even when the
			// assertion fails.
			foreach (Type t in new[] { typeof(RuneRewardManager), typeof(RuneTableManager) })
				t.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			ResourceManager.ClearLoadedAssetBundles();
		}
	}

	[Fact]
	public void RowReadsItsCsvRecordAndKeepsItselfOnAnEmptyOne()
	{
		// With no header record, the first line is read as data.
		CsvConfiguration config = new CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture) { HasHeaderRecord = false };
		CsvReader reader = new CsvReader(new StringReader("3,1A,500,20,-1,4,7\n,,,,,,\n"), config);
		AlchemyTable row = new AlchemyTable();

		Assert.True(reader.Read());
		row.ReadData(reader);
		Assert.Equal(3, row.grade);
		// The second column "1A" is read as hex, giving 26.
		Assert.Equal(0x1A, row.alchemyPointid);
		Assert.Equal(500, row.alchemyMax);
		Assert.Equal(-1, row.alchemySetcountid);
		Assert.Equal(7, row.alchemyRewardSet);

		// The second record is all empty, and the row is expected to keep the values from the
		// first record, such as setcount 4.
		Assert.True(reader.Read());
		row.ReadData(reader);
		Assert.Equal(0x1A, row.alchemyPointid);
		Assert.Equal(4, row.alchemySetcount);
	}

	[Fact]
	public void HexIdsKeepTheirAbsentMarkerAndRejectOtherText()
	{
		Assert.Equal(-1, DataFunc.ConvertHexU32(null));
		Assert.Equal(-1, DataFunc.ConvertHexU32(""));
		Assert.Equal(-1, DataFunc.ConvertHexU32("FFFFFFFF"));

		// Assert.Throws<Exception> requires the exact Exception type, and its message must name
		// the rejected text.
		Exception e = Assert.Throws<Exception>(() => DataFunc.ConvertHexU32("G1"));
		Assert.Contains("G1", e.Message);
	}
}
