/*
 * Holds one row of the arena rule table. ReadData fills it from a CSV record, GetValueAtIndex
 * returns a field by its column number for generic lookups, and CopyTo copies it into another
 * instance. The i-constants, the GetField positions and the switch cases all use the same column
 * order, so they must change together.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class ArenaRuleData
{
   #region Member Variables
   /// <summary>
   /// Column positions 0–6. Pass these as the index to GetValueAtIndex, or as a fieldNo to the
   /// lookup helpers.
   /// </summary>
   public const byte iRuleId		= 0;
   public const byte iRuleType		= 1;
   public const byte iRuleEffectType		= 2;
   public const byte iValue01		= 3;
   public const byte iValue02		= 4;
   public const byte iSkillId		= 5;
   public const byte iDesc		= 6;
   

   [SerializeField]
   private int _ruleId;

   [SerializeField]
   private byte _ruleType;

   [SerializeField]
   private byte _ruleEffectType;

   [SerializeField]
   private float _value01;

   [SerializeField]
   private float _value02;

   [SerializeField]
   private int _skillId;

   [SerializeField]
   private string _desc;

   #endregion

   #region Properties

   public int ruleId
   {
	get
	{
		return _ruleId;
	}
	set
	{
		_ruleId = value;
	}
   }

   public byte ruleType
   {
	get
	{
		return _ruleType;
	}
	set
	{
		_ruleType = value;
	}
   }

   public byte ruleEffectType
   {
	get
	{
		return _ruleEffectType;
	}
	set
	{
		_ruleEffectType = value;
	}
   }

   public float value01
   {
	get
	{
		return _value01;
	}
	set
	{
		_value01 = value;
	}
   }

   public float value02
   {
	get
	{
		return _value02;
	}
	set
	{
		_value02 = value;
	}
   }

   public int skillId
   {
	get
	{
		return _skillId;
	}
	set
	{
		_skillId = value;
	}
   }

   public string desc
   {
	get
	{
		return _desc;
	}
	set
	{
		_desc = value;
	}
   }

   #endregion

   #region Public Methods
	public void ReadData(CsvReader reader)
	{
		// A null reader or an empty record leaves every field as it was.
		if (reader == null || reader.IsRecordEmpty()) return;
		ruleId = reader.GetField<int>(0);
		ruleType = reader.GetField<byte>(1);
		ruleEffectType = reader.GetField<byte>(2);
		value01 = reader.GetField<float>(3);
		value02 = reader.GetField<float>(4);
		// Column 5 is read as raw cell text and converted by DataFunc.ConvertHexU32 instead of
		// GetField<int>.
		skillId = DataFunc.ConvertHexU32(reader.GetField(5));
		desc = reader.GetField<string>(6);
	}
	/// <summary>
	/// Values come back boxed, so ruleType arrives as a boxed byte. Any index outside 0–6 gives
	/// null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return ruleId; 
		case 1:
			return ruleType; 
		case 2:
			return ruleEffectType; 
		case 3:
			return value01; 
		case 4:
			return value02; 
		case 5:
			return skillId; 
		case 6:
			return desc; 
		}
		return null;
	}
	public void CopyTo(ArenaRuleData other)
	{
		other.ruleId = ruleId;
		other.ruleType = ruleType;
		other.ruleEffectType = ruleEffectType;
		other.value01 = value01;
		other.value02 = value02;
		other.skillId = skillId;
		other.desc = desc;
	}
   #endregion
}
