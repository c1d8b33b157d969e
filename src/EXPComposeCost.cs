using CsvHelper;
using System;
using UnityEngine;
using CsvHelper.Configuration;

/// <summary>
/// EXPComposeCost data definition
/// </summary>
[Serializable]
public class EXPComposeCost
{
	/// <summary>
	/// Column numbers for GetDataWithValue by name: level is the base creature level column.
	/// </summary>
	public enum FieldIndex
	{
		level = iBaseCreatureLevel,
	}

	//<template>
	public const byte iBaseCreatureLevel = 0;
	/// <summary>
	/// Column constants fix the CSV order and the GetValueAtIndex case numbers.
	/// </summary>
	public const byte iNeedGold = 1;
	public const byte iSellGold = 2;
	[SerializeField]
	private int _baseCreatureLevel;
	[SerializeField]
	private int _needGold;
	[SerializeField]
	private int _sellGold;
	//</template>


	public int baseCreatureLevel
	{
		get
		{
			return _baseCreatureLevel;
		}
		set
		{
			_baseCreatureLevel = value;
		}
	}
	public int needGold
	{
		get
		{
			return _needGold;
		}
		set
		{
			_needGold = value;
		}
	}
	public int sellGold
	{
		get
		{
			return _sellGold;
		}
		set
		{
			_sellGold = value;
		}
	}

	/// <summary>
	/// read data from csv reader
	/// </summary>
	/// <param name="reader">reader</param>
	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves all three values unchanged.
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		//<fields reader="reader">
		baseCreatureLevel = reader.GetField<int>(iBaseCreatureLevel);
		needGold = reader.GetField<int>(iNeedGold);
		sellGold = reader.GetField<int>(iSellGold);

		//</fields>
	}

	/// <summary>
	/// get value at index
	/// </summary>
	/// <param name="index">field no</param>
	/// <returns>field value</returns>
	public object GetValueAtIndex(int index)
	{
		// The three values are returned boxed as int; any other index returns null.
		switch (index)
		{
			//<cases>
			case iBaseCreatureLevel: return baseCreatureLevel;
			case iNeedGold: return needGold;
			case iSellGold: return sellGold;
			//</cases>
			default:return null;
		}
	}

	/// <summary>
	/// copy data to other
	/// </summary>
	/// <param name="other">other</param>
	public void CopyTo(EXPComposeCost other)
	{
		//<copys>
		other.baseCreatureLevel = baseCreatureLevel;
		// CopyTo overwrites all three values on other, which must be non-null.
		other.needGold = needGold;
		other.sellGold = sellGold;
		//</copys >
	}
}
