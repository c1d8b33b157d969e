/*
 * Holds one row of the arena schedule table: an event number, seven rule id columns, a dgCode and
 * a heroListId. ReadData loads it from a CSV record, GetValueAtIndex returns a field by column
 * number, and CopyTo copies every field into another instance. The column order is fixed at 0–9
 * and is shared by the constants, the GetField calls and the switch, so they must change together.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class ArenaSchedule
{
   #region Member Variables
   /// <summary>
   /// Column positions. Indexes 1–7 map to ruleId01–ruleId07 in order, so iRuleId03 is 3.
   /// </summary>
   public const byte iEventNo		= 0;
   public const byte iRuleId01		= 1;
   public const byte iRuleId02		= 2;
   public const byte iRuleId03		= 3;
   public const byte iRuleId04		= 4;
   public const byte iRuleId05		= 5;
   public const byte iRuleId06		= 6;
   public const byte iRuleId07		= 7;
   public const byte iDgCode		= 8;
   public const byte iHeroListId		= 9;
   

   [SerializeField]
   private int _eventNo;

   [SerializeField]
   private int _ruleId01;

   [SerializeField]
   private int _ruleId02;

   [SerializeField]
   private int _ruleId03;

   [SerializeField]
   private int _ruleId04;

   [SerializeField]
   private int _ruleId05;

   [SerializeField]
   private int _ruleId06;

   [SerializeField]
   private int _ruleId07;

   [SerializeField]
   private int _dgCode;

   /// <summary>
   /// Stored as a byte, so this column holds only 0–255.
   /// </summary>
   [SerializeField]
   private byte _heroListId;

   #endregion

   #region Properties

   public int eventNo
   {
	get
	{
		return _eventNo;
	}
	set
	{
		_eventNo = value;
	}
   }

   public int ruleId01
   {
	get
	{
		return _ruleId01;
	}
	set
	{
		_ruleId01 = value;
	}
   }

   public int ruleId02
   {
	get
	{
		return _ruleId02;
	}
	set
	{
		_ruleId02 = value;
	}
   }

   public int ruleId03
   {
	get
	{
		return _ruleId03;
	}
	set
	{
		_ruleId03 = value;
	}
   }

   public int ruleId04
   {
	get
	{
		return _ruleId04;
	}
	set
	{
		_ruleId04 = value;
	}
   }

   public int ruleId05
   {
	get
	{
		return _ruleId05;
	}
	set
	{
		_ruleId05 = value;
	}
   }

   public int ruleId06
   {
	get
	{
		return _ruleId06;
	}
	set
	{
		_ruleId06 = value;
	}
   }

   public int ruleId07
   {
	get
	{
		return _ruleId07;
	}
	set
	{
		_ruleId07 = value;
	}
   }

   public int dgCode
   {
	get
	{
		return _dgCode;
	}
	set
	{
		_dgCode = value;
	}
   }

   public byte heroListId
   {
	get
	{
		return _heroListId;
	}
	set
	{
		_heroListId = value;
	}
   }

   #endregion

   #region Public Methods
	public void ReadData(CsvReader reader)
	{
		// Returns without any change for a null reader or an empty record, so a reused instance
		// keeps its previous row.
		if (reader == null || reader.IsRecordEmpty()) return;
		eventNo = reader.GetField<int>(0);
		ruleId01 = reader.GetField<int>(1);
		ruleId02 = reader.GetField<int>(2);
		ruleId03 = reader.GetField<int>(3);
		ruleId04 = reader.GetField<int>(4);
		ruleId05 = reader.GetField<int>(5);
		ruleId06 = reader.GetField<int>(6);
		ruleId07 = reader.GetField<int>(7);
		// dgCode is taken as raw cell text and converted by DataFunc.ConvertHexU32, unlike the
		// plain int columns before it.
		dgCode = DataFunc.ConvertHexU32(reader.GetField(8));
		heroListId = reader.GetField<byte>(9);
	}
	/// <summary>
	/// Returns the field boxed, in the order of the column constants. Any index outside 0–9 returns
	/// null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return eventNo; 
		case 1:
			return ruleId01; 
		case 2:
			return ruleId02; 
		case 3:
			return ruleId03; 
		case 4:
			return ruleId04; 
		case 5:
			return ruleId05; 
		case 6:
			return ruleId06; 
		case 7:
			return ruleId07; 
		case 8:
			return dgCode; 
		case 9:
			return heroListId; 
		}
		return null;
	}
	/// <summary>
	/// other must not be null. All ten fields are assigned, so other ends up with the same values
	/// as this row.
	/// </summary>
	public void CopyTo(ArenaSchedule other)
	{
		other.eventNo = eventNo;
		other.ruleId01 = ruleId01;
		other.ruleId02 = ruleId02;
		other.ruleId03 = ruleId03;
		other.ruleId04 = ruleId04;
		other.ruleId05 = ruleId05;
		other.ruleId06 = ruleId06;
		other.ruleId07 = ruleId07;
		other.dgCode = dgCode;
		other.heroListId = heroListId;
	}
   #endregion
}
