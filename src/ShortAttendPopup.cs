/*
 * Holds one row of the ShortAttendPopup table as a Unity-serializable record with 12 columns.
 * ReadData fills the fields by column position from the current CsvReader record. GetValueAtIndex
 * reads one back boxed by the same position, and CopyTo copies every field to another instance.
 * The date and lastlogin columns stay as unparsed strings. The title, description and warning
 * columns 9 to 11 are converted through DataFunc.ConvertHexU32 into ints.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class ShortAttendPopup
{
	/// <summary>
	/// Column positions 0 to 11. popupCode sits at 1 here but at 0 in ShortAttendData, so each
	/// class's constants apply only to its own rows.
	/// </summary>
	public const byte iTarget = 0;
	public const byte iPopupCode = 1;
	public const byte iStartDate = 2;
	public const byte iEndDate = 3;
	public const byte iRewardEndDate = 4;
	public const byte iAbsenceIgnore = 5;
	public const byte iDueDays = 6;
	public const byte iDueEnds = 7;
	public const byte iLastlogin = 8;
	public const byte iPopupTitle = 9;
	public const byte iPopupDesc = 10;
	public const byte iPopupWarning = 11;
	
	/// <summary>
	/// Byte fields: CSV values outside 0 to 255 make ReadData throw.
	/// </summary>
	[SerializeField]
	private byte _target;
	[SerializeField]
	private int _popupCode;
	[SerializeField]
	private string _startDate;
	[SerializeField]
	private string _endDate;
	[SerializeField]
	private string _rewardEndDate;
	[SerializeField]
	private byte _absenceIgnore;
	[SerializeField]
	private byte _dueDays;
	[SerializeField]
	private byte _dueEnds;
	[SerializeField]
	private string _lastlogin;
	[SerializeField]
	private int _popupTitle;
	[SerializeField]
	private int _popupDesc;
	[SerializeField]
	private int _popupWarning;
	
	public byte target {
		get {
			return _target;
		}
		set {
			_target = value;
		}
	}
	public int popupCode {
		get {
			return _popupCode;
		}
		set {
			_popupCode = value;
		}
	}
	public string startDate {
		get {
			return _startDate;
		}
		set {
			_startDate = value;
		}
	}
	public string endDate {
		get {
			return _endDate;
		}
		set {
			_endDate = value;
		}
	}
	public string rewardEndDate {
		get {
			return _rewardEndDate;
		}
		set {
			_rewardEndDate = value;
		}
	}
	public byte absenceIgnore {
		get {
			return _absenceIgnore;
		}
		set {
			_absenceIgnore = value;
		}
	}
	public byte dueDays {
		get {
			return _dueDays;
		}
		set {
			_dueDays = value;
		}
	}
	public byte dueEnds {
		get {
			return _dueEnds;
		}
		set {
			_dueEnds = value;
		}
	}
	public string lastlogin {
		get {
			return _lastlogin;
		}
		set {
			_lastlogin = value;
		}
	}
	public int popupTitle {
		get {
			return _popupTitle;
		}
		set {
			_popupTitle = value;
		}
	}
	public int popupDesc {
		get {
			return _popupDesc;
		}
		set {
			_popupDesc = value;
		}
	}
	public int popupWarning {
		get {
			return _popupWarning;
		}
		set {
			_popupWarning = value;
		}
	}
	
	/// <summary>
	/// Overwrites all 12 fields from the reader's current record, or does nothing for a null reader
	/// or an empty record. A failed conversion throws after the earlier fields have already been
	/// replaced.
	/// </summary>
	public void ReadData(CsvReader reader) {
		if (reader != null && !reader.IsRecordEmpty()) {
			target = reader.GetField<byte> (0);
			popupCode = reader.GetField<int> (1);
			startDate = reader.GetField<string> (2);
			endDate = reader.GetField<string> (3);
			rewardEndDate = reader.GetField<string> (4);
			absenceIgnore = reader.GetField<byte> (5);
			dueDays = reader.GetField<byte> (6);
			dueEnds = reader.GetField<byte> (7);
			lastlogin = reader.GetField<string> (8);
			// Columns 9 to 11 arrive as raw text and are converted by DataFunc.ConvertHexU32, so
			// these fields hold ints, not display strings.
			popupTitle = DataFunc.ConvertHexU32 (reader.GetField (9));
			popupDesc = DataFunc.ConvertHexU32 (reader.GetField (10));
			popupWarning = DataFunc.ConvertHexU32 (reader.GetField (11));
		}
	}
	
	/// <summary>
	/// Returns the field at a position, boxed. target, absenceIgnore, dueDays and dueEnds come back
	/// as a boxed byte, and any index outside 0 to 11 gives null.
	/// </summary>
	public object GetValueAtIndex (int index) {
		switch (index) {
		case(iTarget):
			return target;
		case(iPopupCode):
			return popupCode;
		case(iStartDate):
			return startDate;
		case(iEndDate):
			return endDate;
		case(iRewardEndDate):
			return rewardEndDate;
		case(iAbsenceIgnore):
			return absenceIgnore;
		case(iDueDays):
			return dueDays;
		case(iDueEnds):
			return dueEnds;
		case(iLastlogin):
			return lastlogin;
		case(iPopupTitle):
			return popupTitle;
		case(iPopupDesc):
			return popupDesc;
		case(iPopupWarning):
			return popupWarning;
		}
		
		return null;
	}
	
	/// <summary>
	/// Copies all 12 fields onto other; a null other throws NullReferenceException.
	/// </summary>
	public void CopyTo ( ShortAttendPopup other )
	{
		other.target = target;
		other.popupCode = popupCode;
		other.startDate = startDate;
		other.endDate = endDate;
		other.rewardEndDate = rewardEndDate;
		other.absenceIgnore = absenceIgnore;
		other.dueDays = dueDays;
		other.dueEnds = dueEnds;
		other.lastlogin = lastlogin;
		other.popupTitle = popupTitle;
		other.popupDesc = popupDesc;
		other.popupWarning = popupWarning;
	}
}
