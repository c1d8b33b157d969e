/*
 * Holds one row of an enchant table: weaponKind, grade and enchantNum as bytes, then nine numeric
 * stats. The i-constants fix each value's CSV column. ReadData uses them to fill the properties
 * from a reader, and GetValueAtIndex uses the same numbers to return any value by column. CopyTo
 * writes the row into an existing instance.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EnchantData
{
	#region Field Index
	/// <summary>
	/// These are zero-based column positions. ReadData and GetValueAtIndex must agree on each
	/// number, or values land under the wrong name.
	/// </summary>
	public const byte iWeaponKind = 0;
	public const byte iGrade = 1;
	public const byte iEnchantNum = 2;
	public const byte iAp = 3;
	public const byte iMastery = 4;
	public const byte iCr = 5;
	public const byte iDr = 6;
	public const byte iHp = 7;
	public const byte iDgr = 8;
	public const byte iHr = 9;
	public const byte iCar = 10;
	public const byte iCadr = 11;
	#endregion
	#region Serialized Fields
	/// <summary>
	/// The first three are bytes, so their columns must hold 0 to 255 to convert. ap and hp are
	/// ints; the rest are floats.
	/// </summary>
	[SerializeField] private byte _weaponKind;
	[SerializeField] private byte _grade;
	[SerializeField] private byte _enchantNum;
	[SerializeField] private int _ap;
	[SerializeField] private float _mastery;
	[SerializeField] private float _cr;
	[SerializeField] private float _dr;
	[SerializeField] private int _hp;
	[SerializeField] private float _dgr;
	[SerializeField] private float _hr;
	[SerializeField] private float _car;
	[SerializeField] private float _cadr;
	#endregion

	#region Unserialized Properties
	public byte weaponKind
	{
		get {
			return _weaponKind;
		}
		set {
			_weaponKind = value;
		}
	}

	public byte grade
	{
		get {
			return _grade;
		}
		set {
			_grade = value;
		}
	}

	public byte enchantNum
	{
		get {
			return _enchantNum;
		}
		set {
			_enchantNum = value;
		}
	}

	public int ap
	{
		get {
			return _ap;
		}
		set {
			_ap = value;
		}
	}

	public float mastery
	{
		get {
			return _mastery;
		}
		set {
			_mastery = value;
		}
	}

	public float cr
	{
		get {
			return _cr;
		}
		set {
			_cr = value;
		}
	}

	public float dr
	{
		get {
			return _dr;
		}
		set {
			_dr = value;
		}
	}

	public int hp
	{
		get {
			return _hp;
		}
		set {
			_hp = value;
		}
	}

	public float dgr
	{
		get {
			return _dgr;
		}
		set {
			_dgr = value;
		}
	}

	public float hr
	{
		get {
			return _hr;
		}
		set {
			_hr = value;
		}
	}

	public float car
	{
		get {
			return _car;
		}
		set {
			_car = value;
		}
	}

	public float cadr
	{
		get {
			return _cadr;
		}
		set {
			_cadr = value;
		}
	}

	#endregion

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves every property unchanged.
		if (reader == null || reader.IsRecordEmpty())
			return;

		// If a cell fails to convert, the read stops there, and the properties assigned before it
		// are already updated.
		weaponKind = reader.GetField<byte>(iWeaponKind);
		grade = reader.GetField<byte>(iGrade);
		enchantNum = reader.GetField<byte>(iEnchantNum);
		ap = reader.GetField<int>(iAp);
		mastery = reader.GetField<float>(iMastery);
		cr = reader.GetField<float>(iCr);
		dr = reader.GetField<float>(iDr);
		hp = reader.GetField<int>(iHp);
		dgr = reader.GetField<float>(iDgr);
		hr = reader.GetField<float>(iHr);
		car = reader.GetField<float>(iCar);
		cadr = reader.GetField<float>(iCadr);
	}


	/// <summary>
	/// Values come back boxed in their own type, so iAp gives a boxed int and iCr a boxed float. An
	/// index outside 0 to 11 gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
			case iWeaponKind: return weaponKind;
			case iGrade: return grade;
			case iEnchantNum: return enchantNum;
			case iAp: return ap;
			case iMastery: return mastery;
			case iCr: return cr;
			case iDr: return dr;
			case iHp: return hp;
			case iDgr: return dgr;
			case iHr: return hr;
			case iCar: return car;
			case iCadr: return cadr;
			default: return null;
		}
	}

	/// <summary>
	/// other must not be null. All twelve properties are overwritten.
	/// </summary>
	public void CopyTo(EnchantData other)
	{
		other.weaponKind = weaponKind;
		other.grade = grade;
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
	}

}
