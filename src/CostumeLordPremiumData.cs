/*
 * Holds one row of a premium costume table from CSV: a costume number, a byte type and two
 * background strings. ReadData fills them from a CsvReader record by column position,
 * GetValueAtIndex returns one boxed by the same column number, and CopyTo copies all four onto
 * another instance.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class CostumeLordPremiumData {
	// 코스튬 고유번호 | 코스튬 타입 | 배경 | 배경2
	public const byte iCostumeNumber = 0;
	public const byte iCostumeType = 1;
	public const byte iBackground = 2;
	public const byte iBackground2 = 3;

	[SerializeField]
	private int				_costumeNumber;
	[SerializeField]
	private byte			_costumeType;
	[SerializeField]
	private string				_background;
	[SerializeField]
	private string				_background2;

	public int costumeNumber { 
		get { return _costumeNumber; } 
		set { _costumeNumber = value; }
	}
	public byte costumeType { 
		get { return _costumeType; } 
		set { _costumeType = value; }
	}
	public string background { 
		get { return _background; } 
		set { _background = value; }
	}
	public string background2 { 
		get { return _background2; } 
		set { _background2 = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves all four properties untouched.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		costumeNumber = reader.GetField<int>(iCostumeNumber);
		costumeType = reader.GetField<byte>(iCostumeType);
		background = reader.GetField<string>(iBackground);
		background2 = reader.GetField<string>(iBackground2);
	}

	/// <summary>
	/// Index 2 returns background; indexes other than 0 to 3 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iCostumeNumber : return costumeNumber;
			case iCostumeType : return costumeType;
			case iBackground : return background;
			case iBackground2 : return background2;
		}

		return null;
	}

	/// <summary>
	/// other must be non-null.
	/// </summary>
	public void CopyTo(CostumeLordPremiumData other)
	{
		other.costumeNumber = costumeNumber;
		other.costumeType = costumeType;
		other.background = background;
		other.background2 = background2;
	}
}
