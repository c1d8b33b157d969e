/*
 * Holds one row of a potential table, read from a CSV record by column position. A row has an id,
 * a type, a value type, a float power, fifteen integer weights laid out as five slots of three, a
 * grade and a combat power. The 21 constants 0 to 20 are the single column map shared by ReadData
 * and GetValueAtIndex. ReadData reads the CSV fields at those positions, and GetValueAtIndex
 * returns the matching property boxed, so PotentialTableManager can search any column by number.
 * CopyTo moves every field to another row.
 */
using UnityEngine;
using System;
using LitJson;

[System.Serializable]
public class PotentialTable
{
	/// <summary>
	/// Column order must match the CSV. Slot n weight k sits at 4 + 3(n-1) + (k-1); for example,
	/// slot 2 weight 3 is at 4 + 3 + 2 = 9, and slot 5 weight 3 is at 18.
	/// </summary>
	public const byte iPotentialId = 0;
	public const byte iPotentialtype = 1;
	public const byte iValueType = 2;
	public const byte iPotentialpower = 3;
	public const byte iSlot1Weight1 = 4;
	public const byte iSlot1Weight2 = 5;
	public const byte iSlot1Weight3 = 6;
	public const byte iSlot2Weight1 = 7;
	public const byte iSlot2Weight2 = 8;
	public const byte iSlot2Weight3 = 9;
	public const byte iSlot3Weight1 = 10;
	public const byte iSlot3Weight2 = 11;
	public const byte iSlot3Weight3 = 12;
	public const byte iSlot4Weight1 = 13;
	public const byte iSlot4Weight2 = 14;
	public const byte iSlot4Weight3 = 15;
	public const byte iSlot5Weight1 = 16;
	public const byte iSlot5Weight2 = 17;
	public const byte iSlot5Weight3 = 18;
	/// <summary>
	/// Grade and combat power follow the slot block at 19 and 20.
	/// </summary>
	public const byte iPotentialgrade = 19;
	public const byte iCombatpower = 20;
	
	/// <summary>
	/// Backing fields serialized by Unity, so values persist inside the PotentialTableManager
	/// asset's array; the properties add no checks.
	/// </summary>
	[SerializeField]
	int _potentialId;

	[SerializeField]
	byte _potentialtype;

	[SerializeField]
	byte _valueType;

	/// <summary>
	/// The only float column; manager lookups compare it by text like any other field.
	/// </summary>
	[SerializeField]
	float _potentialpower;

	/// <summary>
	/// Fifteen weights, three per slot for slots 1 to 5, each a plain int with no range check.
	/// </summary>
	[SerializeField]
	int _slot1Weight1;

	[SerializeField]
	int _slot1Weight2;

	[SerializeField]
	int _slot1Weight3;

	[SerializeField]
	int _slot2Weight1;

	[SerializeField]
	int _slot2Weight2;

	[SerializeField]
	int _slot2Weight3;

	[SerializeField]
	int _slot3Weight1;

	[SerializeField]
	int _slot3Weight2;

	[SerializeField]
	int _slot3Weight3;

	[SerializeField]
	int _slot4Weight1;

	[SerializeField]
	int _slot4Weight2;

	[SerializeField]
	int _slot4Weight3;

	[SerializeField]
	int _slot5Weight1;

	[SerializeField]
	int _slot5Weight2;

	[SerializeField]
	int _slot5Weight3;

	[SerializeField]
	byte _potentialgrade;

	[SerializeField]
	int _combatpower;

	public int potentialId
	{
		get { return _potentialId; }
		set { _potentialId = value; }
	}

	public byte potentialtype
	{
		get { return _potentialtype; }
		set { _potentialtype = value; }
	}

	public byte valueType
	{
		get { return _valueType; }
		set { _valueType = value; }
	}

	public float potentialpower
	{
		get { return _potentialpower; }
		set { _potentialpower = value; }
	}

	public int slot1Weight1
	{
		get { return _slot1Weight1; }
		set { _slot1Weight1 = value; }
	}

	public int slot1Weight2
	{
		get { return _slot1Weight2; }
		set { _slot1Weight2 = value; }
	}

	public int slot1Weight3
	{
		get { return _slot1Weight3; }
		set { _slot1Weight3 = value; }
	}

	public int slot2Weight1
	{
		get { return _slot2Weight1; }
		set { _slot2Weight1 = value; }
	}

	public int slot2Weight2
	{
		get { return _slot2Weight2; }
		set { _slot2Weight2 = value; }
	}

	public int slot2Weight3
	{
		get { return _slot2Weight3; }
		set { _slot2Weight3 = value; }
	}

	public int slot3Weight1
	{
		get { return _slot3Weight1; }
		set { _slot3Weight1 = value; }
	}

	public int slot3Weight2
	{
		get { return _slot3Weight2; }
		set { _slot3Weight2 = value; }
	}

	public int slot3Weight3
	{
		get { return _slot3Weight3; }
		set { _slot3Weight3 = value; }
	}

	public int slot4Weight1
	{
		get { return _slot4Weight1; }
		set { _slot4Weight1 = value; }
	}

	public int slot4Weight2
	{
		get { return _slot4Weight2; }
		set { _slot4Weight2 = value; }
	}

