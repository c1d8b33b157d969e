/*
 * Holds one CombatParam record of six float factors and rates. ReadData fills them from a
 * CsvHelper row by column position, and GetValueAtIndex returns them by the same position as boxed
 * floats for the manager's text-based searches. CopyTo copies all six values into another record.
 */
using UnityEngine;

[System.Serializable]
public class CombatParam 
{
	/// <summary>
	/// Each constant is the CSV column position and the GetValueAtIndex key for one field; the
	/// positions run from 0 to 5 in declaration order.
	/// </summary>
	public const byte iDirectionFactor = 0;    //방향성보정계수DIRECTION_FACTOR
	public const byte iMovetypeFactor = 1;    //이동유무보정계수MOVETYPE_FACTOR
	public const byte iCriticaldmgFactor = 2;    //치명타데미지계수CRITICALDMG_FACTOR
	public const byte iPvpCooperationRate = 3;    //PVP남은체력 비례 하락률PVP_COOPERATION_RATE
	public const byte iTurnendAdddr = 4;    //턴종료시 주변동료 반격회피율TURNEND_ADDDR
	public const byte iIntimacyCooperationRate = 5;    //IntimacyCooperationRate
		
	/// <summary>
	/// SerializeField lets Unity keep these private fields in the manager asset and in the
	/// serialized array.
	/// </summary>
	[SerializeField]
	private float	 	_directionFactor;    //방향성보정계수DIRECTION_FACTOR
	[SerializeField]
	private float	 	_movetypeFactor;    //이동유무보정계수MOVETYPE_FACTOR
	[SerializeField]
	private float	 	_criticaldmgFactor;    //치명타데미지계수CRITICALDMG_FACTOR
	[SerializeField]
	private float	 	_pvpCooperationRate;    //PVP남은체력 비례 하락률PVP_COOPERATION_RATE
	[SerializeField]
	private float	 	_turnendAdddr;    //턴종료시 주변동료 반격회피율TURNEND_ADDDR
	[SerializeField]
	private float	 	_intimacyCooperationRate;    //IntimacyCooperationRate
	
	public float directionFactor { get{ return _directionFactor; } set{ _directionFactor = value; } }
	public float movetypeFactor { get{ return _movetypeFactor; } set{ _movetypeFactor = value; } }
	public float criticaldmgFactor { get{ return _criticaldmgFactor; } set{ _criticaldmgFactor = value; } }
	public float pvpCooperationRate { get{ return _pvpCooperationRate; } set{ _pvpCooperationRate = value; } }
	public float turnendAdddr { get{ return _turnendAdddr; } set{ _turnendAdddr = value; } }
	public float intimacyCooperationRate { get{ return _intimacyCooperationRate; } set{ _intimacyCooperationRate = value; } }

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// With a null reader or an empty record, the record keeps its previous values; otherwise
		// all six columns are read, and each must convert to float.
		if (reader == null || reader.IsRecordEmpty())
			return;
			
		directionFactor = reader.GetField<float>(iDirectionFactor);
		movetypeFactor = reader.GetField<float>(iMovetypeFactor);
		criticaldmgFactor = reader.GetField<float>(iCriticaldmgFactor);
		pvpCooperationRate = reader.GetField<float>(iPvpCooperationRate);
		turnendAdddr = reader.GetField<float>(iTurnendAdddr);
		intimacyCooperationRate = reader.GetField<float>(iIntimacyCooperationRate);
	}

	/// <summary>
	/// Every valid index returns a boxed float, so index 1 gives movetypeFactor; any other index
	/// returns null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iDirectionFactor:	return directionFactor;    //방향성보정계수DIRECTION_FACTOR
			case iMovetypeFactor:	return movetypeFactor;    //이동유무보정계수MOVETYPE_FACTOR
			case iCriticaldmgFactor:	return criticaldmgFactor;    //치명타데미지계수CRITICALDMG_FACTOR
			case iPvpCooperationRate:	return pvpCooperationRate;    //PVP남은체력 비례 하락률PVP_COOPERATION_RATE
			case iTurnendAdddr:	return turnendAdddr;    //턴종료시 주변동료 반격회피율TURNEND_ADDDR
			case iIntimacyCooperationRate:	return intimacyCooperationRate;    //IntimacyCooperationRate
		}
		return null;
	}
		
	/// <summary>
	/// other must already exist; the values are copied, so a later change to one record does not
	/// affect the other.
	/// </summary>
	public void CopyTo(CombatParam other)
	{
		other.directionFactor = directionFactor;    //방향성보정계수DIRECTION_FACTOR
		other.movetypeFactor = movetypeFactor;    //이동유무보정계수MOVETYPE_FACTOR
		other.criticaldmgFactor = criticaldmgFactor;    //치명타데미지계수CRITICALDMG_FACTOR
		other.pvpCooperationRate = pvpCooperationRate;    //PVP남은체력 비례 하락률PVP_COOPERATION_RATE
		other.turnendAdddr = turnendAdddr;    //턴종료시 주변동료 반격회피율TURNEND_ADDDR
		other.intimacyCooperationRate = intimacyCooperationRate;    //IntimacyCooperationRate
	}


}
