/*
 * Holds one row pairing a byte grade with an integer manastone amount. ReadData reads columns 0
 * and 1 from a CSV record, and GetValueAtIndex returns them by the same numbers.
 */
using UnityEngine;
using System;
using LitJson;

[System.Serializable]
public class PotentialUpgradeTable
{
	public const byte iGrade = 0;
	public const byte iManastone = 1;
	
	[SerializeField]
	byte _grade;

	[SerializeField]
	int _manastone;

	public byte grade
	{
		get { return _grade; }
		set { _grade = value; }
	}

	public int manastone
	{
		get { return _manastone; }
		set { _manastone = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves both fields as they were; the grade cell must fit in
	/// 0 to 255.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty() == true) { return; }

		grade = reader.GetField<byte>(iGrade);
		manastone = reader.GetField<int>(iManastone);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case iGrade:
			return grade;
		case iManastone:
			return manastone;
		}
		
		return null;
	}
	
	public void CopyTo(PotentialUpgradeTable other)
	{
		other.grade = grade;
		other.manastone = manastone;
	}
}
