/*
 * Holds one record of the BaseStatus table: four byte codes, two int values and seven float
 * values. ReadData fills a record from a CsvHelper row by column position. GetValueAtIndex returns
 * the same columns by the same position as boxed values, which the manager's generic searches use,
 * and CopyTo duplicates a record field by field.
 */
using UnityEngine;

[System.Serializable]
public class BaseStatus 
{
	/// <summary>
	/// Each constant is both the CSV column that ReadData reads and the key that GetValueAtIndex
	/// switches on, so renumbering one changes both. The values 0 to 12 must stay distinct or the
	/// switch will not compile.
	/// </summary>
	public const byte iEquipKind = 0;    //장비종류
	public const byte iQuality = 1;    //품질
	public const byte iEquipGrade = 2;   //무기등급
	public const byte iSecretegrade = 3;   //비전
	public const byte iBaseAp = 4;   //공격력
	public const byte iBaseMastery = 5;   //숙련도
	public const byte iBaseCr = 6;   //치명타확률
	public const byte iBaseDr = 7;   //치명타대미지
	public const byte iBaseHp = 8;   //체력
	public const byte iBaseDgr = 9;   //전체회피율
	public const byte iBaseHr = 10;    //전체연타율
	public const byte iBaseCar = 11;   //전체반격율
	public const byte iBaseCadr = 12;    //반격치명타확률
		
	/// <summary>
	/// SerializeField lets Unity store these private fields in the manager asset; the properties
	/// below only pass values through.
	/// </summary>
	[SerializeField]
	private byte	 	_equipKind;   //장비종류
	[SerializeField]
	private byte	 	_quality;   //품질
	[SerializeField]
	private byte	 	_equipGrade;  //무기등급
	[SerializeField]
	private byte	 	_secretegrade;  //비전
	[SerializeField]
	private int	 	_baseAp;  //공격력
	[SerializeField]
	private float	 	_baseMastery;  //숙련도
	[SerializeField]
	private float	 	_baseCr;  //치명타확률
	[SerializeField]
	private float	 	_baseDr;  //치명타대미지
	[SerializeField]
	private int	 	_baseHp;  //체력
	[SerializeField]
	private float	 	_baseDgr;  //전체회피율
	[SerializeField]
	private float	 	_baseHr;  //전체연타율
	[SerializeField]
	private float	 	_baseCar;  //전체반격율
	[SerializeField]
	private float	 	_baseCadr;  //반격치명타확률
	
	public byte equipKind { get{ return _equipKind; } set{ _equipKind = value; } }
	public byte quality { get{ return _quality; } set{ _quality = value; } }
	public byte equipGrade { get{ return _equipGrade; } set{ _equipGrade = value; } }
	public byte secretegrade { get{ return _secretegrade; } set{ _secretegrade = value; } }
	public int baseAp { get{ return _baseAp; } set{ _baseAp = value; } }
	public float baseMastery { get{ return _baseMastery; } set{ _baseMastery = value; } }
	public float baseCr { get{ return _baseCr; } set{ _baseCr = value; } }
	public float baseDr { get{ return _baseDr; } set{ _baseDr = value; } }
	public int baseHp { get{ return _baseHp; } set{ _baseHp = value; } }
	public float baseDgr { get{ return _baseDgr; } set{ _baseDgr = value; } }
	public float baseHr { get{ return _baseHr; } set{ _baseHr = value; } }
	public float baseCar { get{ return _baseCar; } set{ _baseCar = value; } }
	public float baseCadr { get{ return _baseCadr; } set{ _baseCadr = value; } }
	
	/// <summary>
	/// Parses the current record of a reader that has already been advanced; each property gets the
	/// column its constant names, converted by CsvHelper to the property's type.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns without touching any field, so the record keeps
		// the values it already had.
		if (reader == null || reader.IsRecordEmpty())
			return;
			
		equipKind = reader.GetField<byte>(iEquipKind);
		quality = reader.GetField<byte>(iQuality);
		equipGrade = reader.GetField<byte>(iEquipGrade);
		secretegrade = reader.GetField<byte>(iSecretegrade);
		baseAp = reader.GetField<int>(iBaseAp);
		baseMastery = reader.GetField<float>(iBaseMastery);
		baseCr = reader.GetField<float>(iBaseCr);
		baseDr = reader.GetField<float>(iBaseDr);
		baseHp = reader.GetField<int>(iBaseHp);
		baseDgr = reader.GetField<float>(iBaseDgr);
		baseHr = reader.GetField<float>(iBaseHr);
		baseCar = reader.GetField<float>(iBaseCar);
		baseCadr = reader.GetField<float>(iBaseCadr);
	}
	
	/// <summary>
	/// Returns the field for a column constant as a boxed object: index 4 gives baseAp as a boxed
	/// int, and index 0 gives equipKind as a boxed byte. This is why callers compare these values
	/// as text.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iEquipKind:	return equipKind;   //장비종류
			case iQuality:	return quality;   //품질
			case iEquipGrade:	return equipGrade;  //무기등급
			case iSecretegrade:	return secretegrade;  //비전
			case iBaseAp:	return baseAp;  //공격력
			case iBaseMastery:	return baseMastery;  //숙련도
			case iBaseCr:	return baseCr;  //치명타확률
			case iBaseDr:	return baseDr;  //치명타대미지
			case iBaseHp:	return baseHp;  //체력
			case iBaseDgr:	return baseDgr;  //전체회피율
			case iBaseHr:	return baseHr;  //전체연타율
			case iBaseCar:	return baseCar;  //전체반격율
			case iBaseCadr:	return baseCadr;  //반격치명타확률
		}
		// An index outside 0 to 12 returns null instead of a value.
		return null;
	}
		
	/// <summary>
	/// Overwrites every field of other, which must already exist; any field added to the class
	/// needs a line here, or copies keep their old value.
	/// </summary>
	public void CopyTo(BaseStatus other)
	{
		other.equipKind = equipKind;   //장비종류
		other.quality = quality;   //품질
		other.equipGrade = equipGrade;  //무기등급
		other.secretegrade = secretegrade;  //비전
		other.baseAp = baseAp;  //공격력
		other.baseMastery = baseMastery;  //숙련도
		other.baseCr = baseCr;  //치명타확률
		other.baseDr = baseDr;  //치명타대미지
		other.baseHp = baseHp;  //체력
		other.baseDgr = baseDgr;  //전체회피율
		other.baseHr = baseHr;  //전체연타율
		other.baseCar = baseCar;  //전체반격율
		other.baseCadr = baseCadr;  //반격치명타확률
	}
}
