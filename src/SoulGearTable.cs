/*
 * Holds one row of a soul gear table with 25 identifier, string and numeric columns. ReadData
 * fills the row from a CSV record by column position, GetValueAtIndex returns a column boxed by
 * its number, and CopyTo copies every column into another row. The iXxx constants name the column
 * numbers used by both methods, so iHp (12) selects the hp value read from CSV field 12. Columns
 * 0, 1 and 6 pass through DataFunc.ConvertHexU32 as raw text, while all others use typed reads.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class SoulGearTable
{
	/// <summary>
	/// Numbers run 0–24 without gaps, with iName at 5 and iCp at 24. A new column needs a constant,
	/// a field, a ReadData line and a switch case, all with the same number.
	/// </summary>
	public const byte iSoulgearId = 0;
	public const byte iCreatureId = 1;
	public const byte iNumber = 2;
	public const byte iPartsType = 3;
	public const byte iChoiceType = 4;
	public const byte iName = 5;
	public const byte iSkillGroupId = 6;
	public const byte iSetgroupid = 7;
	public const byte iMaxEncahnt = 8;
	public const byte iPrefeb = 9;
	public const byte iIconFolder = 10;
	public const byte iIcon = 11;
	public const byte iHp = 12;
	public const byte iMp = 13;
	public const byte iMpRegen = 14;
	public const byte iAttack = 15;
	public const byte iMovePoint = 16;
	public const byte iDr = 17;
	public const byte iCr = 18;
	public const byte iDgr = 19;
	public const byte iHr = 20;
	public const byte iCar = 21;
	public const byte iCadr = 22;
	public const byte iMastery = 23;
	public const byte iCp = 24;

	/// <summary>
	/// Private serialized fields hold the data. Unity saves them because of SerializeField, while
	/// the properties below only pass values through.
	/// </summary>
	[SerializeField]
    private int							    _soulgearId;
	[SerializeField]
    private int							    _creatureId;
	[SerializeField]
    private int							    _number;
	[SerializeField]
    private byte							_partsType;
	[SerializeField]
    private byte							_choiceType;
	/// <summary>
	/// String columns 5, 9, 10 and 11 hold the CSV text as read, with no conversion.
	/// </summary>
	[SerializeField]
    private string						    _name;
	[SerializeField]
    private int							    _skillGroupId;
	[SerializeField]
    private int							    _setgroupid;
	[SerializeField]
    private int							    _maxEncahnt;
	[SerializeField]
    private string						    _prefeb;
	[SerializeField]
    private string						    _iconFolder;
	[SerializeField]
    private string						    _icon;
	[SerializeField]
    private int							    _hp;
	[SerializeField]
    private int							    _mp;
	[SerializeField]
    private float						    _mpRegen;
	[SerializeField]
    private int							    _attack;
	/// <summary>
	/// movePoint and cp are bytes limited to 0–255. hp, mp and attack are ints, and columns 17–23
	/// are floats.
	/// </summary>
	[SerializeField]
    private byte							_movePoint;
	[SerializeField]
    private float						    _dr;
	[SerializeField]
    private float						    _cr;
	[SerializeField]
    private float						    _dgr;
	[SerializeField]
    private float						    _hr;
	[SerializeField]
    private float						    _car;
	[SerializeField]
    private float						    _cadr;
	[SerializeField]
    private float						    _mastery;
	[SerializeField]
    private byte							_cp;

	public int soulgearId { get{ return _soulgearId; } set { _soulgearId = value; } }
	public int creatureId { get{ return _creatureId; } set { _creatureId = value; } }
	public int number { get{ return _number; } set { _number = value; } }
	public byte partsType { get{ return _partsType; } set { _partsType = value; } }
	public byte choiceType { get{ return _choiceType; } set { _choiceType = value; } }
	public string name { get{ return _name; } set { _name = value; } }
	public int skillGroupId { get{ return _skillGroupId; } set { _skillGroupId = value; } }
	public int setgroupid { get{ return _setgroupid; } set { _setgroupid = value; } }
	public int maxEncahnt { get{ return _maxEncahnt; } set { _maxEncahnt = value; } }
	public string prefeb { get{ return _prefeb; } set { _prefeb = value; } }
	public string iconFolder { get{ return _iconFolder; } set { _iconFolder = value; } }
	public string icon { get{ return _icon; } set { _icon = value; } }
	public int hp { get{ return _hp; } set { _hp = value; } }
	public int mp { get{ return _mp; } set { _mp = value; } }
	public float mpRegen { get{ return _mpRegen; } set { _mpRegen = value; } }
	public int attack { get{ return _attack; } set { _attack = value; } }
	public byte movePoint { get{ return _movePoint; } set { _movePoint = value; } }
	public float dr { get{ return _dr; } set { _dr = value; } }
	public float cr { get{ return _cr; } set { _cr = value; } }
	public float dgr { get{ return _dgr; } set { _dgr = value; } }
	public float hr { get{ return _hr; } set { _hr = value; } }
	public float car { get{ return _car; } set { _car = value; } }
	public float cadr { get{ return _cadr; } set { _cadr = value; } }
	public float mastery { get{ return _mastery; } set { _mastery = value; } }
	public byte cp { get{ return _cp; } set { _cp = value; } }

	#region Public Method
	/// <summary>
	/// Reads the current record in column order 0–24. A null reader or an empty record returns
	/// before any assignment, so the row keeps its previous values. Assignments happen one by one,
	/// so a column that fails to convert throws after earlier columns were already written, leaving
	/// the row partly updated.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
	    if (reader == null || reader.IsRecordEmpty())
	        return;

		// These columns are taken as raw strings and handed to DataFunc.ConvertHexU32 instead of
		// being read with GetField<int>.
		soulgearId = DataFunc.ConvertHexU32(reader.GetField(0));
		creatureId = DataFunc.ConvertHexU32(reader.GetField(1));
		number = reader.GetField<int>(2);
		partsType = reader.GetField<byte>(3);
		choiceType = reader.GetField<byte>(4);
		name = reader.GetField<string>(5);
		skillGroupId = DataFunc.ConvertHexU32(reader.GetField(6));
		setgroupid = reader.GetField<int>(7);
		maxEncahnt = reader.GetField<int>(8);
		prefeb = reader.GetField<string>(9);
		iconFolder = reader.GetField<string>(10);
		icon = reader.GetField<string>(11);
		hp = reader.GetField<int>(12);
		mp = reader.GetField<int>(13);
		mpRegen = reader.GetField<float>(14);
		attack = reader.GetField<int>(15);
		movePoint = reader.GetField<byte>(16);
		dr = reader.GetField<float>(17);
		cr = reader.GetField<float>(18);
		dgr = reader.GetField<float>(19);
		hr = reader.GetField<float>(20);
		car = reader.GetField<float>(21);
		cadr = reader.GetField<float>(22);
		mastery = reader.GetField<float>(23);
		cp = reader.GetField<byte>(24);
	}
	
	/// <summary>
	/// Returns the column for index 0–24 boxed as its declared type, so index 14 gives a boxed
	/// float and index 5 a string, which is null if never set. Other indexes also give null, and
	/// callers cannot tell that apart from a null string column.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0: return soulgearId;
			case 1: return creatureId;
			case 2: return number;
			case 3: return partsType;
			case 4: return choiceType;
			case 5: return name;
			case 6: return skillGroupId;
			case 7: return setgroupid;
			case 8: return maxEncahnt;
			case 9: return prefeb;
			case 10: return iconFolder;
			case 11: return icon;
			case 12: return hp;
			case 13: return mp;
			case 14: return mpRegen;
			case 15: return attack;
			case 16: return movePoint;
			case 17: return dr;
			case 18: return cr;
			case 19: return dgr;
			case 20: return hr;
			case 21: return car;
			case 22: return cadr;
			case 23: return mastery;
			case 24: return cp;
		}
		
		return null;
	}
	
	/// <summary>
	/// Copies all 25 columns into other, overwriting it, and other must not be null. String columns
	/// are shared by reference, which is harmless because strings are immutable.
	/// </summary>
	public void CopyTo(SoulGearTable other)
	{
		other.soulgearId = soulgearId;
		other.creatureId = creatureId;
		other.number = number;
		other.partsType = partsType;
		other.choiceType = choiceType;
		other.name = name;
		other.skillGroupId = skillGroupId;
		other.setgroupid = setgroupid;
		other.maxEncahnt = maxEncahnt;
		other.prefeb = prefeb;
		other.iconFolder = iconFolder;
		other.icon = icon;
		other.hp = hp;
		other.mp = mp;
		other.mpRegen = mpRegen;
		other.attack = attack;
		other.movePoint = movePoint;
		other.dr = dr;
		other.cr = cr;
		other.dgr = dgr;
		other.hr = hr;
		other.car = car;
		other.cadr = cadr;
		other.mastery = mastery;
		other.cp = cp;
	}
	#endregion
}
