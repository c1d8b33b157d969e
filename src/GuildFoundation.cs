/*
 * Holds one guild foundation row: a byte requireLordLv, a requireDgId and a requireGold amount, in
 * columns 0 to 2. ReadData parses them in that order, with requireDgId going through
 * DataFunc.ConvertHexU32. GetValueAtIndex returns the same positions (null for any other index),
 * and CopyTo copies all three.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]

public class GuildFoundation
{
	[SerializeField]
	private byte _requireLordLv;
	public byte requireLordLv{
		set {_requireLordLv = value;}
		get {return _requireLordLv;}
	}

	[SerializeField]
	private int _requireDgId;
	public int requireDgId{
		set {_requireDgId = value;}
		get {return _requireDgId;}
	}

	[SerializeField]
	private int _requireGold;
	public int requireGold{
		set {_requireGold = value;}
		get {return _requireGold;}
	}

	public const byte iRequireLordLv = 0;
	public const byte iRequireDgId = 1;
	public const byte iRequireGold = 2;
	/// <summary>
	/// A null reader or an empty record leaves the row unchanged.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		requireLordLv = reader.GetField<byte>(0);
		requireDgId = DataFunc.ConvertHexU32(reader.GetField(1));
		requireGold = reader.GetField<int>(2);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index) 
		{
		case 0: return requireLordLv;
		case 1: return requireDgId;
		case 2: return requireGold;
		}
		return null;
	}

	public void CopyTo(GuildFoundation other)
	{
		other.requireLordLv = requireLordLv;
		other.requireDgId = requireDgId;
		other.requireGold = requireGold;
	}
}
