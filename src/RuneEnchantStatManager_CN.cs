/*
 * Models one row of a rune enchant stat table read from CSV: four byte key columns, then int and
 * float stat values. Each value can be reached by column number through GetValueAtIndex, and the
 * row can be duplicated with CopyTo. The column numbers in the constants, ReadData and
 * GetValueAtIndex line up one to one. RuneEnchantStatManager_CN extends its manager without adding
 * members.
 */
using System;
using UnityEngine;
using ProtoBuf;
using CsvHelper;

[System.Serializable]
public class RuneEnchantStat {

	/// <summary>
	/// GetValueAtIndex returns a boxed byte for columns 0 to 3, an int for columns 4 and 8, and a
	/// float for the other nine. A caller unboxing a value must use the matching type, or the cast
	/// throws.
	/// </summary>
	public const byte iRuneCategory = 0;
	public const byte iRuneGrade = 1;
	public const byte iNum = 2;
	public const byte iEnchantNum = 3;
	public const byte iAp = 4;
	public const byte iMastery = 5;
	public const byte iCr = 6;
	public const byte iDr = 7;
	public const byte iHp = 8;
	public const byte iDgr = 9;
	public const byte iHr = 10;
	public const byte iCar = 11;
	public const byte iCadr = 12;
	public const byte iCp = 13;

	[SerializeField]
	private byte _runeCategory;
	public byte runeCategory {
		get {
			return _runeCategory;
		}
		set {
			_runeCategory = value;
		}
	}

	[SerializeField]
	private byte _runeGrade;
	public byte runeGrade {
		get {
			return _runeGrade;
		}
		set {
			_runeGrade = value;
		}
	}

	[SerializeField]
	private byte _num;
	public byte num {
		get {
			return _num;
		}
		set {
			_num = value;
		}
	}

	[SerializeField]
	private byte _enchantNum;
	public byte enchantNum {
		get {
			return _enchantNum;
		}
		set {
			_enchantNum = value;
		}
	}

	[SerializeField]
	private int _ap;
	public int ap {
		get {
			return _ap;
		}
		set {
			_ap = value;
		}
	}

	[SerializeField]
	private float _mastery;
	public float mastery {
		get {
			return _mastery;
		}
		set {
			_mastery = value;
		}
	}

	[SerializeField]
	private float _cr;
	public float cr {
		get {
			return _cr;
		}
		set {
			_cr = value;
		}
	}

	[SerializeField]
	private float _dr;
	public float dr {
		get {
			return _dr;
		}
		set {
			_dr = value;
		}
	}

	[SerializeField]
	private int _hp;
	public int hp {
		get {
			return _hp;
		}
		set {
			_hp = value;
		}
	}

	[SerializeField]
	private float _dgr;
	public float dgr {
		get {
			return _dgr;
		}
		set {
			_dgr = value;
		}
	}

	[SerializeField]
	private float _hr;
	public float hr {
		get {
			return _hr;
		}
		set {
			_hr = value;
		}
	}

	[SerializeField]
	private float _car;
	public float car {
		get {
			return _car;
		}
		set {
			_car = value;
		}
	}

	[SerializeField]
	private float _cadr;
	public float cadr {
		get {
			return _cadr;
		}
		set {
			_cadr = value;
		}
	}

	[SerializeField]
	private float _cp;
	public float cp {
		get {
			return _cp;
		}
		set {
			_cp = value;
		}
	}

	public void ReadData(CsvReader reader) {
		// A null reader or an empty record returns before any assignment, so a reused object keeps
		// its old values.
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		// The byte columns need whole numbers from 0 to 255 to convert. A failing column stops the
		// read, with the earlier fields already set.
		runeCategory  = reader.GetField<byte>(0);
		runeGrade  = reader.GetField<byte>(1);
		num  = reader.GetField<byte>(2);
		enchantNum  = reader.GetField<byte>(3);
		ap  = reader.GetField<int>(4);
		// mastery and the other float columns accept fractional text, while ap and hp, at columns
		// 4 and 8, are parsed as int.
		mastery  = reader.GetField<float>(5);
		cr  = reader.GetField<float>(6);
		dr  = reader.GetField<float>(7);
		hp  = reader.GetField<int>(8);
		dgr  = reader.GetField<float>(9);
		hr  = reader.GetField<float>(10);
		car  = reader.GetField<float>(11);
		cadr  = reader.GetField<float>(12);
		cp  = reader.GetField<float>(13);
	}

	public System.Object GetValueAtIndex(int index) {
		switch(index) {
		case 0:
			return runeCategory;
		case 1:
			return runeGrade;
		case 2:
			return num;
		case 3:
			return enchantNum;
		case 4:
			return ap;
		case 5:
			return mastery;
		case 6:
			return cr;
		case 7:
			return dr;
		case 8:
			return hp;
		case 9:
			return dgr;
		case 10:
			return hr;
		case 11:
			return car;
		case 12:
			return cadr;
		case 13:
			return cp;
		default:
			// An index outside 0 to 13 gives null.
			return null;
		}
	}

	/// <summary>
	/// Copies all fourteen fields; other must be non-null.
	/// </summary>
	public void CopyTo(RuneEnchantStat other) {
		other.runeCategory = runeCategory;
		other.runeGrade = runeGrade;
		other.num = num;
		other.enchantNum = enchantNum;
		other.ap = ap;
		other.mastery = mastery;
		other.cr = cr;
		other.dr = dr;
		other.hp = hp;
		other.dgr = dgr;
		other.hr = hr;
		other.car = car;
		other.cadr = cadr;
		other.cp = cp;
	}
}

public class RuneEnchantStatManager_CN : RuneEnchantStatManager {}
