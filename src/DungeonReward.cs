/*
 * Holds one row of a dungeon reward table: 41 values read from a CSV record by column position.
 * Each value sits in a private field that Unity can serialize and is exposed through a plain
 * get/set property. The i-prefixed byte constants are the one map between column number and value.
 * ReadData uses them to pull columns out of a CsvReader, GetValueAtIndex uses them to return a
 * value by number, and CopyTo writes all the values into another instance. DungeonRewardManager
 * keeps an array of these rows and finds a row either by dgId or by comparing GetValueAtIndex
 * results as strings.
 */
using CsvHelper;
using System;
using UnityEngine;
using CsvHelper.Configuration;

/// <summary>
/// DungeonReward data definition
/// </summary>
[Serializable]
public class DungeonReward
{
	//<template>
	public const byte iDgId = 0;
	/// <summary>
	/// Each constant is both the zero-based CSV column that ReadData reads and the case label in
	/// GetValueAtIndex. The numbers run from 0 to 40 with no gaps, so adding a column means a new
	/// constant plus matching lines in ReadData, GetValueAtIndex and CopyTo.
	/// </summary>
	public const byte iMainRewardCreaturerexp = 1;
	public const byte iMainRewardGold = 2;
	public const byte iMainRewardPlayerexp = 3;
	public const byte iRewardFirst = 4;
	public const byte iRewardFirstRate = 5;
	public const byte iRewardDaily = 6;
	public const byte iRewardCreatureChance = 7;
	public const byte iRewardCreatureLevelMin = 8;
	public const byte iRewardCreatureMax = 9;
	public const byte iRewardGoldChance = 10;
	public const byte iRewardGoldMin = 11;
	public const byte iRewardGoldMax = 12;
	public const byte iRewardManastoneChance = 13;
	public const byte iRewardManastoneMin = 14;
	public const byte iRewardManastoneMax = 15;
	public const byte iRewardEquipChance = 16;
	public const byte iRewardEquipTable = 17;
	public const byte iRewardRuneChance = 18;
	public const byte iRewardRuneTable = 19;
	public const byte iRewardExpcreatureChance = 20;
	public const byte iRewardExpcreatureId = 21;
	public const byte iRewardExpcreatureTable = 22;
	public const byte iRewardExpcreatureLevelMin = 23;
	public const byte iRewardExpcreatureMax = 24;
	public const byte iRewardRebirthgolemChance = 25;
	public const byte iRewardRebirthgolemId = 26;
	public const byte iRewardRebirthgolemTable = 27;
	public const byte iRewardGeneChance = 28;
	public const byte iRewardGeneId = 29;
	public const byte iRewardGeneMin = 30;
	public const byte iRewardGeneMax = 31;
	public const byte iRewardItemChance = 32;
	public const byte iRewardItemId = 33;
	public const byte iRewardItemTable = 34;
	public const byte iRewardItemMin = 35;
	public const byte iRewardItemMax = 36;
	public const byte iRewardEnergyChance = 37;
	public const byte iRewardEnergy = 38;
	public const byte iRewardBox = 39;
	public const byte iRewardBoxTable = 40;
	/// <summary>
	/// Unity stores these private SerializeField fields when the manager asset serializes its
	/// DungeonReward array; the properties below add no logic on top of them.
	/// </summary>
	[SerializeField]
	private int _dgId;
	[SerializeField]
	private int _mainRewardCreaturerexp;
	[SerializeField]
	private int _mainRewardGold;
	[SerializeField]
	private int _mainRewardPlayerexp;
	/// <summary>
	/// _rewardFirst is a byte, so its column must hold a whole number from 0 to 255.
	/// </summary>
	[SerializeField]
	private byte _rewardFirst;
	/// <summary>
	/// _rewardFirstRate is the only float value in the row.
	/// </summary>
	[SerializeField]
	private float _rewardFirstRate;
	[SerializeField]
	private int _rewardDaily;
	[SerializeField]
	private int _rewardCreatureChance;
	[SerializeField]
	private int _rewardCreatureLevelMin;
	[SerializeField]
	private int _rewardCreatureMax;
	[SerializeField]
	private int _rewardGoldChance;
	[SerializeField]
	private int _rewardGoldMin;
	[SerializeField]
	private int _rewardGoldMax;
	[SerializeField]
	private int _rewardManastoneChance;
	[SerializeField]
	private int _rewardManastoneMin;
	[SerializeField]
	private int _rewardManastoneMax;
	[SerializeField]
	private int _rewardEquipChance;
	[SerializeField]
	private int _rewardEquipTable;
	[SerializeField]
	private int _rewardRuneChance;
	[SerializeField]
	private int _rewardRuneTable;
	[SerializeField]
	private int _rewardExpcreatureChance;
	[SerializeField]
	private int _rewardExpcreatureId;
	[SerializeField]
	private int _rewardExpcreatureTable;
	[SerializeField]
	private int _rewardExpcreatureLevelMin;
	[SerializeField]
	private int _rewardExpcreatureMax;
	[SerializeField]
	private int _rewardRebirthgolemChance;
	[SerializeField]
	private int _rewardRebirthgolemId;
	[SerializeField]
	private int _rewardRebirthgolemTable;
	[SerializeField]
	private int _rewardGeneChance;
	[SerializeField]
	private int _rewardGeneId;
	/// <summary>
	/// The gene and item Min/Max pairs are bytes, while the creature, gold, manastone and
	/// expcreature bounds are int, so only these four cap at 255.
	/// </summary>
	[SerializeField]
	private byte _rewardGeneMin;
	[SerializeField]
	private byte _rewardGeneMax;
	[SerializeField]
	private int _rewardItemChance;
	[SerializeField]
	private int _rewardItemId;
	[SerializeField]
	private int _rewardItemTable;
	[SerializeField]
	private byte _rewardItemMin;
	[SerializeField]
	private byte _rewardItemMax;
	[SerializeField]
	private int _rewardEnergyChance;
	[SerializeField]
	private int _rewardEnergy;
	[SerializeField]
	private int _rewardBox;
	[SerializeField]
	private int _rewardBoxTable;
	//</template>


