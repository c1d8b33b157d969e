/*
 * Holds one row with a potential number, a gold amount and a manastone byte, read from a CSV
 * record by column. The constants 0 to 2 are both the CSV field indexes in ReadData and the keys
 * of GetValueAtIndex, and FieldIndex gives column 0 a name.
 */
using UnityEngine;
using System;
using LitJson;

[System.Serializable]
public class PotentialGoldTable
{
	/// <summary>
	/// Column numbers for GetDataWithValue by name: potentialstep is the potential number column.
	/// </summary>
	public enum FieldIndex
	{
		potentialstep = iPotentialNo,
	}

	public const byte iPotentialNo = 0;
	public const byte iGold = 1;
	public const byte iManastone = 2;
	
	[SerializeField]
	byte _potentialNo;

	[SerializeField]
	int _gold;

	[SerializeField]
	byte _manastone;

	public byte potentialNo
	{
		get { return _potentialNo; }
		set { _potentialNo = value; }
	}

	public int gold
	{
		get { return _gold; }
		set { _gold = value; }
	}

	public byte manastone
	{
		get { return _manastone; }
		set { _manastone = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves the fields unchanged; potentialNo and manastone must
	/// parse into 0 to 255.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty() == true) { return; }

		potentialNo = reader.GetField<byte>(iPotentialNo);
		gold = reader.GetField<int>(iGold);
		manastone = reader.GetField<byte>(iManastone);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case iPotentialNo:
			return potentialNo;
		case iGold:
			return gold;
		case iManastone:
			return manastone;
		}
		
		return null;
	}
	
	public void CopyTo(PotentialGoldTable other)
	{
		other.potentialNo = potentialNo;
		other.gold = gold;
		other.manastone = manastone;
	}
}
