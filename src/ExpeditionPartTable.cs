/*
 * Holds one row of an expedition part table. ReadData fills the row from a CSV record,
 * GetValueAtIndex reads a column back by its position, and CopyTo copies every field into another
 * instance. The i-prefixed constants give the column positions, and ReadData and GetValueAtIndex
 * use those same positions. Any column that is added or moved has to change the constant, the
 * GetField index and the switch case together.
 */
using UnityEngine;

[System.Serializable]
public class ExpeditionPartTable
{
	/// <summary>
	/// Column positions shared by ReadData and GetValueAtIndex, so each constant equals both the
	/// GetField index and the switch case for its field.
	/// </summary>
	public const byte iExpPartId = 0;	// #ExpPartId
	public const byte iName = 1;	// #Name
	public const byte iCategory = 2;	// #Category
	public const byte iRow = 3;	// #Row
	public const byte iType = 4;	// #Type
	public const byte iPartFactor = 5;	// #PartFactor
	public const byte iParsingType = 6;	// #ParsingType
	public const byte iSkillTarget = 7;	// #SkillTarget
	public const byte iLimitLevel = 8;	// #LimitLevel
	public const byte iAffectSkill = 9;	// #AffectSkill
	public const byte iIcon = 10;	// #Icon
	public const byte iDesc = 11;	// #Desc

	/// <summary>
	/// SerializeField lets Unity store these private fields in the asset, while the public
	/// properties below give code read and write access.
	/// </summary>
	[SerializeField]
	private int _expPartId;

	[SerializeField]
	private string _name;

	[SerializeField]
	private byte _category;

	[SerializeField]
	private byte _row;

	[SerializeField]
	private byte _type;

	[SerializeField]
	private float _partFactor;

	[SerializeField]
	private byte _parsingType;

	[SerializeField]
	private byte _skillTarget;

	[SerializeField]
	private int _limitLevel;

	[SerializeField]
	private int _affectSkill;

	[SerializeField]
	private string _icon;

	[SerializeField]
	private string _desc;

	public int expPartId { get { return _expPartId; } set { _expPartId = value; } }
	public string name { get { return _name; } set { _name = value; } }
	public byte category { get { return _category; } set { _category = value; } }
	public byte row { get { return _row; } set { _row = value; } }
	public byte type { get { return _type; } set { _type = value; } }
	public float partFactor { get { return _partFactor; } set { _partFactor = value; } }
	public byte parsingType { get { return _parsingType; } set { _parsingType = value; } }
	public byte skillTarget { get { return _skillTarget; } set { _skillTarget = value; } }
	public int limitLevel { get { return _limitLevel; } set { _limitLevel = value; } }
	public int affectSkill { get { return _affectSkill; } set { _affectSkill = value; } }
	public string icon { get { return _icon; } set { _icon = value; } }
	public string desc { get { return _desc; } set { _desc = value; } }

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns at once, so every field keeps its current value
		// (the type defaults on a new instance) instead of being cleared.
		if (reader == null || reader.IsRecordEmpty())
			return;

		// Columns 0 and 9 are read as raw text and passed through DataFunc.ConvertHexU32 instead
		// of GetField<int>.
		expPartId = DataFunc.ConvertHexU32(reader.GetField(0));
		name = reader.GetField<string>(1);
		// These columns go into byte fields, so their values have to lie between 0 and 255.
		category = reader.GetField<byte>(2);
		row = reader.GetField<byte>(3);
		type = reader.GetField<byte>(4);
		partFactor = reader.GetField<float>(5);
		parsingType = reader.GetField<byte>(6);
		skillTarget = reader.GetField<byte>(7);
		limitLevel = reader.GetField<int>(8);
		affectSkill = DataFunc.ConvertHexU32(reader.GetField(9));
		icon = reader.GetField<string>(10);
		desc = reader.GetField<string>(11);
	}

	/// <summary>
	/// Value-type fields come back boxed; for example, index 5 yields a boxed float. Any index
	/// outside 0 to 11 returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case 0: return expPartId;
			case 1: return name;
			case 2: return category;
			case 3: return row;
			case 4: return type;
			case 5: return partFactor;
			case 6: return parsingType;
			case 7: return skillTarget;
			case 8: return limitLevel;
			case 9: return affectSkill;
			case 10: return icon;
			case 11: return desc;
			default: return null;
		}
	}

	/// <summary>
	/// Copies field by field, and other must not be null. The string fields end up pointing at the
	/// same string objects, which is harmless because strings are immutable.
	/// </summary>
	public void CopyTo(ExpeditionPartTable other)
	{
		other.expPartId = expPartId;
		other.name = name;
		other.category = category;
		other.row = row;
		other.type = type;
		other.partFactor = partFactor;
		other.parsingType = parsingType;
		other.skillTarget = skillTarget;
		other.limitLevel = limitLevel;
		other.affectSkill = affectSkill;
		other.icon = icon;
		other.desc = desc;
	}
}
