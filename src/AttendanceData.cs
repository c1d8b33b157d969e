/*
 * Holds one row of attendance reward data: an index, a year, a date, and a set of reward values
 * and counts. ReadData fills the fields from the current record of a CsvHelper reader, using the
 * i-prefixed constants as column indexes. GetValueAtIndex reads the fields back by those same
 * positions, and CopyTo duplicates every field into another instance.
 */
using UnityEngine;

[System.Serializable]
public class AttendanceData {
	/// <summary>
	/// SerializeField on each private backing field lets Unity serialize the value, while code
	/// reads and writes it through the matching property.
	/// </summary>
	[SerializeField]
	byte			_attendanceNo;				// 출석부에서 보유한 출석부.
	public byte attendanceNo
	{
		set{ _attendanceNo = value; }
		get	{ return _attendanceNo; }
	}

	// CSV Column
	public const byte iAttendanceNo = 0;

	[SerializeField]
	int				_attendanceYear;				// 올해
	public int attendanceYear
	{
		set{ _attendanceYear = value; }
		get	{ return _attendanceYear; }
	}
	
	// CSV Column
	public const byte iAttendanceYear = 1;
	
	[SerializeField]
	byte				_attendanceDate;				// 날짜
	public byte attendanceDate
	{
		set{ _attendanceDate = value; }
		get	{ return _attendanceDate; }
	}
	
	// CSV Column
	public const byte iAttendanceDate = 2;
	
	[SerializeField]
	int				_attendanceGold;				// 골드 보상
	public int attendanceGold
	{
		set{ _attendanceGold = value; }
		get	{ return _attendanceGold; }
	}
	
	// CSV Column
	public const byte iAttendanceGold = 3;

	[SerializeField]
	int				_attendanceCash;				// 캐시 보상
	public int attendanceCash
	{
		set{ _attendanceCash = value; }
		get	{ return _attendanceCash; }
	}
	
	// CSV Column
	public const byte iAttendanceCash = 4;

	[SerializeField]
	int				_attendanceManastone;				// 마나스톤 보상
	public int attendanceManastone
	{
		set{ _attendanceManastone = value; }
		get	{ return _attendanceManastone; }
	}
	
	// CSV Column
	public const byte iAttendanceManastone = 5;

	[SerializeField]
	int				_attendanceGene;				// 진화 환영 보상
	public int attendanceGene
	{
		set{ _attendanceGene = value; }
		get	{ return _attendanceGene; }
	}

	// CSV Column
	public const byte iAttendanceGene = 6;
	
	[SerializeField]
	int				_geneCount;				// 진화 환영 보상 갯수
	public int geneCount
	{
		set{ _geneCount = value; }
		get	{ return _geneCount; }
	}
	
	// CSV Column
	public const byte iGeneCount = 7;
	
	[SerializeField]
	int				_attendanceMonster;				// 몬스터 보상
	public int attendanceMonster
	{
		set{ _attendanceMonster = value; }
		get	{ return _attendanceMonster; }
	}
	
	// CSV Column
	public const byte iAttendanceMonster = 8;
	
	[SerializeField]
	int				_monsterLevel;				// 몬스터 레벨
	public int monsterLevel
	{
		set{ _monsterLevel = value; }
		get	{ return _monsterLevel; }
	}
	
	// CSV Column
	public const byte iMonsterLevel = 9;
	
	[SerializeField]
	int				_attendanceWp;				// 속성석 보상
	public int attendanceWp
	{
		set{ _attendanceWp = value; }
		get	{ return _attendanceWp; }
	}

	// CSV Column
	public const byte iAttendanceWp = 10;
	
	[SerializeField]
	int				_attendanceEquip;				// 장비 보상
	public int attendanceEquip
	{
		set{ _attendanceEquip = value; }
		get	{ return _attendanceEquip; }
	}
	
	// CSV Column
	public const byte iAttendanceEquip = 11;
	
	[SerializeField]
	int				_attendanceItem;				// 아이템 보상
	public int attendanceItem
	{
		set{ _attendanceItem = value; }
		get	{ return _attendanceItem; }
	}
	
	// CSV Column
	public const byte iAttendanceItem = 12;
	
