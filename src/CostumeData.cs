/*
 * Holds one row of a costume table loaded from CSV: identity and asset columns (number, type,
 * name, creature id, prefab and icon strings, premium flag) followed by stat columns stored as
 * int, byte or float. ReadData fills the properties from a CsvReader record by column position,
 * GetValueAtIndex returns one boxed as object for the same column number, and CopyTo copies every
 * property onto another instance. The byte constants serve as both CSV column indexes and switch
 * keys; FieldIndex.costumeId has the value of iCostumeNumber, 0, so casting it to int gives that
 * column number.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class CostumeData {
	/// <summary>
	/// Column numbers for GetDataWithValue by name: costumeId is the costume number column.
	/// </summary>
	public enum FieldIndex
	{
		/// <summary>
		/// Tied to iCostumeNumber, so renumbering that column also moves this enum value.
		/// </summary>
		costumeId = iCostumeNumber,
	}

	// 코스튬 고유번호 | 코스튬 타입 | 코스튬명 | 크리쳐ID | 코스튬 프리팹 | 코스튬 아이콘 | 프리미엄 여부 | 코스튬 체력 상승 | 코스튬 마나 상승 | 코스튬 마나 회복 | 코스튬 물리 공격력 상승 | 코스튬 최대 이동력 | 코스튬 데미지 감소 확률 | 코스튬 치명타 발생 확률 | 코스튬 데미지 감소시킬 확률 | 코스튬 명중 확률 | 코스튬 치명타 확률 감소 | 코스튬 크리티컬 감소 통계dmg% | 코스튬 숙련도 증가
	public const byte iCostumeNumber = 0;
	public const byte iCostumeType = 1;
	public const byte iCostumeName = 2;
	public const byte iCreatureId = 3;
	public const byte iCostumePrefeb = 4;
	public const byte iCostumeIcon = 5;
	public const byte iPremium = 6;
	public const byte iCostumeHp = 7;
	public const byte iCostumeMp = 8;
	public const byte iCostumeMpRegen = 9;
	public const byte iCostumeAttack = 10;
	public const byte iCostumeMovePoint = 11;
	public const byte iCostumeDr = 12;
	public const byte iCostumeCr = 13;
	public const byte iCostumeDgr = 14;
	public const byte iCostumeHr = 15;
	public const byte iCostumeCar = 16;
	public const byte iCostumeCadr = 17;
	public const byte iCostumeMastery = 18;

	[SerializeField]
	private int				_costumeNumber;
	[SerializeField]
	private byte			_costumeType;
	[SerializeField]
	private string				_costumeName;
	[SerializeField]
	private int				_creatureId;
	[SerializeField]
	private string				_costumePrefeb;
	[SerializeField]
	private string				_costumeIcon;
	[SerializeField]
	private byte			_premium;
	/// <summary>
	/// Stat fields mix types: hp, mp and attack are ints, costumeMovePoint is a byte and the rest
	/// are floats, so GetValueAtIndex boxes a different type depending on the column.
	/// </summary>
	[SerializeField]
	private int				_costumeHp;
	[SerializeField]
	private int				_costumeMp;
	[SerializeField]
	private float			_costumeMpRegen;
	[SerializeField]
	private int				_costumeAttack;
	[SerializeField]
	private byte			_costumeMovePoint;
	[SerializeField]
	private float			_costumeDr;
	[SerializeField]
	private float			_costumeCr;
	[SerializeField]
	private float			_costumeDgr;
	[SerializeField]
	private float			_costumeHr;
	[SerializeField]
	private float			_costumeCar;
	[SerializeField]
	private float			_costumeCadr;
	[SerializeField]
	private float			_costumeMastery;

	public int costumeNumber { 
		get { return _costumeNumber; } 
		set { _costumeNumber = value; }
	}
	public byte costumeType { 
		get { return _costumeType; } 
		set { _costumeType = value; }
	}
	public string costumeName { 
		get { return _costumeName; } 
		set { _costumeName = value; }
	}
	public int creatureId { 
		get { return _creatureId; } 
		set { _creatureId = value; }
	}
	public string costumePrefeb { 
		get { return _costumePrefeb; } 
		set { _costumePrefeb = value; }
	}
	public string costumeIcon { 
		get { return _costumeIcon; } 
		set { _costumeIcon = value; }
	}
	public byte premium { 
		get { return _premium; } 
		set { _premium = value; }
	}
	public int costumeHp { 
		get { return _costumeHp; } 
		set { _costumeHp = value; }
	}
	public int costumeMp { 
		get { return _costumeMp; } 
		set { _costumeMp = value; }
	}
	public float costumeMpRegen { 
		get { return _costumeMpRegen; } 
		set { _costumeMpRegen = value; }
	}
	public int costumeAttack { 
		get { return _costumeAttack; } 
		set { _costumeAttack = value; }
	}
	public byte costumeMovePoint { 
		get { return _costumeMovePoint; } 
		set { _costumeMovePoint = value; }
	}
	public float costumeDr { 
		get { return _costumeDr; } 
		set { _costumeDr = value; }
	}
	public float costumeCr { 
		get { return _costumeCr; } 
		set { _costumeCr = value; }
	}
	public float costumeDgr { 
		get { return _costumeDgr; } 
		set { _costumeDgr = value; }
	}
	public float costumeHr { 
		get { return _costumeHr; } 
		set { _costumeHr = value; }
	}
	public float costumeCar { 
		get { return _costumeCar; } 
		set { _costumeCar = value; }
	}
	public float costumeCadr { 
		get { return _costumeCadr; } 
		set { _costumeCadr = value; }
	}
	public float costumeMastery { 
		get { return _costumeMastery; } 
		set { _costumeMastery = value; }
	}

	/// <summary>
	/// Reads all 19 columns in column order. A null reader or an empty record returns before any
	/// property changes; if a conversion throws partway, properties assigned before it keep their
	/// new values.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		costumeNumber = reader.GetField<int>(iCostumeNumber);
		costumeType = reader.GetField<byte>(iCostumeType);
		costumeName = reader.GetField<string>(iCostumeName);
		// creatureId goes through DataFunc.ConvertHexU32 on the raw field text; every other column
		// uses CsvHelper's typed GetField.
		creatureId = DataFunc.ConvertHexU32(reader.GetField(iCreatureId));
		costumePrefeb = reader.GetField<string>(iCostumePrefeb);
		costumeIcon = reader.GetField<string>(iCostumeIcon);
		premium = reader.GetField<byte>(iPremium);
		costumeHp = reader.GetField<int>(iCostumeHp);
		costumeMp = reader.GetField<int>(iCostumeMp);
		costumeMpRegen = reader.GetField<float>(iCostumeMpRegen);
		costumeAttack = reader.GetField<int>(iCostumeAttack);
		// This cell must hold a value that converts to a byte, 0 to 255.
		costumeMovePoint = reader.GetField<byte>(iCostumeMovePoint);
		costumeDr = reader.GetField<float>(iCostumeDr);
		costumeCr = reader.GetField<float>(iCostumeCr);
		costumeDgr = reader.GetField<float>(iCostumeDgr);
		costumeHr = reader.GetField<float>(iCostumeHr);
		costumeCar = reader.GetField<float>(iCostumeCar);
		costumeCadr = reader.GetField<float>(iCostumeCadr);
		costumeMastery = reader.GetField<float>(iCostumeMastery);
	}

	/// <summary>
	/// Index 11, for example, returns costumeMovePoint boxed as byte and index 9 returns
	/// costumeMpRegen boxed as float; any index other than 0 to 18 returns null. Because boxed
	/// types differ per column, comparing results needs a conversion or ToString rather than a
	/// plain int cast.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iCostumeNumber : return costumeNumber;
			case iCostumeType : return costumeType;
			case iCostumeName : return costumeName;
			case iCreatureId : return creatureId;
			case iCostumePrefeb : return costumePrefeb;
			case iCostumeIcon : return costumeIcon;
			case iPremium : return premium;
			case iCostumeHp : return costumeHp;
			case iCostumeMp : return costumeMp;
			case iCostumeMpRegen : return costumeMpRegen;
			case iCostumeAttack : return costumeAttack;
			case iCostumeMovePoint : return costumeMovePoint;
			case iCostumeDr : return costumeDr;
			case iCostumeCr : return costumeCr;
			case iCostumeDgr : return costumeDgr;
			case iCostumeHr : return costumeHr;
			case iCostumeCar : return costumeCar;
			case iCostumeCadr : return costumeCadr;
			case iCostumeMastery : return costumeMastery;
		}

		return null;
	}

	/// <summary>
	/// other must be non-null; all 19 properties are overwritten, and string properties end up
	/// referring to the same string objects.
	/// </summary>
	public void CopyTo(CostumeData other)
	{
		other.costumeNumber = costumeNumber;
		other.costumeType = costumeType;
		other.costumeName = costumeName;
		other.creatureId = creatureId;
		other.costumePrefeb = costumePrefeb;
		other.costumeIcon = costumeIcon;
		other.premium = premium;
		other.costumeHp = costumeHp;
		other.costumeMp = costumeMp;
		other.costumeMpRegen = costumeMpRegen;
		other.costumeAttack = costumeAttack;
		other.costumeMovePoint = costumeMovePoint;
		other.costumeDr = costumeDr;
		other.costumeCr = costumeCr;
		other.costumeDgr = costumeDgr;
		other.costumeHr = costumeHr;
		other.costumeCar = costumeCar;
		other.costumeCadr = costumeCadr;
		other.costumeMastery = costumeMastery;
	}
}
