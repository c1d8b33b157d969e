/*
 * Holds one row of a creature change table from CSV: two int ids, four image and prefab name
 * strings and a byte order. ReadData fills the properties from a CsvReader record by column
 * position, GetValueAtIndex returns one boxed by the same column number for
 * CreatureChangeDataManager's lookups, and CopyTo copies every property onto another instance.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class CreatureChangeData {
	// 조건요소 ID | 크리쳐ID | 기본 크리쳐 사진 | 크리쳐 사진 | 기본 크리쳐 Prefab | 크리쳐 Prefab | 순서
	public const byte iCondition = 0;
	public const byte iCreature = 1;
	public const byte iCreatureBasephoto = 2;
	public const byte iCreaturePhoto = 3;
	public const byte iCreatureBaseprefeb = 4;
	public const byte iCreaturePrefeb = 5;
	public const byte iOrder = 6;

	[SerializeField]
	private int				_condition;
	[SerializeField]
	private int				_creature;
	[SerializeField]
	private string				_creatureBasephoto;
	[SerializeField]
	private string				_creaturePhoto;
	[SerializeField]
	private string				_creatureBaseprefeb;
	[SerializeField]
	private string				_creaturePrefeb;
	[SerializeField]
	private byte			_order;

	public int condition { 
		get { return _condition; } 
		set { _condition = value; }
	}
	public int creature { 
		get { return _creature; } 
		set { _creature = value; }
	}
	public string creatureBasephoto { 
		get { return _creatureBasephoto; } 
		set { _creatureBasephoto = value; }
	}
	public string creaturePhoto { 
		get { return _creaturePhoto; } 
		set { _creaturePhoto = value; }
	}
	public string creatureBaseprefeb { 
		get { return _creatureBaseprefeb; } 
		set { _creatureBaseprefeb = value; }
	}
	public string creaturePrefeb { 
		get { return _creaturePrefeb; } 
		set { _creaturePrefeb = value; }
	}
	public byte order { 
		get { return _order; } 
		set { _order = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves every property untouched; a conversion that throws
	/// partway leaves earlier properties already overwritten.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Both id columns pass their raw text through DataFunc.ConvertHexU32 instead of typed int
		// conversion.
		condition = DataFunc.ConvertHexU32(reader.GetField(iCondition));
		creature = DataFunc.ConvertHexU32(reader.GetField(iCreature));
		creatureBasephoto = reader.GetField<string>(iCreatureBasephoto);
		creaturePhoto = reader.GetField<string>(iCreaturePhoto);
		creatureBaseprefeb = reader.GetField<string>(iCreatureBaseprefeb);
		creaturePrefeb = reader.GetField<string>(iCreaturePrefeb);
		// order must convert to a byte, 0 to 255.
		order = reader.GetField<byte>(iOrder);
	}

	/// <summary>
	/// Index 6 returns order boxed as byte; indexes other than 0 to 6 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iCondition : return condition;
			case iCreature : return creature;
			case iCreatureBasephoto : return creatureBasephoto;
			case iCreaturePhoto : return creaturePhoto;
			case iCreatureBaseprefeb : return creatureBaseprefeb;
			case iCreaturePrefeb : return creaturePrefeb;
			case iOrder : return order;
		}

		return null;
	}

	/// <summary>
	/// other must be non-null; all seven properties are overwritten.
	/// </summary>
	public void CopyTo(CreatureChangeData other)
	{
		other.condition = condition;
		other.creature = creature;
		other.creatureBasephoto = creatureBasephoto;
		other.creaturePhoto = creaturePhoto;
		other.creatureBaseprefeb = creatureBaseprefeb;
		other.creaturePrefeb = creaturePrefeb;
		other.order = order;
	}
}
