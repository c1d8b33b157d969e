/*
 * Holds one row of a limit break table: an int level followed by eleven float stats, each filled
 * from a fixed CSV column by ReadData. The i-prefixed byte constants name those column positions.
 * GetValueAtIndex uses the same numbering, so callers can fetch any field by its constant. CopyTo
 * writes every value into another instance.
 */
using UnityEngine;
using CsvHelper;
using System;

[System.Serializable]
public class LimitBreakData
{
	/// <summary>
	/// Each constant equals both the CSV column ReadData reads and the case GetValueAtIndex
	/// answers, so changing one without the other two breaks lookups by field number.
	/// </summary>
	public const byte iLevel = 0;
	public const byte iHp = 1;
	public const byte iMp = 2;
	public const byte iMpr = 3;
	public const byte iAp = 4;
	public const byte iDrf = 5;
	public const byte iCr = 6;
	public const byte iDgr = 7;
	public const byte iHr = 8;
	public const byte iCar = 9;
	public const byte iCadr = 10;
	public const byte iMastery = 11;

	[SerializeField]
	private int _level;
	[SerializeField]
	private float _hp;
	[SerializeField]
	private float _mp;
	[SerializeField]
	private float _mpr;
	[SerializeField]
	private float _ap;
	[SerializeField]
	private float _drf;
	[SerializeField]
	private float _cr;
	[SerializeField]
	private float _dgr;
	[SerializeField]
	private float _hr;
	[SerializeField]
	private float _car;
	[SerializeField]
	private float _cadr;
	[SerializeField]
	private float _mastery;

	public int level { get { return _level; } set { _level = value; } }
	public float hp { get { return _hp; } set { _hp = value; } }
	public float mp { get { return _mp; } set { _mp = value; } }
	public float mpr { get { return _mpr; } set { _mpr = value; } }
	public float ap { get { return _ap; } set { _ap = value; } }
	public float drf { get { return _drf; } set { _drf = value; } }
	public float cr { get { return _cr; } set { _cr = value; } }
	public float dgr { get { return _dgr; } set { _dgr = value; } }
	public float hr { get { return _hr; } set { _hr = value; } }
	public float car { get { return _car; } set { _car = value; } }
	public float cadr { get { return _cadr; } set { _cadr = value; } }
	public float mastery { get { return _mastery; } set { _mastery = value; } }

	public void ReadData( CsvReader reader )
	{
		// A null reader or an empty record returns without touching any field, so the object keeps
		// whatever values it had; a fresh instance stays all zero.
		if ( reader == null || reader.IsRecordEmpty() ) return;
		level = reader.GetField<int>( 0 );
		hp = reader.GetField<float>( 1 );
		mp = reader.GetField<float>( 2 );
		mpr = reader.GetField<float>( 3 );
		ap = reader.GetField<float>( 4 );
		drf = reader.GetField<float>( 5 );
		cr = reader.GetField<float>( 6 );
		dgr = reader.GetField<float>( 7 );
		hr = reader.GetField<float>( 8 );
		car = reader.GetField<float>( 9 );
		cadr = reader.GetField<float>( 10 );
		mastery = reader.GetField<float>( 11 );
	}

	/// <summary>
	/// Returns the value boxed, an int for index 0 and a float for 1 through 11; any other index,
	/// such as 12 or -1, yields null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return level;
			case 1: return hp;
			case 2: return mp;
			case 3: return mpr;
			case 4: return ap;
			case 5: return drf;
			case 6: return cr;
			case 7: return dgr;
			case 8: return hr;
			case 9: return car;
			case 10: return cadr;
			case 11: return mastery;
			default: return null;
		}
	}

	public void CopyTo( LimitBreakData other )
	{
		other.level = level;
		other.hp = hp;
		other.mp = mp;
		other.mpr = mpr;
		other.ap = ap;
		other.drf = drf;
		other.cr = cr;
		other.dgr = dgr;
		other.hr = hr;
		other.car = car;
		other.cadr = cadr;
		other.mastery = mastery;
	}
}


/// <summary>
/// Adds no members of its own.
/// </summary>
public class LimitBreakDataManager_CN : LimitBreakDataManager
{ 

}