	public int dgId
	{
		// GetData in DungeonRewardManager matches on dgId and returns the first row in array order
		// whose dgId equals the id. If two rows share a dgId, GetData never returns the later one.
		get
		{
			return _dgId;
		}
		set
		{
			_dgId = value;
		}
	}
	public int mainRewardCreaturerexp
	{
		get
		{
			return _mainRewardCreaturerexp;
		}
		set
		{
			_mainRewardCreaturerexp = value;
		}
	}
	public int mainRewardGold
	{
		get
		{
			return _mainRewardGold;
		}
		set
		{
			_mainRewardGold = value;
		}
	}
	public int mainRewardPlayerexp
	{
		get
		{
			return _mainRewardPlayerexp;
		}
		set
		{
			_mainRewardPlayerexp = value;
		}
	}
	public byte rewardFirst
	{
		get
		{
			return _rewardFirst;
		}
		set
		{
			_rewardFirst = value;
		}
	}
	public float rewardFirstRate
	{
		get
		{
			return _rewardFirstRate;
		}
		set
		{
			_rewardFirstRate = value;
		}
	}
	public int rewardDaily
	{
		get
		{
			return _rewardDaily;
		}
		set
		{
			_rewardDaily = value;
		}
	}
	public int rewardCreatureChance
	{
		get
		{
			return _rewardCreatureChance;
		}
		set
		{
			_rewardCreatureChance = value;
		}
	}
	public int rewardCreatureLevelMin
	{
		get
		{
			return _rewardCreatureLevelMin;
		}
		set
		{
			_rewardCreatureLevelMin = value;
		}
	}
	public int rewardCreatureMax
	{
		get
		{
			return _rewardCreatureMax;
		}
		set
		{
			_rewardCreatureMax = value;
		}
	}
	public int rewardGoldChance
	{
		get
		{
			return _rewardGoldChance;
		}
		set
		{
			_rewardGoldChance = value;
		}
	}
	public int rewardGoldMin
	{
		get
		{
			return _rewardGoldMin;
		}
		// Setters store the value as given and check no ranges or Min/Max order; for example,
		// rewardGoldMin 500 with rewardGoldMax 100 is kept exactly as is.
		set
		{
			_rewardGoldMin = value;
		}
	}
	public int rewardGoldMax
	{
		get
		{
			return _rewardGoldMax;
		}
		set
		{
			_rewardGoldMax = value;
		}
	}
	public int rewardManastoneChance
	{
		get
		{
			return _rewardManastoneChance;
		}
		set
		{
			_rewardManastoneChance = value;
		}
	}
	public int rewardManastoneMin
	{
		get
		{
			return _rewardManastoneMin;
		}
		set
		{
			_rewardManastoneMin = value;
		}
	}
	public int rewardManastoneMax
	{
		get
		{
			return _rewardManastoneMax;
		}
		set
		{
			_rewardManastoneMax = value;
		}
	}
	public int rewardEquipChance
	{
		get
		{
			return _rewardEquipChance;
		}
		set
		{
			_rewardEquipChance = value;
		}
	}
	public int rewardEquipTable
	{
		get
		{
			return _rewardEquipTable;
		}
		set
		{
			_rewardEquipTable = value;
		}
	}
	public int rewardRuneChance
	{
		get
		{
			return _rewardRuneChance;
		}
		set
		{
			_rewardRuneChance = value;
		}
	}
	public int rewardRuneTable
	{
		get
		{
			return _rewardRuneTable;
		}
		set
		{
			_rewardRuneTable = value;
		}
	}
	public int rewardExpcreatureChance
	{
		get
		{
			return _rewardExpcreatureChance;
		}
		set
		{
			_rewardExpcreatureChance = value;
		}
	}
	public int rewardExpcreatureId
	{
		get
		{
			return _rewardExpcreatureId;
		}
		set
		{
			_rewardExpcreatureId = value;
		}
	}
	public int rewardExpcreatureTable
	{
		get
		{
			return _rewardExpcreatureTable;
		}
		set
		{
			_rewardExpcreatureTable = value;
		}
	}
	public int rewardExpcreatureLevelMin
	{
		get
		{
			return _rewardExpcreatureLevelMin;
		}
		set
		{
			_rewardExpcreatureLevelMin = value;
		}
	}
	public int rewardExpcreatureMax
	{
		get
		{
			return _rewardExpcreatureMax;
		}
		set
		{
			_rewardExpcreatureMax = value;
		}
	}
	public int rewardRebirthgolemChance
	{
		get
		{
			return _rewardRebirthgolemChance;
		}
		set
		{
			_rewardRebirthgolemChance = value;
		}
	}
	public int rewardRebirthgolemId
	{
		get
		{
			return _rewardRebirthgolemId;
		}
		set
		{
			_rewardRebirthgolemId = value;
		}
	}
	public int rewardRebirthgolemTable
	{
		get
		{
			return _rewardRebirthgolemTable;
		}
		set
		{
			_rewardRebirthgolemTable = value;
		}
	}
	public int rewardGeneChance
	{
		get
		{
			return _rewardGeneChance;
		}
		set
		{
			_rewardGeneChance = value;
		}
	}
	public int rewardGeneId
	{
		get
		{
			return _rewardGeneId;
		}
		set
		{
			_rewardGeneId = value;
		}
	}
	/// <summary>
	/// Being a byte, this property takes only 0 to 255; an int such as 300 must be cast first, and
	/// an unchecked (byte)300 becomes 44.
	/// </summary>
	public byte rewardGeneMin
	{
		get
		{
			return _rewardGeneMin;
		}
		set
		{
			_rewardGeneMin = value;
		}
	}
	public byte rewardGeneMax
	{
		get
		{
			return _rewardGeneMax;
		}
		set
		{
			_rewardGeneMax = value;
		}
	}
	public int rewardItemChance
	{
		get
		{
			return _rewardItemChance;
		}
		set
		{
			_rewardItemChance = value;
		}
	}
	public int rewardItemId
	{
		get
		{
			return _rewardItemId;
		}
		set
		{
			_rewardItemId = value;
		}
	}
	public int rewardItemTable
	{
		get
		{
			return _rewardItemTable;
		}
		set
		{
			_rewardItemTable = value;
		}
	}
	public byte rewardItemMin
	{
		get
		{
			return _rewardItemMin;
		}
		set
		{
			_rewardItemMin = value;
		}
	}
	public byte rewardItemMax
	{
		get
		{
			return _rewardItemMax;
		}
		set
		{
			_rewardItemMax = value;
		}
	}
	public int rewardEnergyChance
	{
		get
		{
			return _rewardEnergyChance;
		}
		set
		{
			_rewardEnergyChance = value;
		}
	}
	public int rewardEnergy
	{
		get
		{
			return _rewardEnergy;
		}
		set
		{
			_rewardEnergy = value;
		}
	}
	public int rewardBox
	{
		get
		{
			return _rewardBox;
		}
		set
		{
			_rewardBox = value;
		}
	}
	public int rewardBoxTable
	{
		get
		{
			return _rewardBoxTable;
		}
		set
		{
			_rewardBoxTable = value;
		}
	}

