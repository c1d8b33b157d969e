/*
 * Holds one guide title row: a byte titleId, an int titlestring and a titleIcon name, in columns
 * 0, 1 and 2. ReadData parses the columns in that order, GetValueAtIndex returns them by the same
 * index (null for any other index), and CopyTo copies all three into another row.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]

public class GuideTitle
{
	[SerializeField]
	private byte _titleId;
	public byte titleId{
		set {_titleId = value;}
		get {return _titleId;}
	}

	[SerializeField]
	private int _titlestring;
	public int titlestring{
		set {_titlestring = value;}
		get {return _titlestring;}
	}

	[SerializeField]
	private string _titleIcon;
	public string titleIcon{
		set {_titleIcon = value;}
		get {return _titleIcon;}
	}

	public const byte iTitleId = 0;
	public const byte iTitlestring = 1;
	public const byte iTitleIcon = 2;
	/// <summary>
	/// A null reader or an empty record leaves the row as it was.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		titleId = reader.GetField<byte>(0);
		titlestring = reader.GetField<int>(1);
		titleIcon = reader.GetField<string>(2);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index) 
		{
		case 0: return titleId;
		case 1: return titlestring;
		case 2: return titleIcon;
		}
		return null;
	}

	public void CopyTo(GuideTitle other)
	{
		other.titleId = titleId;
		other.titlestring = titlestring;
		other.titleIcon = titleIcon;
	}
}
