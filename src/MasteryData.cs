/*
 * Holds one row of a mastery table as a Unity-serializable record of seventeen columns. ReadData
 * fills it from a CsvHelper record by column position. GetValueAtIndex returns a column by number
 * as a boxed object, and CopyTo copies every property to another instance. The i-prefixed
 * constants, the ReadData column numbers and the switch cases share the numbering 0 to 16, so a
 * column added or moved must change in all three places.
 */
using System;

using UnityEngine;

/// <summary>
/// [Serializable] lets Unity store instances inside the manager's array; only the [SerializeField]
/// private fields are stored, not the properties.
/// </summary>
[Serializable]
public class MasteryData
{
	/// <summary>
	/// For example, iMaxNo is 8: ReadData takes maxNo from CSV column 8 and GetValueAtIndex(8)
	/// returns it.
	/// </summary>
	public const byte iLmasteryId = 0;
	public const byte iName = 1;
	public const byte iCategory = 2;
	public const byte iRowNo = 3;
	public const byte iColumnNo = 4;
	public const byte iLordpointRequire = 5;
	public const byte iMasteryidRequire = 6;
	public const byte iLordpointUse = 7;
	public const byte iMaxNo = 8;
	public const byte iMasteryFactor = 9;
	public const byte iMasteryDiscountRate = 10;
	public const byte iShowType = 11;
	public const byte iAffectLordskillid1 = 12;
	public const byte iAffectLordskillid2 = 13;
	public const byte iIconString = 14;
	public const byte iNoLearnDesc = 15;
	public const byte iDesc = 16;

	[SerializeField]
	private Int32 _lmasteryId;		// 修炼id

	[SerializeField]
	private String _name;		// 修炼名

	/// <summary>
	/// category, rowNo, columnNo and the other Byte fields can hold only 0 to 255.
	/// </summary>
	[SerializeField]
	private Byte _category;		// 修炼种类

	[SerializeField]
	private Byte _rowNo;		// 修炼Ln

	[SerializeField]
	private Byte _columnNo;		// 修炼Col

	[SerializeField]
	private Int32 _lordpointRequire;

	/// <summary>
	/// Read through DataFunc.ConvertHexU32 like the row's own id, whereas lordpointRequire above
	/// uses typed GetField&lt;Int32&gt;.
	/// </summary>
	[SerializeField]
	private Int32 _masteryidRequire;

	[SerializeField]
	private Byte _lordpointUse;		// 斗气消耗数

	[SerializeField]
	private Byte _maxNo;		// 上限

	[SerializeField]
	private Single _masteryFactor;		// 倍率

	[SerializeField]
	private Single _masteryDiscountRate;		// 豁免倍率

	[SerializeField]
	private Byte _showType;		// 画面显示

	[SerializeField]
	private Int32 _affectLordskillid1;		// 影响技能ID1

	[SerializeField]
	private Int32 _affectLordskillid2;

	[SerializeField]
	private String _iconString;		// 图标名

	[SerializeField]
	private String _noLearnDesc;		// 未开放时描述

	[SerializeField]
	private String _desc;

	public MasteryData()
	{
	}

	public Int32 lmasteryId {
		get { return _lmasteryId; }
		set { _lmasteryId = value; }
	}

	public String name {
		get { return _name; }
		set { _name = value; }
	}

	public Byte category {
		get { return _category; }
		set { _category = value; }
	}

	public Byte rowNo {
		get { return _rowNo; }
		set { _rowNo = value; }
	}

	public Byte columnNo {
		get { return _columnNo; }
		set { _columnNo = value; }
	}

	public Int32 lordpointRequire {
		get { return _lordpointRequire; }
		set { _lordpointRequire = value; }
	}

	public Int32 masteryidRequire {
		get { return _masteryidRequire; }
		set { _masteryidRequire = value; }
	}

	public Byte lordpointUse {
		get { return _lordpointUse; }
		set { _lordpointUse = value; }
	}

