/*
 * Holds one row of a post master reward table as a Unity-serializable object with five columns.
 * ReadData fills them by CSV position, GetValueAtIndex returns them by the same position, and
 * CopyTo copies all five to another instance.
 */
using pumpkin.db;
using pumpkin.db.ex;
using System;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class PostMasterReward
{
	/// <summary>
	/// Positions 0 to 4, for example iMailType is 3.
	/// </summary>
	public const byte iId = 0; 
	public const byte iFrom = 1; 
	public const byte iMailBox = 2; 
	public const byte iMailType = 3; 
	public const byte iText = 4; 

	[SerializeField]
	private int _id;
	[SerializeField]
	private float _from;
	[SerializeField]
	private byte _mailBox;
	[SerializeField]
	private int _mailType;
	[SerializeField]
	private int _text;


	public int id {
		get {
			return _id;
		}
		set {
			_id = value;
		}
	}
	public float from {
		get {
			return _from;
		}
		set {
			_from = value;
		}
	}
	public byte mailBox {
		get {
			return _mailBox;
		}
		set {
			_mailBox = value;
		}
	}
	public int mailType {
		get {
			return _mailType;
		}
		set {
			_mailType = value;
		}
	}
	public int text {
		get {
			return _text;
		}
		set {
			_text = value;
		}
	}



	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null) return;
		if(reader.IsRecordEmpty()) return;
		this.id = reader.GetField<int>(0);
		// from is read as a float, and text is set from the int that DataFunc.ConvertHexU32
		// returns for the raw cell.
		this.from = reader.GetField<float>(1);
		this.mailBox = reader.GetField<byte>(2);
		this.mailType = reader.GetField<int>(3);
		this.text = DataFunc.ConvertHexU32(reader.GetField(4));
	}

    /// <summary>
    /// Returns the boxed value, or null for an index outside 0 to 4.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index) {
			case 0: return this.id;
			case 1: return this.from;
			case 2: return this.mailBox;
			case 3: return this.mailType;
			case 4: return this.text;
			default: return null;
        }
    }


	public void CopyTo(PostMasterReward other)
	{
		other.id = this.id;
		other.from = this.from;
		other.mailBox = this.mailBox;
		other.mailType = this.mailType;
		other.text = this.text;
	}
}
