/*
 * Holds one row of a monster table, read from a CSV record by column position: an integer monster
 * id, five skill-cast bytes and eighteen effect-immune bytes. The 24 constants 0 to 23 are the
 * column map. ReadData uses it to pick CSV fields and GetValueAtIndex uses it to return a
 * property, so both must change together. The id column differs from all others, because its raw
 * text goes through DataFunc.ConvertHexU32 instead of a typed GetField. CopyTo copies every field
 * to another row.
 */
using UnityEngine;
using System;
using LitJson;

[System.Serializable]
public class PowerMon
{
	/// <summary>
	/// monsterId is column 0 and skillCast1 to skillCast5 take 1 to 5. effectImmuneN sits at N + 5;
	/// for example, effectImmune10 is at 15 and effectImmune18 at 23.
	/// </summary>
	public const byte iMonsterId = 0;
	public const byte iSkillCast1 = 1;
	public const byte iSkillCast2 = 2;
	public const byte iSkillCast3 = 3;
	public const byte iSkillCast4 = 4;
	public const byte iSkillCast5 = 5;
	public const byte iEffectImmune1 = 6;
	public const byte iEffectImmune2 = 7;
	public const byte iEffectImmune3 = 8;
	public const byte iEffectImmune4 = 9;
	public const byte iEffectImmune5 = 10;
	public const byte iEffectImmune6 = 11;
	public const byte iEffectImmune7 = 12;
	public const byte iEffectImmune8 = 13;
	public const byte iEffectImmune9 = 14;
	public const byte iEffectImmune10 = 15;
	public const byte iEffectImmune11 = 16;
	public const byte iEffectImmune12 = 17;
	public const byte iEffectImmune13 = 18;
	public const byte iEffectImmune14 = 19;
	public const byte iEffectImmune15 = 20;
	public const byte iEffectImmune16 = 21;
	public const byte iEffectImmune17 = 22;
	public const byte iEffectImmune18 = 23;
	
	/// <summary>
	/// The id is the only int field; the other 23 fields are bytes.
	/// </summary>
	[SerializeField]
	int _monsterId;

	/// <summary>
	/// Five skill-cast values, one byte each, read from columns 1 to 5.
	/// </summary>
	[SerializeField]
	byte _skillCast1;

	[SerializeField]
	byte _skillCast2;

	[SerializeField]
	byte _skillCast3;

	[SerializeField]
	byte _skillCast4;

	[SerializeField]
	byte _skillCast5;

	/// <summary>
	/// Eighteen effect-immune bytes in columns 6 to 23. Each is its own field rather than an array
	/// element, so each needs its own line in ReadData, GetValueAtIndex and CopyTo.
	/// </summary>
	[SerializeField]
	byte _effectImmune1;

	[SerializeField]
	byte _effectImmune2;

	[SerializeField]
	byte _effectImmune3;

	[SerializeField]
	byte _effectImmune4;

	[SerializeField]
	byte _effectImmune5;

	[SerializeField]
	byte _effectImmune6;

	[SerializeField]
	byte _effectImmune7;

	[SerializeField]
	byte _effectImmune8;

	[SerializeField]
	byte _effectImmune9;

	[SerializeField]
	byte _effectImmune10;

	[SerializeField]
	byte _effectImmune11;

	[SerializeField]
	byte _effectImmune12;

	[SerializeField]
	byte _effectImmune13;

	[SerializeField]
	byte _effectImmune14;

	[SerializeField]
	byte _effectImmune15;

	[SerializeField]
	byte _effectImmune16;

	[SerializeField]
	byte _effectImmune17;

	[SerializeField]
	byte _effectImmune18;

	/// <summary>
	/// Properties only pass values through; any int or byte is accepted without validation.
	/// </summary>
	public int monsterId
	{
		get { return _monsterId; }
		set { _monsterId = value; }
	}

	public byte skillCast1
	{
		get { return _skillCast1; }
		set { _skillCast1 = value; }
	}

