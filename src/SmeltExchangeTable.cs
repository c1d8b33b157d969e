/*
 * Holds one row of a smelt exchange table with seven columns. ReadData fills it from a CSV record,
 * GetValueAtIndex reads it back by column number, and CopyTo copies every column into another row.
 * The iXxx constants give those column numbers. Columns 0, 2 and 5 go through
 * DataFunc.ConvertHexU32 as raw text, while the others use typed CsvHelper reads.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class SmeltExchangeTable
{
	public const byte iId = 0;
	public const byte iExchange = 1;
	public const byte iBaseMetal = 2;
	public const byte iBaseMetalCount = 3;
	public const byte iGold = 4;
	public const byte iResultMetal = 5;
	public const byte iResultMetalCount = 6;

	[SerializeField]
	private int							    _id;
	[SerializeField]
	private byte							_exchange;
	[SerializeField]
	private int							    _baseMetal;
	[SerializeField]
	private byte							_baseMetalCount;
	[SerializeField]
	private int							    _gold;
	[SerializeField]
	private int							    _resultMetal;
	[SerializeField]
	private byte							_resultMetalCount;

	public int id { get{ return _id; } set { _id = value; } }
	public byte exchange { get{ return _exchange; } set { _exchange = value; } }
	public int baseMetal { get{ return _baseMetal; } set { _baseMetal = value; } }
	public byte baseMetalCount { get{ return _baseMetalCount; } set { _baseMetalCount = value; } }
	public int gold { get{ return _gold; } set { _gold = value; } }
	public int resultMetal { get{ return _resultMetal; } set { _resultMetal = value; } }
	public byte resultMetalCount { get{ return _resultMetalCount; } set { _resultMetalCount = value; } }

	#region Public Method
	/// <summary>
	/// A null reader or an empty record returns without touching the fields. Byte columns 1, 3 and
	/// 6 accept only 0–255, so a count of 300 fails to convert.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
	    if (reader == null || reader.IsRecordEmpty())
	        return;

		id = DataFunc.ConvertHexU32(reader.GetField(0));
		exchange = reader.GetField<byte>(1);
		baseMetal = DataFunc.ConvertHexU32(reader.GetField(2));
		baseMetalCount = reader.GetField<byte>(3);
		gold = reader.GetField<int>(4);
		resultMetal = DataFunc.ConvertHexU32(reader.GetField(5));
		resultMetalCount = reader.GetField<byte>(6);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return id;
			case 1: return exchange;
			case 2: return baseMetal;
			case 3: return baseMetalCount;
			case 4: return gold;
			case 5: return resultMetal;
			case 6: return resultMetalCount;
		}
		
		// Any index outside 0–6 gives null.
		return null;
	}
	
	/// <summary>
	/// Overwrites all seven columns of other, which must not be null.
	/// </summary>
	public void CopyTo(SmeltExchangeTable other)
	{
		other.id = id;
		other.exchange = exchange;
		other.baseMetal = baseMetal;
		other.baseMetalCount = baseMetalCount;
		other.gold = gold;
		other.resultMetal = resultMetal;
		other.resultMetalCount = resultMetalCount;
	}
	#endregion
}
