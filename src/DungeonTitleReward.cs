using CsvHelper;
using System;
using UnityEngine;
using CsvHelper.Configuration;

/// <summary>
/// DungeonTitleReward data definition
/// </summary>
[Serializable]
public class DungeonTitleReward
{
	//<template>
	public const byte iDgId = 0;
	/// <summary>
	/// Column constants double as the CSV column order and the GetValueAtIndex case numbers.
	/// </summary>
	public const byte iCategory = 1;
	public const byte iMainTitleIcon = 2;
	public const byte iMainTitleIcon2 = 3;
	[SerializeField]
	private int _dgId;
	[SerializeField]
	private int _category;
	[SerializeField]
	private int _mainTitleIcon;
	[SerializeField]
	private string _mainTitleIcon2;
	//</template>


	public int dgId
	{
		get
		{
			return _dgId;
		}
		set
		{
			_dgId = value;
		}
	}
	public int category
	{
		get
		{
			return _category;
		}
		set
		{
			_category = value;
		}
	}
	public int mainTitleIcon
	{
		get
		{
			return _mainTitleIcon;
		}
		set
		{
			_mainTitleIcon = value;
		}
	}
	public string mainTitleIcon2
	{
		get
		{
			return _mainTitleIcon2;
		}
		set
		{
			_mainTitleIcon2 = value;
		}
	}

	/// <summary>
	/// read data from csv reader
	/// </summary>
	/// <param name="reader">reader</param>
	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves the fields at their current values.
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		//<fields reader="reader">
		dgId = DataFunc.ConvertHexU32(reader.GetField(iDgId));
		category = reader.GetField<int>(iCategory);
		// mainTitleIcon goes through the same hex conversion as dgId, while category is a plain
		// int. mainTitleIcon2 is kept as raw text.
		mainTitleIcon = DataFunc.ConvertHexU32(reader.GetField(iMainTitleIcon));
		mainTitleIcon2 = reader.GetField(iMainTitleIcon2);

		//</fields>
	}

	/// <summary>
	/// get value at index
	/// </summary>
	/// <param name="index">field no</param>
	/// <returns>field value</returns>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			//<cases>
			case iDgId: return dgId;
			case iCategory: return category;
			case iMainTitleIcon: return mainTitleIcon;
			// This is the only string column, so a value-lookup on it compares the text directly.
			case iMainTitleIcon2: return mainTitleIcon2;
			//</cases>
			default:return null;
		}
	}

	/// <summary>
	/// copy data to other
	/// </summary>
	/// <param name="other">other</param>
	public void CopyTo(DungeonTitleReward other)
	{
		//<copys>
		other.dgId = dgId;
		// The string is assigned by reference, which is harmless because strings are immutable.
		other.category = category;
		other.mainTitleIcon = mainTitleIcon;
		other.mainTitleIcon2 = mainTitleIcon2;
		//</copys >
	}
}