	public byte skillCast2
	{
		get { return _skillCast2; }
		set { _skillCast2 = value; }
	}

	public byte skillCast3
	{
		get { return _skillCast3; }
		set { _skillCast3 = value; }
	}

	public byte skillCast4
	{
		get { return _skillCast4; }
		set { _skillCast4 = value; }
	}

	public byte skillCast5
	{
		get { return _skillCast5; }
		set { _skillCast5 = value; }
	}

	public byte effectImmune1
	{
		get { return _effectImmune1; }
		set { _effectImmune1 = value; }
	}

	public byte effectImmune2
	{
		get { return _effectImmune2; }
		set { _effectImmune2 = value; }
	}

	public byte effectImmune3
	{
		get { return _effectImmune3; }
		set { _effectImmune3 = value; }
	}

	public byte effectImmune4
	{
		get { return _effectImmune4; }
		set { _effectImmune4 = value; }
	}

	public byte effectImmune5
	{
		get { return _effectImmune5; }
		set { _effectImmune5 = value; }
	}

	public byte effectImmune6
	{
		get { return _effectImmune6; }
		set { _effectImmune6 = value; }
	}

	public byte effectImmune7
	{
		get { return _effectImmune7; }
		set { _effectImmune7 = value; }
	}

	public byte effectImmune8
	{
		get { return _effectImmune8; }
		set { _effectImmune8 = value; }
	}

	public byte effectImmune9
	{
		get { return _effectImmune9; }
		set { _effectImmune9 = value; }
	}

	public byte effectImmune10
	{
		get { return _effectImmune10; }
		set { _effectImmune10 = value; }
	}

	public byte effectImmune11
	{
		get { return _effectImmune11; }
		set { _effectImmune11 = value; }
	}

	public byte effectImmune12
	{
		get { return _effectImmune12; }
		set { _effectImmune12 = value; }
	}

	public byte effectImmune13
	{
		get { return _effectImmune13; }
		set { _effectImmune13 = value; }
	}

	public byte effectImmune14
	{
		get { return _effectImmune14; }
		set { _effectImmune14 = value; }
	}

	public byte effectImmune15
	{
		get { return _effectImmune15; }
		set { _effectImmune15 = value; }
	}

	public byte effectImmune16
	{
		get { return _effectImmune16; }
		set { _effectImmune16 = value; }
	}

	public byte effectImmune17
	{
		get { return _effectImmune17; }
		set { _effectImmune17 = value; }
	}

	public byte effectImmune18
	{
		get { return _effectImmune18; }
		set { _effectImmune18 = value; }
	}

	/// <summary>
	/// Fills all 24 fields from the current record in column order. A null reader or an empty
	/// record returns without touching any field, so an existing row keeps its values. Every byte
	/// column must hold a value from 0 to 255 to convert.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty() == true) { return; }

