/*
 * Holds one four-column row made only of byte columns. ReadData fills it from a CsvHelper record,
 * GetValueAtIndex returns column 0 to 3 as a boxed byte, and CopyTo copies all four values into
 * another row.
 */
using System;
using CsvHelper;

[Serializable]
public class LaboratoryTimeZone
{
	public const byte iTimeZoneIdx = 0;
	public byte timeZoneIdx { get { return _timeZoneIdx; } set { _timeZoneIdx = value; } } 
	[UnityEngine.SerializeField]
	private byte _timeZoneIdx;

	/// <summary>
	/// This useCount is a byte holding 0 to 255, unlike the int useCount of LaboratoryCount.
	/// </summary>
	public const byte iUseCount = 1;
	public byte useCount { get { return _useCount; } set { _useCount = value; } } 
	[UnityEngine.SerializeField]
	private byte _useCount;

	public const byte iStartHour = 2;
	public byte startHour { get { return _startHour; } set { _startHour = value; } } 
	[UnityEngine.SerializeField]
	private byte _startHour;

	public const byte iEndHour = 3;
	public byte endHour { get { return _endHour; } set { _endHour = value; } } 
	[UnityEngine.SerializeField]
	private byte _endHour;

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record keeps the previous values.
		if (reader == null || reader.IsRecordEmpty()) return;

		timeZoneIdx = reader.GetField<byte>(0);
		useCount = reader.GetField<byte>(1);
		startHour = reader.GetField<byte>(2);
		endHour = reader.GetField<byte>(3);
	}

	public object GetValueAtIndex (int index)
	{
		switch (index) {
		case 0:
			return timeZoneIdx;
		case 1:
			return useCount;
		case 2:
			return startHour;
		case 3:
			return endHour;
		default:
			return null;
		}
	}

	public void CopyTo (LaboratoryTimeZone other)
	{
		other.timeZoneIdx = timeZoneIdx;
		other.useCount = useCount;
		other.startHour = startHour;
		other.endHour = endHour;
	}
}
