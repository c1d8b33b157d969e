/*
 * Holds one row of a package group control table as a Unity-serializable object. ReadData fills
 * the ten properties from a CSV record by column position. GetValueAtIndex hands them back by the
 * same positions so the manager can search on any column. CopyTo moves every value onto another
 * instance. The i-constants name those positions, so the CSV layout, ReadData, the switch and the
 * constants must stay in step.
 */
using pumpkin.db;
using pumpkin.db.ex;
using System;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class PackageGroupControl
{
	/// <summary>
	/// Column positions 0 to 9 shared by ReadData and GetValueAtIndex. For example, iOpenTime is 4:
	/// column 4 is read into openTime, and GetValueAtIndex(4) returns it as a boxed DateTime.
	/// </summary>
	public const byte iGroupId = 0; 
	public const byte iOpenReboot = 1; 
	public const byte iOpenLevel = 2; 
	public const byte iClosedLevel = 3; 
	public const byte iOpenTime = 4; 
	public const byte iClosedTime = 5; 
	public const byte iGroupControlKey = 6; 
	public const byte iFirstGroupId = 7; 
	public const byte iGroupPlatformPopupType = 8; 
	public const byte iGroupPlatformPopupDate = 9; 

	/// <summary>
	/// Unity serializes these private fields into the owning asset through SerializeField. The
	/// properties below pass values through with no checks.
	/// </summary>
	[SerializeField]
	private int _groupId;
	[SerializeField]
	private byte _openReboot;
	[SerializeField]
	private byte _openLevel;
	[SerializeField]
	private int _closedLevel;
	[SerializeField]
	private DateTime _openTime;
	[SerializeField]
	private DateTime _closedTime;
	[SerializeField]
	private string _groupControlKey;
	[SerializeField]
	private int _firstGroupId;
	[SerializeField]
	private byte _groupPlatformPopupType;
	[SerializeField]
	private DateTime _groupPlatformPopupDate;


	public int groupId {
		get {
			return _groupId;
		}
		set {
			_groupId = value;
		}
	}
	public byte openReboot {
		get {
			return _openReboot;
		}
		set {
			_openReboot = value;
		}
	}
	public byte openLevel {
		get {
			return _openLevel;
		}
		set {
			_openLevel = value;
		}
	}
	public int closedLevel {
		get {
			return _closedLevel;
		}
		set {
			_closedLevel = value;
		}
	}
	public DateTime openTime {
		get {
			return _openTime;
		}
		set {
			_openTime = value;
		}
	}
	public DateTime closedTime {
		get {
			return _closedTime;
		}
		set {
			_closedTime = value;
		}
	}
	public string groupControlKey {
		get {
			return _groupControlKey;
		}
		set {
			_groupControlKey = value;
		}
	}
	public int firstGroupId {
		get {
			return _firstGroupId;
		}
		set {
			_firstGroupId = value;
		}
	}
	public byte groupPlatformPopupType {
		get {
			return _groupPlatformPopupType;
		}
		set {
			_groupPlatformPopupType = value;
		}
	}
	public DateTime groupPlatformPopupDate {
		get {
			return _groupPlatformPopupDate;
		}
		set {
			_groupPlatformPopupDate = value;
		}
	}



	/// <summary>
	/// Reads each cell with the type of its backing field, so a byte column must hold 0 to 255. If
	/// a GetField call throws, the properties already assigned keep their new values.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null) return;
		// An empty record leaves the object unchanged. For a new instance that means zeros, a null
		// key and DateTime.MinValue.
		if(reader.IsRecordEmpty()) return;
		this.groupId = reader.GetField<int>(0);
		this.openReboot = reader.GetField<byte>(1);
		this.openLevel = reader.GetField<byte>(2);
		this.closedLevel = reader.GetField<int>(3);
		this.openTime = reader.GetField<DateTime>(4);
		this.closedTime = reader.GetField<DateTime>(5);
		this.groupControlKey = reader.GetField<string>(6);
		this.firstGroupId = reader.GetField<int>(7);
		this.groupPlatformPopupType = reader.GetField<byte>(8);
		this.groupPlatformPopupDate = reader.GetField<DateTime>(9);
	}

    /// <summary>
    /// Returns the value boxed as object so one signature covers int, byte, DateTime and string
    /// columns. The manager compares these results through ToString.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index) {
			case 0: return this.groupId;
			case 1: return this.openReboot;
			case 2: return this.openLevel;
			case 3: return this.closedLevel;
			case 4: return this.openTime;
			case 5: return this.closedTime;
			case 6: return this.groupControlKey;
			case 7: return this.firstGroupId;
			case 8: return this.groupPlatformPopupType;
			case 9: return this.groupPlatformPopupDate;
			// Any index outside 0 to 9 gives null instead of throwing.
			default: return null;
        }
    }


	/// <summary>
	/// Copies field by field, and other must not be null. The key string is shared by reference,
	/// which is harmless because strings are immutable.
	/// </summary>
	public void CopyTo(PackageGroupControl other)
	{
		other.groupId = this.groupId;
		other.openReboot = this.openReboot;
		other.openLevel = this.openLevel;
		other.closedLevel = this.closedLevel;
		other.openTime = this.openTime;
		other.closedTime = this.closedTime;
		other.groupControlKey = this.groupControlKey;
		other.firstGroupId = this.firstGroupId;
		other.groupPlatformPopupType = this.groupPlatformPopupType;
		other.groupPlatformPopupDate = this.groupPlatformPopupDate;
	}
}