	public int slot4Weight3
	{
		get { return _slot4Weight3; }
		set { _slot4Weight3 = value; }
	}

	public int slot5Weight1
	{
		get { return _slot5Weight1; }
		set { _slot5Weight1 = value; }
	}

	public int slot5Weight2
	{
		get { return _slot5Weight2; }
		set { _slot5Weight2 = value; }
	}

	public int slot5Weight3
	{
		get { return _slot5Weight3; }
		set { _slot5Weight3 = value; }
	}

	public byte potentialgrade
	{
		get { return _potentialgrade; }
		set { _potentialgrade = value; }
	}

	public int combatpower
	{
		get { return _combatpower; }
		set { _combatpower = value; }
	}

	/// <summary>
	/// Reads all 21 columns in order. A null reader or an empty record returns early and keeps
	/// whatever values the row already had. The byte columns (potentialtype, valueType,
	/// potentialgrade) need cell values from 0 to 255 to convert.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty() == true) { return; }

		potentialId = reader.GetField<int>(iPotentialId);
		potentialtype = reader.GetField<byte>(iPotentialtype);
		valueType = reader.GetField<byte>(iValueType);
		// Parsed as float, so decimals survive here, unlike in every other column.
		potentialpower = reader.GetField<float>(iPotentialpower);
		slot1Weight1 = reader.GetField<int>(iSlot1Weight1);
		slot1Weight2 = reader.GetField<int>(iSlot1Weight2);
		slot1Weight3 = reader.GetField<int>(iSlot1Weight3);
		slot2Weight1 = reader.GetField<int>(iSlot2Weight1);
		slot2Weight2 = reader.GetField<int>(iSlot2Weight2);
		slot2Weight3 = reader.GetField<int>(iSlot2Weight3);
		slot3Weight1 = reader.GetField<int>(iSlot3Weight1);
		slot3Weight2 = reader.GetField<int>(iSlot3Weight2);
		slot3Weight3 = reader.GetField<int>(iSlot3Weight3);
		slot4Weight1 = reader.GetField<int>(iSlot4Weight1);
		slot4Weight2 = reader.GetField<int>(iSlot4Weight2);
		slot4Weight3 = reader.GetField<int>(iSlot4Weight3);
		slot5Weight1 = reader.GetField<int>(iSlot5Weight1);
		slot5Weight2 = reader.GetField<int>(iSlot5Weight2);
		slot5Weight3 = reader.GetField<int>(iSlot5Weight3);
		potentialgrade = reader.GetField<byte>(iPotentialgrade);
		combatpower = reader.GetField<int>(iCombatpower);
	}

	/// <summary>
	/// Maps a column constant to its property, boxed; for example, GetValueAtIndex(9) returns
	/// slot2Weight3. Indexes outside 0 to 20 give null. Each case must name the same property that
	/// ReadData fills for that constant.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case iPotentialId:
			return potentialId;
		case iPotentialtype:
			return potentialtype;
		case iValueType:
			return valueType;
		case iPotentialpower:
			return potentialpower;
		case iSlot1Weight1:
			return slot1Weight1;
		case iSlot1Weight2:
			return slot1Weight2;
		case iSlot1Weight3:
			return slot1Weight3;
		case iSlot2Weight1:
			return slot2Weight1;
		case iSlot2Weight2:
			return slot2Weight2;
		case iSlot2Weight3:
			return slot2Weight3;
		case iSlot3Weight1:
			return slot3Weight1;
		case iSlot3Weight2:
			return slot3Weight2;
		case iSlot3Weight3:
			return slot3Weight3;
		case iSlot4Weight1:
			return slot4Weight1;
		case iSlot4Weight2:
			return slot4Weight2;
		case iSlot4Weight3:
			return slot4Weight3;
		case iSlot5Weight1:
			return slot5Weight1;
		case iSlot5Weight2:
			return slot5Weight2;
		case iSlot5Weight3:
			return slot5Weight3;
		case iPotentialgrade:
			return potentialgrade;
		case iCombatpower:
			return combatpower;
		}
		
		return null;
	}
	
	/// <summary>
	/// Copies all 21 fields onto other, which must not be null. A new column needs a line here as
	/// well as in ReadData and GetValueAtIndex.
	/// </summary>
	public void CopyTo(PotentialTable other)
	{
		other.potentialId = potentialId;
		other.potentialtype = potentialtype;
		other.valueType = valueType;
		other.potentialpower = potentialpower;
		other.slot1Weight1 = slot1Weight1;
		other.slot1Weight2 = slot1Weight2;
		other.slot1Weight3 = slot1Weight3;
		other.slot2Weight1 = slot2Weight1;
		other.slot2Weight2 = slot2Weight2;
		other.slot2Weight3 = slot2Weight3;
		other.slot3Weight1 = slot3Weight1;
		other.slot3Weight2 = slot3Weight2;
		other.slot3Weight3 = slot3Weight3;
		other.slot4Weight1 = slot4Weight1;
		other.slot4Weight2 = slot4Weight2;
		other.slot4Weight3 = slot4Weight3;
		other.slot5Weight1 = slot5Weight1;
		other.slot5Weight2 = slot5Weight2;
		other.slot5Weight3 = slot5Weight3;
		other.potentialgrade = potentialgrade;
		other.combatpower = combatpower;
	}
}
