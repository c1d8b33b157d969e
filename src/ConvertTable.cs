/*
 * Holds one row of a conversion table loaded from CSV: an id, a grade and four byte counts.
 * ReadData fills properties from a CsvReader record by column position, GetValueAtIndex returns a
 * property boxed as object for the same column number, and CopyTo copies each property onto
 * another instance. The byte constants act as both CSV column indexes and switch keys.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class ConvertTable {
	// 변환ID | 변환될 등급 | 보유가능옵션갯수_0 | 보유가능옵션갯수_1 | 보유가능옵션갯수_2 | 보유가능옵션갯수_3
	public const byte iConvertId = 0;
	public const byte iGrade = 1;
	public const byte iOptionHoldCount0 = 2;
	public const byte iOptionHoldCount1 = 3;
	public const byte iOptionHoldCount2 = 4;
	public const byte iOptionHoldCount3 = 5;

	[SerializeField]
	private int				_convertId;
	[SerializeField]
	private byte			_grade;
	[SerializeField]
	private byte			_optionHoldCount0;
	[SerializeField]
	private byte			_optionHoldCount1;
	[SerializeField]
	private byte			_optionHoldCount2;
	[SerializeField]
	private byte			_optionHoldCount3;

	public int convertId { 
		get { return _convertId; } 
		set { _convertId = value; }
	}
	public byte grade { 
		get { return _grade; } 
		set { _grade = value; }
	}
	public byte optionHoldCount0 { 
		get { return _optionHoldCount0; } 
		set { _optionHoldCount0 = value; }
	}
	public byte optionHoldCount1 { 
		get { return _optionHoldCount1; } 
		set { _optionHoldCount1 = value; }
	}
	public byte optionHoldCount2 { 
		get { return _optionHoldCount2; } 
		set { _optionHoldCount2 = value; }
	}
	public byte optionHoldCount3 { 
		get { return _optionHoldCount3; } 
		set { _optionHoldCount3 = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves every property untouched.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// The id column is read as raw text and converted by DataFunc.ConvertHexU32 rather than by
		// CsvHelper's typed GetField, unlike the byte columns below.
		convertId = DataFunc.ConvertHexU32(reader.GetField(iConvertId));
		grade = reader.GetField<byte>(iGrade);
		optionHoldCount0 = reader.GetField<byte>(iOptionHoldCount0);
		optionHoldCount1 = reader.GetField<byte>(iOptionHoldCount1);
		optionHoldCount2 = reader.GetField<byte>(iOptionHoldCount2);
		optionHoldCount3 = reader.GetField<byte>(iOptionHoldCount3);
	}

	/// <summary>
	/// Index 1 returns grade as a boxed byte; indexes outside 0 to 5 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iConvertId : return convertId;
			case iGrade : return grade;
			case iOptionHoldCount0 : return optionHoldCount0;
			case iOptionHoldCount1 : return optionHoldCount1;
			case iOptionHoldCount2 : return optionHoldCount2;
			case iOptionHoldCount3 : return optionHoldCount3;
		}

		return null;
	}

	public void CopyTo(ConvertTable other)
	{
		other.convertId = convertId;
		other.grade = grade;
		other.optionHoldCount0 = optionHoldCount0;
		other.optionHoldCount1 = optionHoldCount1;
		other.optionHoldCount2 = optionHoldCount2;
		other.optionHoldCount3 = optionHoldCount3;
	}
}
