/*
 * Holds one enchant row: five byte keys (weapon kind, grade, equip type, secret grade and enchant
 * number) followed by ten stat values that mix ints and floats. ReadData fills the fields from
 * fifteen CSV columns in declaration order. GetValueAtIndex and the iX constants address the same
 * fields by those column numbers.
 */
using UnityEngine;

[System.Serializable]
public class TranscendEnchant
{
	[SerializeField]
	private byte					_weaponKind;
	[SerializeField]
	private byte					_grade;
	[SerializeField]
	private byte					_equipType;
	[SerializeField]
	private byte					_secretgrade;
	[SerializeField]
	private byte					_enchantNum;
	[SerializeField]
	private int					_ap;
	[SerializeField]
	private float					_mastery;
	[SerializeField]
	private float					_cr;
	[SerializeField]
	private float					_dr;
	[SerializeField]
	private int					_hp;
	[SerializeField]
	private float					_dgr;
	[SerializeField]
	private float					_hr;
	[SerializeField]
	private float					_car;
	[SerializeField]
	private float					_cadr;
	[SerializeField]
	private int					_cp;
	public byte weaponKind
	{
		get { return _weaponKind; }
		set { _weaponKind = value; }
	}
	
	public byte grade
	{
		get { return _grade; }
		set { _grade = value; }
	}
	
	public byte equipType
	{
		get { return _equipType; }
		set { _equipType = value; }
	}
	
	public byte secretgrade
	{
		get { return _secretgrade; }
		set { _secretgrade = value; }
	}
	
	public byte enchantNum
	{
		get { return _enchantNum; }
		set { _enchantNum = value; }
	}
	
	public int ap
	{
		get { return _ap; }
		set { _ap = value; }
	}
	
	public float mastery
	{
		get { return _mastery; }
		set { _mastery = value; }
	}
	
	public float cr
	{
		get { return _cr; }
		set { _cr = value; }
	}
	
	public float dr
	{
		get { return _dr; }
		set { _dr = value; }
	}
	
	public int hp
	{
		get { return _hp; }
		set { _hp = value; }
	}
	
	public float dgr
	{
		get { return _dgr; }
		set { _dgr = value; }
	}
	
	public float hr
	{
		get { return _hr; }
		set { _hr = value; }
	}
	
	public float car
	{
		get { return _car; }
		set { _car = value; }
	}
	
	public float cadr
	{
		get { return _cadr; }
		set { _cadr = value; }
	}
	
	public int cp
	{
		get { return _cp; }
		set { _cp = value; }
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns before anything is assigned.
		if(reader == null || reader.IsRecordEmpty())
			return;
		// Columns 0–4 must each parse as a byte. Columns 5, 9 and 14 are ints, and the rest are
		// floats, so a decimal such as 1.5 in an int column makes the typed read fail.
		weaponKind					= reader.GetField<byte>(0);
		grade					= reader.GetField<byte>(1);
		equipType					= reader.GetField<byte>(2);
		secretgrade					= reader.GetField<byte>(3);
		enchantNum					= reader.GetField<byte>(4);
		ap					= reader.GetField<int>(5);
		mastery					= reader.GetField<float>(6);
		cr					= reader.GetField<float>(7);
		dr					= reader.GetField<float>(8);
		hp					= reader.GetField<int>(9);
		dgr					= reader.GetField<float>(10);
		hr					= reader.GetField<float>(11);
		car					= reader.GetField<float>(12);
		cadr					= reader.GetField<float>(13);
		cp					= reader.GetField<int>(14);
	}

	/// <summary>
	/// The constants mirror the ReadData column order, from iWeaponKind at 0 to iCp at 14.
	/// </summary>
	public const byte iWeaponKind	= 0;
	public const byte iGrade	= 1;
	public const byte iEquipType	= 2;
	public const byte iSecretgrade	= 3;
	public const byte iEnchantNum	= 4;
	public const byte iAp	= 5;
	public const byte iMastery	= 6;
	public const byte iCr	= 7;
	public const byte iDr	= 8;
	public const byte iHp	= 9;
	public const byte iDgr	= 10;
	public const byte iHr	= 11;
	public const byte iCar	= 12;
	public const byte iCadr	= 13;
	public const byte iCp	= 14;
	
	/// <summary>
	/// The value comes back boxed in its field type, so a caller must unbox with the exact type.
	/// For example, index 6 gives a float, and casting it straight to int throws.
	/// </summary>
	public object GetValueAtIndex (int index)
	{
		switch(index)
		{
		case 0:	return weaponKind;
		case 1:	return grade;
		case 2:	return equipType;
		case 3:	return secretgrade;
		case 4:	return enchantNum;
		case 5:	return ap;
		case 6:	return mastery;
		case 7:	return cr;
		case 8:	return dr;
		case 9:	return hp;
		case 10:	return dgr;
		case 11:	return hr;
		case 12:	return car;
		case 13:	return cadr;
		case 14:	return cp;
		}
		// Indexes outside 0–14 return null.
		return null;
	}
	
	/// <summary>
	/// Every field is value-typed, so after the copy the two objects are fully independent. The
	/// target must not be null.
	/// </summary>
	public void CopyTo(TranscendEnchant other)
	{
		other.weaponKind = weaponKind ;
		other.grade = grade ;
		other.equipType = equipType ;
		other.secretgrade = secretgrade ;
		other.enchantNum = enchantNum ;
		other.ap = ap ;
		other.mastery = mastery ;
		other.cr = cr ;
		other.dr = dr ;
		other.hp = hp ;
		other.dgr = dgr ;
		other.hr = hr ;
		other.car = car ;
		other.cadr = cadr ;
		other.cp = cp ;
	}

}

public partial class TranscendEnchantManager : ScriptableObject {

	//-------------------------------------------------
	//GetData Methods
	//-------------------------------------------------
	public static TranscendEnchant GetData(int id)
	{
		return null;

	}
}
