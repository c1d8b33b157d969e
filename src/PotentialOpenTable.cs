/*
 * Holds one row pairing a byte potential number with an integer manastone amount, read from a CSV
 * record. Column constants 0 and 1 index both the CSV fields and GetValueAtIndex, which returns
 * null for any other index.
 */
using UnityEngine;
using System;
using LitJson;

[System.Serializable]
public class PotentialOpenTable
{
	public const byte iPotentialnum = 0;
	public const byte iManastone = 1;
	
	[SerializeField]
	byte _potentialnum;

	[SerializeField]
	int _manastone;

	public byte potentialnum
	{
		get { return _potentialnum; }
		set { _potentialnum = value; }
	}

	public int manastone
	{
		get { return _manastone; }
		set { _manastone = value; }
	}

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty() == true) { return; }

		potentialnum = reader.GetField<byte>(iPotentialnum);
		manastone = reader.GetField<int>(iManastone);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case iPotentialnum:
			return potentialnum;
		case iManastone:
			return manastone;
		}
		
		return null;
	}
	
	/// <summary>
	/// Overwrites both fields of other, which must not be null.
	/// </summary>
	public void CopyTo(PotentialOpenTable other)
	{
		other.potentialnum = potentialnum;
		other.manastone = manastone;
	}
}
