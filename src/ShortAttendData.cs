/*
 * Holds one row of the ShortAttendData table as a Unity-serializable record with 11 columns.
 * ReadData fills the fields by column position from the current CsvReader record. GetValueAtIndex
 * reads a field back boxed by the same position, and CopyTo copies every field to another
 * instance. Columns 2 and 5 go through DataFunc.ConvertHexU32, while the other numeric columns are
 * parsed directly by CsvHelper.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class ShortAttendData
{
	/// <summary>
	/// Column positions 0 to 10, shared by the CSV layout and GetValueAtIndex. Keep them matched
	/// with the literal indexes in ReadData.
	/// </summary>
	public const byte iPopupCode = 0;
	public const byte iDayNo = 1;
	public const byte iName = 2;
	public const byte iDesc = 3;
	public const byte iResourceType = 4;
	public const byte iResourceValue01 = 5;
	public const byte iResourceValue02 = 6;
	public const byte iResourceValue03 = 7;
	public const byte iResourceValue04 = 8;
	public const byte iResourceValue05 = 9;
	public const byte iDisplay = 10;
	
	[SerializeField]
	private int _popupCode;
	[SerializeField]
	private byte _dayNo;
	/// <summary>
	/// Stored as an int, not a string: ReadData fills it from column 2 through
	/// DataFunc.ConvertHexU32.
	/// </summary>
	[SerializeField]
	private int _name;
	[SerializeField]
	private string _desc;
	[SerializeField]
	private byte _resourceType;
	[SerializeField]
	private int _resourceValue01;
	[SerializeField]
	private int _resourceValue02;
	[SerializeField]
	private int _resourceValue03;
	[SerializeField]
	private int _resourceValue04;
	[SerializeField]
	private int _resourceValue05;
	[SerializeField]
	private string _display;
	
	public int popupCode {
		get {
			return _popupCode;
		}
		set {
			_popupCode = value;
		}
	}
	public byte dayNo {
		get {
			return _dayNo;
		}
		set {
			_dayNo = value;
		}
	}
	public int name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}
	public string desc {
		get {
			return _desc;
		}
		set {
			_desc = value;
		}
	}
	public byte resourceType {
		get {
			return _resourceType;
		}
		set {
			_resourceType = value;
		}
	}
	public int resourceValue01 {
		get {
			return _resourceValue01;
		}
		set {
			_resourceValue01 = value;
		}
	}
	public int resourceValue02 {
		get {
			return _resourceValue02;
		}
		set {
			_resourceValue02 = value;
		}
	}
	public int resourceValue03 {
		get {
			return _resourceValue03;
		}
		set {
			_resourceValue03 = value;
		}
	}
	public int resourceValue04 {
		get {
			return _resourceValue04;
		}
		set {
			_resourceValue04 = value;
		}
	}
	public int resourceValue05 {
		get {
			return _resourceValue05;
		}
		set {
			_resourceValue05 = value;
		}
	}
	public string display {
		get {
			return _display;
		}
		set {
			_display = value;
		}
	}
	
	/// <summary>
	/// Overwrites every field from the reader's current record. A null reader or an empty record
	/// leaves the instance unchanged and reports nothing.
	/// </summary>
	public void ReadData(CsvReader reader) {
		if (reader != null && !reader.IsRecordEmpty()) {
			popupCode = reader.GetField<int> (0);
			dayNo = reader.GetField<byte> (1);
			name = DataFunc.ConvertHexU32 (reader.GetField (2));
			desc = reader.GetField<string> (3);
			resourceType = reader.GetField<byte> (4);
			// Only the first resource value goes through DataFunc.ConvertHexU32. Columns 6 to 9
			// are parsed as plain ints by CsvHelper.
			resourceValue01 = DataFunc.ConvertHexU32 (reader.GetField (5));
			resourceValue02 = reader.GetField<int> (6);
			resourceValue03 = reader.GetField<int> (7);
			resourceValue04 = reader.GetField<int> (8);
			resourceValue05 = reader.GetField<int> (9);
			display = reader.GetField<string> (10);
		}
	}
	
	/// <summary>
	/// Returns a field boxed by position. dayNo and resourceType come back as a boxed byte, and any
	/// index outside 0 to 10 gives null.
	/// </summary>
	public object GetValueAtIndex (int index) {
		switch (index) {
		case(iPopupCode):
			return popupCode;
		case(iDayNo):
			return dayNo;
		case(iName):
			return name;
		case(iDesc):
			return desc;
		case(iResourceType):
			return resourceType;
		case(iResourceValue01):
			return resourceValue01;
		case(iResourceValue02):
			return resourceValue02;
		case(iResourceValue03):
			return resourceValue03;
		case(iResourceValue04):
			return resourceValue04;
		case(iResourceValue05):
			return resourceValue05;
		case(iDisplay):
			return display;
		}
		
		return null;
	}
	
	/// <summary>
	/// Copies all 11 fields onto other; other must not be null.
	/// </summary>
	public void CopyTo ( ShortAttendData other )
	{
		other.popupCode = popupCode;
		other.dayNo = dayNo;
		other.name = name;
		other.desc = desc;
		other.resourceType = resourceType;
		other.resourceValue01 = resourceValue01;
		other.resourceValue02 = resourceValue02;
		other.resourceValue03 = resourceValue03;
		other.resourceValue04 = resourceValue04;
		other.resourceValue05 = resourceValue05;
		other.display = display;
	}
}