	[SerializeField]
	int				_itemCount;				// 아이템 갯수
	public int itemCount
	{
		set{ _itemCount = value; }
		get	{ return _itemCount; }
	}
	
	// CSV Column
	public const byte iItemCount = 13;
	
	[SerializeField]
	int				_attendanceCapsule;				// 캡슐 보상
	public int attendanceCapsule
	{
		set{ _attendanceCapsule = value; }
		get	{ return _attendanceCapsule; }
	}

	// CSV Column
	public const byte iAttendanceCapsule = 14;

	/// <summary>
	/// Overwrites the fields from the reader's current record, so the reader must already be
	/// positioned on a record. Columns are found only by the numeric constants above, never by
	/// header names.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader) {
		// A null reader or an empty record returns at once without touching any field, so the
		// instance keeps whatever values it held before.
		if(reader == null || reader.IsRecordEmpty()) return;
		attendanceNo = reader.GetField<byte>(iAttendanceNo);
		// The year, gene, monster, equip, item and capsule columns are read as raw text and passed
		// through DataFunc.ConvertHexU32 rather than typed GetField. Their cells must therefore
		// follow that function's format, not plain integer parsing.
		attendanceYear = DataFunc.ConvertHexU32(reader.GetField(iAttendanceYear));
		// The number and date columns are read as byte, so their cells must hold values from 0 to
		// 255.
		attendanceDate = reader.GetField<byte>(iAttendanceDate);
		attendanceGold = reader.GetField<int>(iAttendanceGold);
		attendanceCash = reader.GetField<int>(iAttendanceCash);
		attendanceManastone = reader.GetField<int>(iAttendanceManastone);
		attendanceGene = DataFunc.ConvertHexU32(reader.GetField(iAttendanceGene));
		geneCount = reader.GetField<int>(iGeneCount);
		attendanceMonster = DataFunc.ConvertHexU32(reader.GetField(iAttendanceMonster));
		monsterLevel = reader.GetField<int>(iMonsterLevel);
		attendanceWp = reader.GetField<int>(iAttendanceWp);
		attendanceEquip = DataFunc.ConvertHexU32(reader.GetField(iAttendanceEquip));
		attendanceItem = DataFunc.ConvertHexU32(reader.GetField(iAttendanceItem));
		itemCount = reader.GetField<int>(iItemCount);
		attendanceCapsule = DataFunc.ConvertHexU32(reader.GetField(iAttendanceCapsule));
	}

	/// <summary>
	/// Index n returns the field that ReadData took from column n, boxed as object. For example,
	/// index 2 gives the date as a boxed byte, and index 3 gives the gold as a boxed int.
	/// </summary>
	public object	GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0: return attendanceNo;
		case 1: return attendanceYear;
		case 2: return attendanceDate;
		case 3: return attendanceGold;
		case 4: return attendanceCash;
		case 5: return attendanceManastone;
		case 6: return attendanceGene;
		case 7: return geneCount;
		case 8: return attendanceMonster;
		case 9: return monsterLevel;
		case 10: return attendanceWp;
		case 11: return attendanceEquip;
		case 12: return attendanceItem;
		case 13: return itemCount;
		case 14: return attendanceCapsule;
		}
		// Any index outside 0 to 14, such as -1 or 15, yields null instead of throwing, so callers
		// must check the result before unboxing.
		return null;
	}
	
	/// <summary>
	/// Copies all fifteen values into other, overwriting it entirely, so other must not be null.
	/// Every field is a value type, so the two instances share nothing afterwards and later changes
	/// to one do not reach the other.
	/// </summary>
	public void CopyTo(AttendanceData other)
	{
		other.attendanceNo = attendanceNo;
		other.attendanceYear = attendanceYear;
		other.attendanceDate = attendanceDate;
		other.attendanceGold = attendanceGold;
		other.attendanceCash = attendanceCash;
		other.attendanceManastone = attendanceManastone;
		other.attendanceGene = attendanceGene;
		other.geneCount = geneCount;
		other.attendanceMonster = attendanceMonster;
		other.monsterLevel = monsterLevel;
		other.attendanceWp = attendanceWp;
		other.attendanceEquip = attendanceEquip;
		other.attendanceItem = attendanceItem;
		other.itemCount = itemCount;
		other.attendanceCapsule = attendanceCapsule;
	}
}
