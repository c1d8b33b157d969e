/*
 * Holds one row of a skill overlap data table. The row is filled from a CSV record and exposed
 * through get/set properties. ReadData maps CSV columns 0–22 onto the fields by position, and
 * GetValueAtIndex returns the same columns boxed by number. The iXxx constants name those numbers
 * so callers can ask for a column without a literal. The fields are private but carry
 * SerializeField inside a Serializable class, so Unity can store arrays of rows, and CopyTo copies
 * every column into another instance. Column numbers in the constants, ReadData and
 * GetValueAtIndex must stay in step.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class SkillOverlapTable
{
	/// <summary>
	/// Column numbers shared by ReadData and GetValueAtIndex. iSkillId is 2, so
	/// GetValueAtIndex(iSkillId) returns the skillId read from CSV field 2. Adding a column means a
	/// new constant here, a new field, a GetField call and a switch case, all with the same number.
	/// </summary>
	public const byte iGroupId = 0;
	public const byte iEquipLevel = 1;
	public const byte iSkillId = 2;
	public const byte iRange = 3;
	public const byte iEffectRange = 4;
	public const byte iEffectChance = 5;
	public const byte iTurnEnd = 6;
	public const byte iUseParameter = 7;
	/// <summary>
	/// The four effect slots each take three consecutive columns starting at 8 + 3 × (slot − 1).
	/// Slot 1 uses 8–10, slot 3 uses 14–16 and slot 4 uses 17–19, ending just before iDesEquip at
	/// 20.
	/// </summary>
	public const byte iEffect01ExtravalueType = 8;
	public const byte iEffect01Extravalue = 9;
	public const byte iEffect01ExtraSkilleffectId = 10;
	public const byte iEffect02ExtravalueType = 11;
	public const byte iEffect02Extravalue = 12;
	public const byte iEffect02ExtraSkilleffectId = 13;
	public const byte iEffect03ExtravalueType = 14;
	public const byte iEffect03Extravalue = 15;
	public const byte iEffect03ExtraSkilleffectId = 16;
	public const byte iEffect04ExtravalueType = 17;
	public const byte iEffect04Extravalue = 18;
	public const byte iEffect04ExtraSkilleffectId = 19;
	public const byte iDesEquip = 20;
	public const byte iDesSwitch = 21;
	public const byte iDesSkilldata = 22;

	/// <summary>
	/// Private fields carry SerializeField so Unity stores them. The public properties below only
	/// wrap them and are not serialized themselves.
	/// </summary>
	[SerializeField]
	private int							    _groupId;
	/// <summary>
	/// Byte columns such as this hold only 0–255, so a larger CSV value fails to convert in
	/// ReadData.
	/// </summary>
	[SerializeField]
	private byte							_equipLevel;
	[SerializeField]
	private int							    _skillId;
	[SerializeField]
	private byte							_range;
	[SerializeField]
	private byte							_effectRange;
	[SerializeField]
	private float						    _effectChance;
	[SerializeField]
	private byte							_turnEnd;
	[SerializeField]
	private int							    _useParameter;
	[SerializeField]
	private byte							_effect01ExtravalueType;
	[SerializeField]
	private float						    _effect01Extravalue;
	[SerializeField]
	private int							    _effect01ExtraSkilleffectId;
	[SerializeField]
	private byte							_effect02ExtravalueType;
	[SerializeField]
	private float						    _effect02Extravalue;
	[SerializeField]
	private int							    _effect02ExtraSkilleffectId;
	[SerializeField]
	private byte							_effect03ExtravalueType;
	[SerializeField]
	private float						    _effect03Extravalue;
	[SerializeField]
	private int							    _effect03ExtraSkilleffectId;
	[SerializeField]
	private byte							_effect04ExtravalueType;
	[SerializeField]
	private float						    _effect04Extravalue;
	[SerializeField]
	private int							    _effect04ExtraSkilleffectId;
	[SerializeField]
	private string						    _desEquip;
	[SerializeField]
	private byte							_desSwitch;
	[SerializeField]
	private string						    _desSkilldata;

	/// <summary>
	/// Setters do no checking, so any value can be assigned, including one that ReadData would
	/// never produce.
	/// </summary>
	public int groupId { get{ return _groupId; } set { _groupId = value; } }
	public byte equipLevel { get{ return _equipLevel; } set { _equipLevel = value; } }
	public int skillId { get{ return _skillId; } set { _skillId = value; } }
	public byte range { get{ return _range; } set { _range = value; } }
	public byte effectRange { get{ return _effectRange; } set { _effectRange = value; } }
	public float effectChance { get{ return _effectChance; } set { _effectChance = value; } }
	public byte turnEnd { get{ return _turnEnd; } set { _turnEnd = value; } }
	public int useParameter { get{ return _useParameter; } set { _useParameter = value; } }
	public byte effect01ExtravalueType { get{ return _effect01ExtravalueType; } set { _effect01ExtravalueType = value; } }
	public float effect01Extravalue { get{ return _effect01Extravalue; } set { _effect01Extravalue = value; } }
	public int effect01ExtraSkilleffectId { get{ return _effect01ExtraSkilleffectId; } set { _effect01ExtraSkilleffectId = value; } }
	public byte effect02ExtravalueType { get{ return _effect02ExtravalueType; } set { _effect02ExtravalueType = value; } }
	public float effect02Extravalue { get{ return _effect02Extravalue; } set { _effect02Extravalue = value; } }
	public int effect02ExtraSkilleffectId { get{ return _effect02ExtraSkilleffectId; } set { _effect02ExtraSkilleffectId = value; } }
	public byte effect03ExtravalueType { get{ return _effect03ExtravalueType; } set { _effect03ExtravalueType = value; } }
	public float effect03Extravalue { get{ return _effect03Extravalue; } set { _effect03Extravalue = value; } }
	public int effect03ExtraSkilleffectId { get{ return _effect03ExtraSkilleffectId; } set { _effect03ExtraSkilleffectId = value; } }
	public byte effect04ExtravalueType { get{ return _effect04ExtravalueType; } set { _effect04ExtravalueType = value; } }
	public float effect04Extravalue { get{ return _effect04Extravalue; } set { _effect04Extravalue = value; } }
	public int effect04ExtraSkilleffectId { get{ return _effect04ExtraSkilleffectId; } set { _effect04ExtraSkilleffectId = value; } }
	public string desEquip { get{ return _desEquip; } set { _desEquip = value; } }
	public byte desSwitch { get{ return _desSwitch; } set { _desSwitch = value; } }
	public string desSkilldata { get{ return _desSkilldata; } set { _desSkilldata = value; } }

	#region Public Method
	/// <summary>
	/// Fills this row from the current CSV record by column position, not by header name. A null
	/// reader or an empty record returns at once and leaves every field as it was, so a fresh row
	/// keeps 0 and null. Columns 0, 2, 10, 13, 16 and 19 are taken as raw strings and passed to
	/// DataFunc.ConvertHexU32. The rest use CsvHelper's typed GetField, which throws when the text
	/// does not convert, after earlier columns were already written.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
	    if (reader == null || reader.IsRecordEmpty())
	        return;

		groupId = DataFunc.ConvertHexU32(reader.GetField(0));
		equipLevel = reader.GetField<byte>(1);
		skillId = DataFunc.ConvertHexU32(reader.GetField(2));
		range = reader.GetField<byte>(3);
		effectRange = reader.GetField<byte>(4);
		effectChance = reader.GetField<float>(5);
		turnEnd = reader.GetField<byte>(6);
		useParameter = reader.GetField<int>(7);
		effect01ExtravalueType = reader.GetField<byte>(8);
		effect01Extravalue = reader.GetField<float>(9);
		effect01ExtraSkilleffectId = DataFunc.ConvertHexU32(reader.GetField(10));
		effect02ExtravalueType = reader.GetField<byte>(11);
		effect02Extravalue = reader.GetField<float>(12);
		effect02ExtraSkilleffectId = DataFunc.ConvertHexU32(reader.GetField(13));
		effect03ExtravalueType = reader.GetField<byte>(14);
		effect03Extravalue = reader.GetField<float>(15);
		effect03ExtraSkilleffectId = DataFunc.ConvertHexU32(reader.GetField(16));
		effect04ExtravalueType = reader.GetField<byte>(17);
		effect04Extravalue = reader.GetField<float>(18);
		effect04ExtraSkilleffectId = DataFunc.ConvertHexU32(reader.GetField(19));
		// String columns are kept as written. Byte column 21 sits between the two description
		// strings, so their positions are 20 and 22, not consecutive.
		desEquip = reader.GetField<string>(20);
		desSwitch = reader.GetField<byte>(21);
		desSkilldata = reader.GetField<string>(22);
	}
	
	/// <summary>
	/// Returns the column with the given number, boxed as its declared byte, int, float or string
	/// type, so index 5 gives a boxed float. Index 20 or 22 can give null if that string was never
	/// set.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return groupId;
			case 1: return equipLevel;
			case 2: return skillId;
			case 3: return range;
			case 4: return effectRange;
			case 5: return effectChance;
			case 6: return turnEnd;
			case 7: return useParameter;
			case 8: return effect01ExtravalueType;
			case 9: return effect01Extravalue;
			case 10: return effect01ExtraSkilleffectId;
			case 11: return effect02ExtravalueType;
			case 12: return effect02Extravalue;
			case 13: return effect02ExtraSkilleffectId;
			case 14: return effect03ExtravalueType;
			case 15: return effect03Extravalue;
			case 16: return effect03ExtraSkilleffectId;
			case 17: return effect04ExtravalueType;
			case 18: return effect04Extravalue;
			case 19: return effect04ExtraSkilleffectId;
			case 20: return desEquip;
			case 21: return desSwitch;
			case 22: return desSkilldata;
		}
		
		// Any index outside 0–22, including a negative one, ends here and gives null rather than
		// throwing.
		return null;
	}
	
	/// <summary>
	/// Copies all 23 columns into other, overwriting it, and leaves this row unchanged. Other must
	/// not be null, or the first assignment throws. Strings are copied by reference, which is
	/// harmless because .NET strings are immutable.
	/// </summary>
	public void CopyTo(SkillOverlapTable other)
	{
		other.groupId = groupId;
		other.equipLevel = equipLevel;
		other.skillId = skillId;
		other.range = range;
		other.effectRange = effectRange;
		other.effectChance = effectChance;
		other.turnEnd = turnEnd;
		other.useParameter = useParameter;
		other.effect01ExtravalueType = effect01ExtravalueType;
		other.effect01Extravalue = effect01Extravalue;
		other.effect01ExtraSkilleffectId = effect01ExtraSkilleffectId;
		other.effect02ExtravalueType = effect02ExtravalueType;
		other.effect02Extravalue = effect02Extravalue;
		other.effect02ExtraSkilleffectId = effect02ExtraSkilleffectId;
		other.effect03ExtravalueType = effect03ExtravalueType;
		other.effect03Extravalue = effect03Extravalue;
		other.effect03ExtraSkilleffectId = effect03ExtraSkilleffectId;
		other.effect04ExtravalueType = effect04ExtravalueType;
		other.effect04Extravalue = effect04Extravalue;
		other.effect04ExtraSkilleffectId = effect04ExtraSkilleffectId;
		other.desEquip = desEquip;
		other.desSwitch = desSwitch;
		other.desSkilldata = desSkilldata;
	}
	#endregion
}