	/// <summary>
	/// read data from csv reader
	/// </summary>
	/// <param name="reader">reader</param>
	public void ReadData(CsvReader reader)
	{
		// Returns before touching any field when there is no reader or the current record is
		// empty, so the row keeps its earlier values (all zero for a new instance). The null test
		// comes first, so IsRecordEmpty is never called on a null reader.
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		//<fields reader="reader">
		dgId = DataFunc.ConvertHexU32(reader.GetField(iDgId));
		// Columns are read by position, not by header name, so the CSV column order must match the
		// constants. A reordered sheet still loads but fills the wrong properties; for example,
		// swapping columns 2 and 3 puts player exp numbers into mainRewardGold.
		mainRewardCreaturerexp = reader.GetField<int>(iMainRewardCreaturerexp);
		mainRewardGold = reader.GetField<int>(iMainRewardGold);
		mainRewardPlayerexp = reader.GetField<int>(iMainRewardPlayerexp);
		// GetField<byte> accepts only 0 to 255; a cell such as 300 or -1 cannot convert and makes
		// CsvHelper throw. The properties assigned above are then already set, and the ones below
		// keep their old values.
		rewardFirst = reader.GetField<byte>(iRewardFirst);
		rewardFirstRate = reader.GetField<float>(iRewardFirstRate);
		rewardDaily = reader.GetField<int>(iRewardDaily);
		rewardCreatureChance = reader.GetField<int>(iRewardCreatureChance);
		rewardCreatureLevelMin = reader.GetField<int>(iRewardCreatureLevelMin);
		rewardCreatureMax = reader.GetField<int>(iRewardCreatureMax);
		rewardGoldChance = reader.GetField<int>(iRewardGoldChance);
		rewardGoldMin = reader.GetField<int>(iRewardGoldMin);
		rewardGoldMax = reader.GetField<int>(iRewardGoldMax);
		rewardManastoneChance = reader.GetField<int>(iRewardManastoneChance);
		rewardManastoneMin = reader.GetField<int>(iRewardManastoneMin);
		rewardManastoneMax = reader.GetField<int>(iRewardManastoneMax);
		rewardEquipChance = reader.GetField<int>(iRewardEquipChance);
		rewardEquipTable = reader.GetField<int>(iRewardEquipTable);
		rewardRuneChance = reader.GetField<int>(iRewardRuneChance);
		rewardRuneTable = reader.GetField<int>(iRewardRuneTable);
		rewardExpcreatureChance = reader.GetField<int>(iRewardExpcreatureChance);
		// Like dgId and the Rebirthgolem, Gene and Item ids, this id is read as raw text and
		// passed through DataFunc.ConvertHexU32 instead of GetField<int>. Its cell text must
		// therefore suit that function, not CsvHelper's int parsing.
		rewardExpcreatureId = DataFunc.ConvertHexU32(reader.GetField(iRewardExpcreatureId));
		rewardExpcreatureTable = reader.GetField<int>(iRewardExpcreatureTable);
		rewardExpcreatureLevelMin = reader.GetField<int>(iRewardExpcreatureLevelMin);
		rewardExpcreatureMax = reader.GetField<int>(iRewardExpcreatureMax);
		rewardRebirthgolemChance = reader.GetField<int>(iRewardRebirthgolemChance);
		rewardRebirthgolemId = DataFunc.ConvertHexU32(reader.GetField(iRewardRebirthgolemId));
		rewardRebirthgolemTable = reader.GetField<int>(iRewardRebirthgolemTable);
		rewardGeneChance = reader.GetField<int>(iRewardGeneChance);
		rewardGeneId = DataFunc.ConvertHexU32(reader.GetField(iRewardGeneId));
		// The same 0 to 255 byte limit applies to both gene bounds here and to the item Min/Max
		// columns further down.
		rewardGeneMin = reader.GetField<byte>(iRewardGeneMin);
		rewardGeneMax = reader.GetField<byte>(iRewardGeneMax);
		rewardItemChance = reader.GetField<int>(iRewardItemChance);
		rewardItemId = DataFunc.ConvertHexU32(reader.GetField(iRewardItemId));
		rewardItemTable = reader.GetField<int>(iRewardItemTable);
		rewardItemMin = reader.GetField<byte>(iRewardItemMin);
		rewardItemMax = reader.GetField<byte>(iRewardItemMax);
		rewardEnergyChance = reader.GetField<int>(iRewardEnergyChance);
		rewardEnergy = reader.GetField<int>(iRewardEnergy);
		rewardBox = reader.GetField<int>(iRewardBox);
		// Column 40 is the last one read, so extra columns beyond it in a record are ignored.
		rewardBoxTable = reader.GetField<int>(iRewardBoxTable);

		//</fields>
	}

