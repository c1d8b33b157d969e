/*
 * Twenty columns, 0 to 19, map one to one onto serialized fields. ReadData fills them in column
 * order, and GetValueAtIndex hands them back by the same numbers, so the two tables must change
 * together. The properties only wrap the fields. The byte fields limit their columns to 0 to 255.
 */
using System;
using UnityEngine;

/// <summary>
/// One map object row: an object or item placed on the battle map, with its look, hit points, the
/// skills it casts while alive and at death, and how it reacts to units.
/// </summary>
[Serializable]
public class MapObjectData
{
	/// <summary>
	/// _objectId, _lifeSkill and _deathSkill are filled from hex text, while every other int
	/// column, endEtcfx included, is parsed as decimal.
	/// </summary>
	[SerializeField]
	private int _objectId;

	[SerializeField]
	private string _objectName;

	[SerializeField]
	private byte _objectType;

	[SerializeField]
	private int _objectGroup;

	[SerializeField]
	private int _summonRate;

	[SerializeField]
	private string _graphic;

	/// <summary>
	/// A byte, so column 6 must hold 0 to 255; a larger value fails CsvHelper's conversion and
	/// throws.
	/// </summary>
	[SerializeField]
	private byte _hp;

	[SerializeField]
	private byte _movable;

	[SerializeField]
	private byte _attacked;

	[SerializeField]
	private byte _getitem;

	[SerializeField]
	private byte _turnskip;

	[SerializeField]
	private byte _actioncameraskip;

	[SerializeField]
	private byte _skillTurnTiming;

	[SerializeField]
	private int _lifeSkill;

	[SerializeField]
	private byte _lifeSkillStart;

	[SerializeField]
	private byte _lifeSkillEnd;

	[SerializeField]
	private byte _lifeSkillUseTurn;

	[SerializeField]
	private byte _lifeSkillUseTime;

	[SerializeField]
	private int _deathSkill;

	[SerializeField]
	private int _endEtcfx;

	/// <summary>
	/// The setters let code fill or adjust a row without a CSV record.
	/// </summary>
	public int objectId
	{
		get { return _objectId; }
		set { _objectId = value; }
	}

	public string objectName
	{
		get { return _objectName; }
		set { _objectName = value; }
	}

	public byte objectType
	{
		get { return _objectType; }
		set { _objectType = value; }
	}

	public int objectGroup
	{
		get { return _objectGroup; }
		set { _objectGroup = value; }
	}

	public int summonRate
	{
		get { return _summonRate; }
		set { _summonRate = value; }
	}

	public string graphic
	{
		get { return _graphic; }
		set { _graphic = value; }
	}

	public byte hp
	{
		get { return _hp; }
		set { _hp = value; }
	}

	public byte movable
	{
		get { return _movable; }
		set { _movable = value; }
	}

	public byte attacked
	{
		get { return _attacked; }
		set { _attacked = value; }
	}

	public byte getitem
	{
		get { return _getitem; }
		set { _getitem = value; }
	}

	public byte turnskip
	{
		get { return _turnskip; }
		set { _turnskip = value; }
	}

	public byte actioncameraskip
	{
		get { return _actioncameraskip; }
		set { _actioncameraskip = value; }
	}

	public byte skillTurnTiming
	{
		get { return _skillTurnTiming; }
		set { _skillTurnTiming = value; }
	}

	public int lifeSkill
	{
		get { return _lifeSkill; }
		set { _lifeSkill = value; }
	}

	public byte lifeSkillStart
	{
		get { return _lifeSkillStart; }
		set { _lifeSkillStart = value; }
	}

	public byte lifeSkillEnd
	{
		get { return _lifeSkillEnd; }
		set { _lifeSkillEnd = value; }
	}

	public byte lifeSkillUseTurn
	{
		get { return _lifeSkillUseTurn; }
		set { _lifeSkillUseTurn = value; }
	}

	public byte lifeSkillUseTime
	{
		get { return _lifeSkillUseTime; }
		set { _lifeSkillUseTime = value; }
	}

	public int deathSkill
	{
		get { return _deathSkill; }
		set { _deathSkill = value; }
	}

	public int endEtcfx
	{
		get { return _endEtcfx; }
		set { _endEtcfx = value; }
	}

	/// <summary>
	/// Reads one CSV record; a null reader or an empty record leaves the row as it was. Id columns
	/// are hex text read through DataFunc.ConvertHexU32.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// GetField without a type gives the raw cell text, which ConvertHexU32 turns into the id.
		objectId = DataFunc.ConvertHexU32(reader.GetField(0));
		objectName = reader.GetField(1);
		// The fields are assigned in column order, so a cell that throws leaves the earlier
		// columns already written.
		objectType = reader.GetField<byte>(2);
		objectGroup = reader.GetField<int>(3);
		summonRate = reader.GetField<int>(4);
		graphic = reader.GetField(5);
		hp = reader.GetField<byte>(6);
		movable = reader.GetField<byte>(7);
		attacked = reader.GetField<byte>(8);
		getitem = reader.GetField<byte>(9);
		turnskip = reader.GetField<byte>(10);
		actioncameraskip = reader.GetField<byte>(11);
		skillTurnTiming = reader.GetField<byte>(12);
		// Like objectId, the two skill columns, 13 here and 18 below, go through hex conversion.
		lifeSkill = DataFunc.ConvertHexU32(reader.GetField(13));
		lifeSkillStart = reader.GetField<byte>(14);
		lifeSkillEnd = reader.GetField<byte>(15);
		lifeSkillUseTurn = reader.GetField<byte>(16);
		lifeSkillUseTime = reader.GetField<byte>(17);
		deathSkill = DataFunc.ConvertHexU32(reader.GetField(18));
		// Read as a decimal int, unlike the hex id columns.
		endEtcfx = reader.GetField<int>(19);
	}

	/// <summary>
	/// The field at a column number; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// Byte fields come back boxed as byte; a boxed (byte)1 does not Equals a boxed int 1, so
		// callers must unbox to the field's own type.
		switch (index)
		{
		case 0:
			return objectId;
		case 1:
			return objectName;
		case 2:
			return objectType;
		case 3:
			return objectGroup;
		case 4:
			return summonRate;
		case 5:
			return graphic;
		case 6:
			return hp;
		case 7:
			return movable;
		case 8:
			return attacked;
		case 9:
			return getitem;
		case 10:
			return turnskip;
		case 11:
			return actioncameraskip;
		case 12:
			return skillTurnTiming;
		case 13:
			return lifeSkill;
		case 14:
			return lifeSkillStart;
		case 15:
			return lifeSkillEnd;
		case 16:
			return lifeSkillUseTurn;
		case 17:
			return lifeSkillUseTime;
		case 18:
			return deathSkill;
		case 19:
			return endEtcfx;
		default:
			return null;
		}
	}
}
