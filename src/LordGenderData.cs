using System;
using UnityEngine;

/// <summary>
/// The lord's creature row: its creature id, portrait and model names and its five skills.
/// </summary>
[Serializable]
public class LordGenderData
{
	[SerializeField]
	private int _creatureId;

	[SerializeField]
	private string _creatureIcon;

	[SerializeField]
	private string _graphicPrefeb;

	[SerializeField]
	private int _skill0;

	[SerializeField]
	private int _skill1;

	[SerializeField]
	private int _skill2;

	[SerializeField]
	private int _skill3;

	[SerializeField]
	private int _skill4;

	public int creatureId
	{
		get { return _creatureId; }
		set { _creatureId = value; }
	}

	public string creatureIcon
	{
		get { return _creatureIcon; }
		set { _creatureIcon = value; }
	}

	public string graphicPrefeb
	{
		get { return _graphicPrefeb; }
		set { _graphicPrefeb = value; }
	}

	public int skill0
	{
		get { return _skill0; }
		set { _skill0 = value; }
	}

	public int skill1
	{
		get { return _skill1; }
		set { _skill1 = value; }
	}

	public int skill2
	{
		get { return _skill2; }
		set { _skill2 = value; }
	}

	public int skill3
	{
		get { return _skill3; }
		set { _skill3 = value; }
	}

	public int skill4
	{
		get { return _skill4; }
		set { _skill4 = value; }
	}

	/// <summary>
	/// Reads one CSV record; a null reader or an empty record leaves the row as it was. Id columns
	/// are hex text read through DataFunc.ConvertHexU32.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		creatureId = DataFunc.ConvertHexU32(reader.GetField(0));
		creatureIcon = reader.GetField(1);
		graphicPrefeb = reader.GetField(2);
		skill0 = DataFunc.ConvertHexU32(reader.GetField(3));
		skill1 = DataFunc.ConvertHexU32(reader.GetField(4));
		skill2 = DataFunc.ConvertHexU32(reader.GetField(5));
		skill3 = DataFunc.ConvertHexU32(reader.GetField(6));
		skill4 = DataFunc.ConvertHexU32(reader.GetField(7));
	}

	/// <summary>
	/// The field at a column number; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return creatureId;
		case 1:
			return creatureIcon;
		case 2:
			return graphicPrefeb;
		case 3:
			return skill0;
		case 4:
			return skill1;
		case 5:
			return skill2;
		case 6:
			return skill3;
		case 7:
			return skill4;
		default:
			return null;
		}
	}
}