	/// <summary>
	/// get value at index
	/// </summary>
	/// <param name="index">field no</param>
	/// <returns>field value</returns>
	public object GetValueAtIndex(int index)
	{
		// The int index is matched against the byte constants. Indexes 0 to 40 return the matching
		// property, boxed as int, byte or float; any other number, including a negative one, falls
		// to default and returns null. GetDataWithValue and GetIndexWithValue in the manager call
		// ToString on this result, so they need a fieldNo in that range.
		switch (index)
		{
			//<cases>
			case iDgId: return dgId;
			case iMainRewardCreaturerexp: return mainRewardCreaturerexp;
			case iMainRewardGold: return mainRewardGold;
			case iMainRewardPlayerexp: return mainRewardPlayerexp;
			// rewardFirst comes back as a boxed byte, not an int, so unboxing the result with
			// (int) throws InvalidCastException. The manager's lookups compare ToString text
			// instead, where byte 3 and int 3 both give "3".
			case iRewardFirst: return rewardFirst;
			case iRewardFirstRate: return rewardFirstRate;
			case iRewardDaily: return rewardDaily;
			case iRewardCreatureChance: return rewardCreatureChance;
			case iRewardCreatureLevelMin: return rewardCreatureLevelMin;
			case iRewardCreatureMax: return rewardCreatureMax;
			case iRewardGoldChance: return rewardGoldChance;
			case iRewardGoldMin: return rewardGoldMin;
			case iRewardGoldMax: return rewardGoldMax;
			case iRewardManastoneChance: return rewardManastoneChance;
			case iRewardManastoneMin: return rewardManastoneMin;
			case iRewardManastoneMax: return rewardManastoneMax;
			case iRewardEquipChance: return rewardEquipChance;
			case iRewardEquipTable: return rewardEquipTable;
			case iRewardRuneChance: return rewardRuneChance;
			case iRewardRuneTable: return rewardRuneTable;
			case iRewardExpcreatureChance: return rewardExpcreatureChance;
			case iRewardExpcreatureId: return rewardExpcreatureId;
			case iRewardExpcreatureTable: return rewardExpcreatureTable;
			case iRewardExpcreatureLevelMin: return rewardExpcreatureLevelMin;
			case iRewardExpcreatureMax: return rewardExpcreatureMax;
			case iRewardRebirthgolemChance: return rewardRebirthgolemChance;
			case iRewardRebirthgolemId: return rewardRebirthgolemId;
			case iRewardRebirthgolemTable: return rewardRebirthgolemTable;
			case iRewardGeneChance: return rewardGeneChance;
			case iRewardGeneId: return rewardGeneId;
			case iRewardGeneMin: return rewardGeneMin;
			case iRewardGeneMax: return rewardGeneMax;
			case iRewardItemChance: return rewardItemChance;
			case iRewardItemId: return rewardItemId;
			case iRewardItemTable: return rewardItemTable;
			case iRewardItemMin: return rewardItemMin;
			case iRewardItemMax: return rewardItemMax;
			case iRewardEnergyChance: return rewardEnergyChance;
			case iRewardEnergy: return rewardEnergy;
			case iRewardBox: return rewardBox;
			// The cases follow column order; two constants with the same value would be a compile
			// error here because the case labels would repeat.
			case iRewardBoxTable: return rewardBoxTable;
			//</cases>
			default:return null;
		}
	}

