/*
 * Holds one ground row, with a sprite name in column 0 and a ground type byte in column 1;
 * ReadData, GetValueAtIndex and CopyTo all use that order.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]

public class GroundTable
{
	[SerializeField]
	private string _sprite;
	public string sprite{
		set {_sprite = value;}
		get {return _sprite;}
	}

	[SerializeField]
	private byte _groundType;
	public byte groundType{
		set {_groundType = value;}
		get {return _groundType;}
	}

	public const byte iSprite = 0;
	public const byte iGroundType = 1;
	/// <summary>
	/// A null reader or an empty record leaves the row unchanged.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		sprite = reader.GetField<string>(0);
		groundType = reader.GetField<byte>(1);
	}

	/// <summary>
	/// Indexes other than 0 and 1 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) 
		{
		case 0: return sprite;
		case 1: return groundType;
		}
		return null;
	}

	public void CopyTo(GroundTable other)
	{
		other.sprite = sprite;
		other.groundType = groundType;
	}
}
