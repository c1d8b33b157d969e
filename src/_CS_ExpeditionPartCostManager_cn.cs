/*
 * ExpeditionPartCost holds one CSV row of part cost data. ReadData fills it, GetValueAtIndex reads
 * a column back by position, and CopyTo copies it into another instance. The constants give the
 * column positions that ReadData and GetValueAtIndex share. ExpeditionPartCostManager_CN derives
 * from ExpeditionPartCostManager and declares nothing of its own.
 */
using UnityEngine;

[System.Serializable]
public class ExpeditionPartCost
{
	/// <summary>
	/// Column positions shared by ReadData and GetValueAtIndex.
	/// </summary>
	public const byte iPartsIdx = 0;	// #PartsIdx
	public const byte iPartsType = 1;	// #PartsType
	public const byte iPartsLevel = 2;	// #PartsLevel
	public const byte iPartsTarget = 3;	// #PartsTarget
	public const byte iPartsMod = 4;	// #PartsMod
	public const byte iGoldCost = 5;	// #GoldCost

	[SerializeField]
	private int _partsIdx;

	[SerializeField]
	private byte _partsType;

	[SerializeField]
	private byte _partsLevel;

	[SerializeField]
	private int _partsTarget;

	[SerializeField]
	private int _partsMod;

	[SerializeField]
	private int _goldCost;

	public int partsIdx { get { return _partsIdx; } set { _partsIdx = value; } }
	public byte partsType { get { return _partsType; } set { _partsType = value; } }
	public byte partsLevel { get { return _partsLevel; } set { _partsLevel = value; } }
	public int partsTarget { get { return _partsTarget; } set { _partsTarget = value; } }
	public int partsMod { get { return _partsMod; } set { _partsMod = value; } }
	public int goldCost { get { return _goldCost; } set { _goldCost = value; } }

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Returns without assigning anything when the reader is null or the record is empty.
		if (reader == null || reader.IsRecordEmpty())
			return;

		// Columns 0 and 3 go through DataFunc.ConvertHexU32; the rest use typed GetField calls.
		partsIdx = DataFunc.ConvertHexU32(reader.GetField(0));
		partsType = reader.GetField<byte>(1);
		partsLevel = reader.GetField<byte>(2);
		partsTarget = DataFunc.ConvertHexU32(reader.GetField(3));
		partsMod = reader.GetField<int>(4);
		goldCost = reader.GetField<int>(5);
	}

	/// <summary>
	/// Returns null for any index outside 0 to 5.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case 0: return partsIdx;
			case 1: return partsType;
			case 2: return partsLevel;
			case 3: return partsTarget;
			case 4: return partsMod;
			case 5: return goldCost;
			default: return null;
		}
	}

	/// <summary>
	/// Copies all six fields into other, which must not be null.
	/// </summary>
	public void CopyTo(ExpeditionPartCost other)
	{
		other.partsIdx = partsIdx;
		other.partsType = partsType;
		other.partsLevel = partsLevel;
		other.partsTarget = partsTarget;
		other.partsMod = partsMod;
		other.goldCost = goldCost;
	}
}


// Subclass for language CN
public class ExpeditionPartCostManager_CN : ExpeditionPartCostManager
{

}
