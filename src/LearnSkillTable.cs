/*
 * A CSV row that ReadData fills and GetValueAtIndex reads back by column number. The i-prefixed
 * byte constants are the column numbers both of them use, so a column moves in one place. Each
 * property wraps a serialized field, which keeps the row inside Unity's serialization.
 */
using UnityEngine;
using CsvHelper;

/// <summary>
/// Which skills a creature of at least this grade and level has learned, and whether its C2 and C3
/// friendly heroes may be used.
/// </summary>
[System.Serializable]
public class LearnSkillTable
{
	/// <summary>
	/// Columns 0 to 7, in file order; a new column needs a constant, a read in ReadData and a case
	/// in GetValueAtIndex.
	/// </summary>
	public const byte iGrade = 0;
	public const byte iLevel = 1;
	public const byte iSkill1 = 2;
	public const byte iSkill2 = 3;
	public const byte iSkill3 = 4;
	public const byte iSkill4 = 5;
	public const byte iLoveC2 = 6;
	public const byte iLoveC3 = 7;

	/// <summary>
	/// Unity serializes these private fields, while the properties below only pass values through.
	/// </summary>
	[SerializeField]
	private int _grade;
	[SerializeField]
	private int _level;
	[SerializeField]
	private bool _skill1;
	[SerializeField]
	private bool _skill2;
	[SerializeField]
	private bool _skill3;
	[SerializeField]
	private bool _skill4;
	[SerializeField]
	private bool _loveC2;
	[SerializeField]
	private bool _loveC3;

	public int grade { get { return _grade; } set { _grade = value; } }
	public int level { get { return _level; } set { _level = value; } }
	public bool skill1 { get { return _skill1; } set { _skill1 = value; } }
	public bool skill2 { get { return _skill2; } set { _skill2 = value; } }
	public bool skill3 { get { return _skill3; } set { _skill3 = value; } }
	public bool skill4 { get { return _skill4; } set { _skill4 = value; } }
	public bool loveC2 { get { return _loveC2; } set { _loveC2 = value; } }
	public bool loveC3 { get { return _loveC3; } set { _loveC3 = value; } }

	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves every field as it was, so a fresh row keeps 0
		// and false.
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// The fields are written one by one, so a cell that CsvHelper cannot convert throws after
		// the earlier columns are already set.
		grade = reader.GetField<int>(iGrade);
		level = reader.GetField<int>(iLevel);
		skill1 = reader.GetField<bool>(iSkill1);
		skill2 = reader.GetField<bool>(iSkill2);
		skill3 = reader.GetField<bool>(iSkill3);
		skill4 = reader.GetField<bool>(iSkill4);
		loveC2 = reader.GetField<bool>(iLoveC2);
		loveC3 = reader.GetField<bool>(iLoveC3);
	}

	/// <summary>
	/// The field at a column number, boxed; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// The const byte case labels match the int index by implicit conversion; for example, 6
		// returns loveC2 boxed as bool, and 8 returns null.
		switch (index)
		{
		case iGrade: return grade;
		case iLevel: return level;
		case iSkill1: return skill1;
		case iSkill2: return skill2;
		case iSkill3: return skill3;
		case iSkill4: return skill4;
		case iLoveC2: return loveC2;
		case iLoveC3: return loveC3;
		default: return null;
		}
	}
}
