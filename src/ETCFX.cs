/*
 * Holds one row of an effects table: an int index, three strings and two byte values, read from a
 * CSV record by column position. The byte constants give each column number. ReadData reads
 * columns 0 to 5 in that order, GetValueAtIndex returns a value by the same number (or null for
 * any other number), and CopyTo writes all six values into another instance.
 */
using CsvHelper;
using System;
using UnityEngine;
using CsvHelper.Configuration;

/// <summary>
/// ETCFX data definition
/// </summary>
[Serializable]
public class ETCFX
{
	//<template>
	public const byte iIndex = 0;
	public const byte iDesc = 1;
	public const byte iSound = 2;
	public const byte iPrefab = 3;
	public const byte iAddin = 4;
	public const byte iWhereUse = 5;
	[SerializeField]
	private int _index;
	[SerializeField]
	private string _desc;
	[SerializeField]
	private string _sound;
	[SerializeField]
	private string _prefab;
	[SerializeField]
	private byte _addin;
	[SerializeField]
	private byte _whereUse;
	//</template>


	public int index
	{
		get
		{
			return _index;
		}
		set
		{
			_index = value;
		}
	}
	public string desc
	{
		get
		{
			return _desc;
		}
		set
		{
			_desc = value;
		}
	}
	public string sound
	{
		get
		{
			return _sound;
		}
		set
		{
			_sound = value;
		}
	}
	public string prefab
	{
		get
		{
			return _prefab;
		}
		set
		{
			_prefab = value;
		}
	}
	public byte addin
	{
		get
		{
			return _addin;
		}
		set
		{
			_addin = value;
		}
	}
	public byte whereUse
	{
		get
		{
			return _whereUse;
		}
		set
		{
			_whereUse = value;
		}
	}

	/// <summary>
	/// read data from csv reader
	/// </summary>
	/// <param name="reader">reader</param>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		//<fields reader="reader">
		index = reader.GetField<int>(iIndex);
		// The string columns are taken as raw text with no conversion. addin and whereUse below go
		// through GetField<byte>, so their cells must hold 0 to 255 or the read throws.
		desc = reader.GetField(iDesc);
		sound = reader.GetField(iSound);
		prefab = reader.GetField(iPrefab);
		addin = reader.GetField<byte>(iAddin);
		whereUse = reader.GetField<byte>(iWhereUse);

		//</fields>
	}

	/// <summary>
	/// get value at index
	/// </summary>
	/// <param name="index">field no</param>
	/// <returns>field value</returns>
	public object GetValueAtIndex(int index)
	{
		// The parameter named index hides the property of the same name, so case iIndex uses
		// this.index to return the row's stored index, not the argument.
		switch (index)
		{
			//<cases>
			case iIndex: return this.index;
			case iDesc: return desc;
			case iSound: return sound;
			case iPrefab: return prefab;
			case iAddin: return addin;
			case iWhereUse: return whereUse;
			//</cases>
			default:return null;
		}
	}

	/// <summary>
	/// copy data to other
	/// </summary>
	/// <param name="other">other</param>
	public void CopyTo(ETCFX other)
	{
		//<copys>
		other.index = index;
		// Strings are copied by reference; since a string cannot change in place, later changes to
		// either row do not show in the other.
		other.desc = desc;
		other.sound = sound;
		other.prefab = prefab;
		other.addin = addin;
		other.whereUse = whereUse;
		//</copys >
	}
}
