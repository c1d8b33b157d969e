/*
 * Holds one row of per-creature grade bonuses: a creature id, a byte grade, three int bonuses and
 * four float bonuses. ReadData, GetValueAtIndex and CopyTo all follow the column order named by
 * the i* constants. Positions 0 and 1 are the id and grade, 2–4 the int bonuses and 5–8 the float
 * bonuses, so the methods and constants must change together.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]

public class GradeReward
{
	[SerializeField]
	private int _creatureId;
	public int creatureId{
		set {_creatureId = value;}
		get {return _creatureId;}
	}

	[SerializeField]
	private byte _creatureGrade;
	public byte creatureGrade{
		set {_creatureGrade = value;}
		get {return _creatureGrade;}
	}

	[SerializeField]
	private int _hpBonus;
	public int hpBonus{
		set {_hpBonus = value;}
		get {return _hpBonus;}
	}

	[SerializeField]
	private int _mpBonus;
	public int mpBonus{
		set {_mpBonus = value;}
		get {return _mpBonus;}
	}

	[SerializeField]
	private int _apBonus;
	public int apBonus{
		set {_apBonus = value;}
		get {return _apBonus;}
	}

	[SerializeField]
	private float _drBonus;
	public float drBonus{
		set {_drBonus = value;}
		get {return _drBonus;}
	}

	[SerializeField]
	private float _crBonus;
	public float crBonus{
		set {_crBonus = value;}
		get {return _crBonus;}
	}

	[SerializeField]
	private float _dgrBonus;
	public float dgrBonus{
		set {_dgrBonus = value;}
		get {return _dgrBonus;}
	}

	[SerializeField]
	private float _hrBonus;
	public float hrBonus{
		set {_hrBonus = value;}
		get {return _hrBonus;}
	}

	public const byte iCreatureId = 0;
	public const byte iCreatureGrade = 1;
	public const byte iHpBonus = 2;
	public const byte iMpBonus = 3;
	public const byte iApBonus = 4;
	public const byte iDrBonus = 5;
	public const byte iCrBonus = 6;
	public const byte iDgrBonus = 7;
	public const byte iHrBonus = 8;
	/// <summary>
	/// Returns without change for a null reader or an empty record. The grade is parsed as a byte,
	/// so a cell outside 0–255 cannot be read into it. The id goes through DataFunc.ConvertHexU32
	/// on the raw text, not through typed parsing.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		creatureGrade = reader.GetField<byte>(1);
		hpBonus = reader.GetField<int>(2);
		mpBonus = reader.GetField<int>(3);
		apBonus = reader.GetField<int>(4);
		drBonus = reader.GetField<float>(5);
		crBonus = reader.GetField<float>(6);
		dgrBonus = reader.GetField<float>(7);
		hrBonus = reader.GetField<float>(8);
	}

	/// <summary>
	/// Returns null for indexes outside 0–8. The float bonuses come back boxed as float, so a
	/// string search matches their ToString form, such as "0.5".
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) 
		{
		case 0: return creatureId;
		case 1: return creatureGrade;
		case 2: return hpBonus;
		case 3: return mpBonus;
		case 4: return apBonus;
		case 5: return drBonus;
		case 6: return crBonus;
		case 7: return dgrBonus;
		case 8: return hrBonus;
		}
		return null;
	}

	/// <summary>
	/// Copies all nine columns into an existing row.
	/// </summary>
	public void CopyTo(GradeReward other)
	{
		other.creatureId = creatureId;
		other.creatureGrade = creatureGrade;
		other.hpBonus = hpBonus;
		other.mpBonus = mpBonus;
		other.apBonus = apBonus;
		other.drBonus = drBonus;
		other.crBonus = crBonus;
		other.dgrBonus = dgrBonus;
		other.hrBonus = hrBonus;
	}
}