	/// <summary>
	/// copy data to other
	/// </summary>
	/// <param name="other">other</param>
	public void CopyTo(DungeonReward other)
	{
		//<copys>
		other.dgId = dgId;
		// other is written through its setters one value at a time and must not be null. All 41
		// values are int, byte or float, so the copy shares nothing with this row, and later
		// changes to either row do not show in the other. dgId is copied too, so afterwards both
		// rows answer to the same id.
		other.mainRewardCreaturerexp = mainRewardCreaturerexp;
		other.mainRewardGold = mainRewardGold;
		other.mainRewardPlayerexp = mainRewardPlayerexp;
		other.rewardFirst = rewardFirst;
		other.rewardFirstRate = rewardFirstRate;
		other.rewardDaily = rewardDaily;
		other.rewardCreatureChance = rewardCreatureChance;
		other.rewardCreatureLevelMin = rewardCreatureLevelMin;
		other.rewardCreatureMax = rewardCreatureMax;
		other.rewardGoldChance = rewardGoldChance;
		other.rewardGoldMin = rewardGoldMin;
		other.rewardGoldMax = rewardGoldMax;
		other.rewardManastoneChance = rewardManastoneChance;
		other.rewardManastoneMin = rewardManastoneMin;
		other.rewardManastoneMax = rewardManastoneMax;
		other.rewardEquipChance = rewardEquipChance;
		other.rewardEquipTable = rewardEquipTable;
		other.rewardRuneChance = rewardRuneChance;
		other.rewardRuneTable = rewardRuneTable;
		other.rewardExpcreatureChance = rewardExpcreatureChance;
		other.rewardExpcreatureId = rewardExpcreatureId;
		other.rewardExpcreatureTable = rewardExpcreatureTable;
		other.rewardExpcreatureLevelMin = rewardExpcreatureLevelMin;
		other.rewardExpcreatureMax = rewardExpcreatureMax;
		other.rewardRebirthgolemChance = rewardRebirthgolemChance;
		other.rewardRebirthgolemId = rewardRebirthgolemId;
		other.rewardRebirthgolemTable = rewardRebirthgolemTable;
		other.rewardGeneChance = rewardGeneChance;
		other.rewardGeneId = rewardGeneId;
		other.rewardGeneMin = rewardGeneMin;
		other.rewardGeneMax = rewardGeneMax;
		other.rewardItemChance = rewardItemChance;
		other.rewardItemId = rewardItemId;
		other.rewardItemTable = rewardItemTable;
		other.rewardItemMin = rewardItemMin;
		other.rewardItemMax = rewardItemMax;
		other.rewardEnergyChance = rewardEnergyChance;
		other.rewardEnergy = rewardEnergy;
		other.rewardBox = rewardBox;
		// A new column must also be added here; otherwise CopyTo leaves that property of other
		// unchanged.
		other.rewardBoxTable = rewardBoxTable;
		//</copys >
	}
}
