/*
 * Holds one row of the arena team list, pairing a heroListId with two creature values. It offers
 * the same CSV load, index lookup and copy helpers as the other table rows.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class ArenaTeamList
{
   #region Member Variables
   public const byte iHeroListId		= 0;
   public const byte iCreature01		= 1;
   public const byte iCreature02		= 2;
   

   [SerializeField]
   private byte _heroListId;

   [SerializeField]
   private int _creature01;

   [SerializeField]
   private int _creature02;

   #endregion

   #region Properties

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

   public int creature01
   {
	get
	{
		return _creature01;
	}
	set
	{
		_creature01 = value;
	}
   }

   public int creature02
   {
	get
	{
		return _creature02;
	}
	set
	{
		_creature02 = value;
	}
   }

   #endregion

   #region Public Methods
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty()) return;
		// heroListId is a byte here, as in ArenaSchedule. Both creature columns are converted from
		// cell text by DataFunc.ConvertHexU32.
		heroListId = reader.GetField<byte>(0);
		creature01 = DataFunc.ConvertHexU32(reader.GetField(1));
		creature02 = DataFunc.ConvertHexU32(reader.GetField(2));
	}
	/// <summary>
	/// Indexes 0–2 follow the constants; any other index returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return heroListId; 
		case 1:
			return creature01; 
		case 2:
			return creature02; 
		}
		return null;
	}
	public void CopyTo(ArenaTeamList other)
	{
		other.heroListId = heroListId;
		other.creature01 = creature01;
		other.creature02 = creature02;
	}
   #endregion
}
