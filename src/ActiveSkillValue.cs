using System;
using UnityEngine;

/// <summary>
/// One row of the lord active skill values: the lord level that opens the row, the lord skill it
/// belongs to, that skill's level and its two power values.
/// </summary>
[Serializable]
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

	public int userLevel
	{
		get { return this._userLevel; }
		set { this._userLevel = value; }
	}

	public int lordskillId
	{
		get { return this._lordskillId; }
		set { this._lordskillId = value; }
	}

	public int skillLevel
	{
		get { return this._skillLevel; }
		set { this._skillLevel = value; }
	}

	public float skillValue1
	{
		get { return this._skillValue1; }
		set { this._skillValue1 = value; }
	}

	public float skillValue2
	{
		get { return this._skillValue2; }
		set { this._skillValue2 = value; }
	}

	/// <summary>
	/// The field value at a column index (starts from 0); an unknown index gives null.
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
