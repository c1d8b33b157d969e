/*
 * Holds one nine-column row of a culture table. ReadData fills it from a CsvHelper record,
 * GetValueAtIndex returns a column by number as a boxed object, and CopyTo copies every property
 * into another row. The i-constants fix each column's number for both reading and lookup, and
 * Field gives one of them a name for callers. Column 5 is parsed from raw text by
 * DataFunc.ConvertHexU32, while the other columns use CsvHelper's typed conversion.
 */
using System;
using CsvHelper;

[Serializable]
public class LaboratoryCulture
{
	/// <summary>
	/// Column numbers for GetDataWithValue by name: ItemId is the needed item column.
	/// </summary>
	public enum Field
	{
		/// <summary>
		/// (int)Field.ItemId is 5, the needItemid column, so it can be passed as a fieldNo.
		/// </summary>
		ItemId = iNeedItemid,
	}

	public const byte iWorkIdx = 0;
	public byte workIdx { get { return _workIdx; } set { _workIdx = value; } } 
	[UnityEngine.SerializeField]
	private byte _workIdx;

	public const byte iCultureApparatusNo = 1;
	public int cultureApparatusNo { get { return _cultureApparatusNo; } set { _cultureApparatusNo = value; } } 
	[UnityEngine.SerializeField]
	private int _cultureApparatusNo;

	public const byte iWeightIdx = 2;
	/// <summary>
	/// Can be passed to LaboratoryCountWeightManager.GetData, which matches it against
	/// LaboratoryCountWeight.weightIdx.
	/// </summary>
	public byte weightIdx { get { return _weightIdx; } set { _weightIdx = value; } } 
	[UnityEngine.SerializeField]
	private byte _weightIdx;

	public const byte iActionNo = 3;
	public int actionNo { get { return _actionNo; } set { _actionNo = value; } } 
	[UnityEngine.SerializeField]
	private int _actionNo;

	public const byte iCooltime = 4;
	public int cooltime { get { return _cooltime; } set { _cooltime = value; } } 
	[UnityEngine.SerializeField]
	private int _cooltime;

	public const byte iNeedItemid = 5;
	public int needItemid { get { return _needItemid; } set { _needItemid = value; } } 
	[UnityEngine.SerializeField]
	private int _needItemid;

	public const byte iNeedNo = 6;
	public int needNo { get { return _needNo; } set { _needNo = value; } } 
	[UnityEngine.SerializeField]
	private int _needNo;

	public const byte iType = 7;
	public byte type { get { return _type; } set { _type = value; } } 
	[UnityEngine.SerializeField]
	private byte _type;

	public const byte iPopup = 8;
	public byte popup { get { return _popup; } set { _popup = value; } } 
	[UnityEngine.SerializeField]
	private byte _popup;

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// With a null reader or an empty record, all properties keep their values.
		if (reader == null || reader.IsRecordEmpty()) return;

		workIdx = reader.GetField<byte>(0);
		cultureApparatusNo = reader.GetField<int>(1);
		weightIdx = reader.GetField<byte>(2);
		actionNo = reader.GetField<int>(3);
		cooltime = reader.GetField<int>(4);
		// reader.GetField(5) returns the field text unconverted, so the accepted text depends on
		// ConvertHexU32.
		needItemid = DataFunc.ConvertHexU32(reader.GetField(5));
		needNo = reader.GetField<int>(6);
		type = reader.GetField<byte>(7);
		popup = reader.GetField<byte>(8);
	}

	public object GetValueAtIndex (int index)
	{
		switch (index) {
		case 0:
			return workIdx;
		case 1:
			return cultureApparatusNo;
		case 2:
			return weightIdx;
		case 3:
			return actionNo;
		case 4:
			return cooltime;
		case 5:
			return needItemid;
		case 6:
			return needNo;
		case 7:
			return type;
		case 8:
			return popup;
		// Any number outside 0 to 8 returns null.
		default:
			return null;
		}
	}

	public void CopyTo (LaboratoryCulture other)
	{
		other.workIdx = workIdx;
		other.cultureApparatusNo = cultureApparatusNo;
		other.weightIdx = weightIdx;
		other.actionNo = actionNo;
		other.cooltime = cooltime;
		other.needItemid = needItemid;
		other.needNo = needNo;
		other.type = type;
		other.popup = popup;
	}
}