	public Byte maxNo {
		get { return _maxNo; }
		set { _maxNo = value; }
	}

	public Single masteryFactor {
		get { return _masteryFactor; }
		set { _masteryFactor = value; }
	}

	public Single masteryDiscountRate {
		get { return _masteryDiscountRate; }
		set { _masteryDiscountRate = value; }
	}

	public Byte showType {
		get { return _showType; }
		set { _showType = value; }
	}

	public Int32 affectLordskillid1 {
		get { return _affectLordskillid1; }
		set { _affectLordskillid1 = value; }
	}

	public Int32 affectLordskillid2 {
		get { return _affectLordskillid2; }
		set { _affectLordskillid2 = value; }
	}

	public String iconString {
		get { return _iconString; }
		set { _iconString = value; }
	}

	public String noLearnDesc {
		get { return _noLearnDesc; }
		set { _noLearnDesc = value; }
	}

	public String desc {
		get { return _desc; }
		set { _desc = value; }
	}

	/// <summary>
	/// Returns without changing anything for a null reader or an empty record, so a reused instance
	/// keeps its old values. Columns are read by fixed position, not by header name. If a GetField
	/// call throws on a bad value, the properties assigned before it keep their new values.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()){
			return;
		}
		// Columns 0, 6, 12 and 13 pass the raw field text to DataFunc.ConvertHexU32 instead of a
		// typed GetField.
		lmasteryId = DataFunc.ConvertHexU32(reader.GetField(0));
		name = reader.GetField<String>(1);
		category = reader.GetField<Byte>(2);
		rowNo = reader.GetField<Byte>(3);
		columnNo = reader.GetField<Byte>(4);
		lordpointRequire = reader.GetField<Int32>(5);
		masteryidRequire = DataFunc.ConvertHexU32(reader.GetField(6));
		lordpointUse = reader.GetField<Byte>(7);
		maxNo = reader.GetField<Byte>(8);
		masteryFactor = reader.GetField<Single>(9);
		masteryDiscountRate = reader.GetField<Single>(10);
		showType = reader.GetField<Byte>(11);
		affectLordskillid1 = DataFunc.ConvertHexU32(reader.GetField(12));
		affectLordskillid2 = DataFunc.ConvertHexU32(reader.GetField(13));
		iconString = reader.GetField<String>(14);
		noLearnDesc = reader.GetField<String>(15);
		desc = reader.GetField<String>(16);
	}

	/// <summary>
	/// Bytes come back as boxed Byte and Singles as boxed Single; an index outside 0 to 16 hits the
	/// default case and yields null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0: return lmasteryId;
		case 1: return name;
		case 2: return category;
		case 3: return rowNo;
		case 4: return columnNo;
		case 5: return lordpointRequire;
		case 6: return masteryidRequire;
		case 7: return lordpointUse;
		case 8: return maxNo;
		case 9: return masteryFactor;
		case 10: return masteryDiscountRate;
		case 11: return showType;
		case 12: return affectLordskillid1;
		case 13: return affectLordskillid2;
		case 14: return iconString;
		case 15: return noLearnDesc;
		case 16: return desc;
		default:
			break;
		}
		return null;
	}

	/// <summary>
	/// other must be non-null; string properties end up referring to the same string objects.
	/// </summary>
	public void CopyTo(MasteryData other)
	{
		other.lmasteryId = lmasteryId;
		other.name = name;
		other.category = category;
		other.rowNo = rowNo;
		other.columnNo = columnNo;
		other.lordpointRequire = lordpointRequire;
		other.masteryidRequire = masteryidRequire;
		other.lordpointUse = lordpointUse;
		other.maxNo = maxNo;
		other.masteryFactor = masteryFactor;
		other.masteryDiscountRate = masteryDiscountRate;
		other.showType = showType;
		other.affectLordskillid1 = affectLordskillid1;
		other.affectLordskillid2 = affectLordskillid2;
		other.iconString = iconString;
		other.noLearnDesc = noLearnDesc;
		other.desc = desc;
	}
}
