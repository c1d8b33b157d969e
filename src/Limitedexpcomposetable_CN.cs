/*
 * Holds one row pairing creatureId with hero. Both values are read as raw text and passed through
 * DataFunc.ConvertHexU32 instead of being parsed directly as ints. GetValueAtIndex maps 0 and 1 to
 * these fields and returns null for any other index.
 */
using UnityEngine;
using CsvHelper;
using System;

[System.Serializable]
public class LimitedExpComposeTable
{
	public const byte iCreatureId = 0;
	public const byte iHero = 1;

	[SerializeField]
	private int _creatureId;
	[SerializeField]
	private int _hero;

	public int creatureId { get { return _creatureId; } set { _creatureId = value; } }
	public int hero { get { return _hero; } set { _hero = value; } }

	public void ReadData( CsvReader reader )
	{
		if ( reader == null || reader.IsRecordEmpty() ) return;
		creatureId = DataFunc.ConvertHexU32( reader.GetField( 0 ) );
		hero = DataFunc.ConvertHexU32( reader.GetField( 1 ) );
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return creatureId;
			case 1: return hero;
			default: return null;
		}
	}

	public void CopyTo( LimitedExpComposeTable other )
	{
		other.creatureId = creatureId;
		other.hero = hero;
	}
}


public class LimitedExpComposeTableManager_CN : LimitedExpComposeTableManager
{ 

}
