using UnityEngine;
using CsvHelper;

/// <summary>
/// One lord active skill step: from userLevel on, the skill lordskillId is at skillLevel with its two
/// values (a base and a factor of the skill's effect).
/// </summary>
[System.Serializable]
public class ActiveSkillValue
{
	public const byte iUserLevel = 0;
	public const byte iLordskillId = 1;
	public const byte iSkillLevel = 2;
	public const byte iSkillValue1 = 3;
	public const byte iSkillValue2 = 4;

	[SerializeField]
	private int _userLevel;
	[SerializeField]
	private int _lordskillId;
	[SerializeField]
	private int _skillLevel;
	[SerializeField]
	private float _skillValue1;
	[SerializeField]
	private float _skillValue2;

	// Lord level from which this step applies; rows are looked up by it (column 0).
	public int userLevel { get { return _userLevel; } set { _userLevel = value; } }
	public int lordskillId { get { return _lordskillId; } set { _lordskillId = value; } }
	public int skillLevel { get { return _skillLevel; } set { _skillLevel = value; } }
	public float skillValue1 { get { return _skillValue1; } set { _skillValue1 = value; } }
	public float skillValue2 { get { return _skillValue2; } set { _skillValue2 = value; } }

	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		userLevel = reader.GetField<int>(iUserLevel);
		lordskillId = DataFunc.ConvertHexU32(reader.GetField(iLordskillId));
		skillLevel = reader.GetField<int>(iSkillLevel);
		skillValue1 = reader.GetField<float>(iSkillValue1);
		skillValue2 = reader.GetField<float>(iSkillValue2);
	}

	/// <summary>
	/// The field at a column number, boxed; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case iUserLevel: return userLevel;
		case iLordskillId: return lordskillId;
		case iSkillLevel: return skillLevel;
		case iSkillValue1: return skillValue1;
		case iSkillValue2: return skillValue2;
		default: return null;
		}
	}
}