		// The id cell is fetched as raw text with the untyped GetField and converted by
		// DataFunc.ConvertHexU32, so that function decides how the text becomes a number, not
		// CsvHelper's int conversion.
		monsterId = DataFunc.ConvertHexU32(reader.GetField(iMonsterId));
		// The remaining columns use CsvHelper's typed conversion to byte.
		skillCast1 = reader.GetField<byte>(iSkillCast1);
		skillCast2 = reader.GetField<byte>(iSkillCast2);
		skillCast3 = reader.GetField<byte>(iSkillCast3);
		skillCast4 = reader.GetField<byte>(iSkillCast4);
		skillCast5 = reader.GetField<byte>(iSkillCast5);
		effectImmune1 = reader.GetField<byte>(iEffectImmune1);
		effectImmune2 = reader.GetField<byte>(iEffectImmune2);
		effectImmune3 = reader.GetField<byte>(iEffectImmune3);
		effectImmune4 = reader.GetField<byte>(iEffectImmune4);
		effectImmune5 = reader.GetField<byte>(iEffectImmune5);
		effectImmune6 = reader.GetField<byte>(iEffectImmune6);
		effectImmune7 = reader.GetField<byte>(iEffectImmune7);
		effectImmune8 = reader.GetField<byte>(iEffectImmune8);
		effectImmune9 = reader.GetField<byte>(iEffectImmune9);
		effectImmune10 = reader.GetField<byte>(iEffectImmune10);
		effectImmune11 = reader.GetField<byte>(iEffectImmune11);
		effectImmune12 = reader.GetField<byte>(iEffectImmune12);
		effectImmune13 = reader.GetField<byte>(iEffectImmune13);
		effectImmune14 = reader.GetField<byte>(iEffectImmune14);
		effectImmune15 = reader.GetField<byte>(iEffectImmune15);
		effectImmune16 = reader.GetField<byte>(iEffectImmune16);
		effectImmune17 = reader.GetField<byte>(iEffectImmune17);
		effectImmune18 = reader.GetField<byte>(iEffectImmune18);
	}

	/// <summary>
	/// Returns the property for a column constant, boxed; for example, index 7 gives effectImmune2
	/// and index 3 gives skillCast3. Any index outside 0 to 23 returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// The cases follow the constants in order, so a new column needs a case here that matches
		// its ReadData line.
		switch(index)
		{
		// Returns the number produced at load, not the cell text, so a search on column 0 must
		// pass that converted number.
		case iMonsterId:
			return monsterId;
		case iSkillCast1:
			return skillCast1;
		case iSkillCast2:
			return skillCast2;
		case iSkillCast3:
			return skillCast3;
		case iSkillCast4:
			return skillCast4;
		case iSkillCast5:
			return skillCast5;
		case iEffectImmune1:
			return effectImmune1;
		case iEffectImmune2:
			return effectImmune2;
		case iEffectImmune3:
			return effectImmune3;
		case iEffectImmune4:
			return effectImmune4;
		case iEffectImmune5:
			return effectImmune5;
		case iEffectImmune6:
			return effectImmune6;
		case iEffectImmune7:
			return effectImmune7;
		case iEffectImmune8:
			return effectImmune8;
		case iEffectImmune9:
			return effectImmune9;
		case iEffectImmune10:
			return effectImmune10;
		case iEffectImmune11:
			return effectImmune11;
		case iEffectImmune12:
			return effectImmune12;
		case iEffectImmune13:
			return effectImmune13;
		case iEffectImmune14:
			return effectImmune14;
		case iEffectImmune15:
			return effectImmune15;
		case iEffectImmune16:
			return effectImmune16;
		case iEffectImmune17:
			return effectImmune17;
		case iEffectImmune18:
			return effectImmune18;
		}
		
		return null;
	}

	/// <summary>
	/// Overwrites all 24 fields of other one by one; other must not be null.
	/// </summary>
	public void CopyTo(PowerMon other)
	{
		other.monsterId = monsterId;
		other.skillCast1 = skillCast1;
		other.skillCast2 = skillCast2;
		other.skillCast3 = skillCast3;
		other.skillCast4 = skillCast4;
		other.skillCast5 = skillCast5;
		other.effectImmune1 = effectImmune1;
		other.effectImmune2 = effectImmune2;
		other.effectImmune3 = effectImmune3;
		other.effectImmune4 = effectImmune4;
		other.effectImmune5 = effectImmune5;
		other.effectImmune6 = effectImmune6;
		other.effectImmune7 = effectImmune7;
		other.effectImmune8 = effectImmune8;
		other.effectImmune9 = effectImmune9;
		other.effectImmune10 = effectImmune10;
		other.effectImmune11 = effectImmune11;
		other.effectImmune12 = effectImmune12;
		other.effectImmune13 = effectImmune13;
		other.effectImmune14 = effectImmune14;
		other.effectImmune15 = effectImmune15;
		other.effectImmune16 = effectImmune16;
		other.effectImmune17 = effectImmune17;
		other.effectImmune18 = effectImmune18;
	}
}
