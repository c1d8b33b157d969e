/*
 * Holds one row of guild attendance rewards: a byte attendance number, gold, cash and manastone
 * amounts, a gene and its count, a monster and its level, an attendanceWp value, an equip, an item
 * and its count, a capsule and an energy amount. ReadData fills the fourteen columns by position,
 * GetValueAtIndex returns them by the same position, and CopyTo copies all of them. The i*
 * constants name each position. Five columns are read as raw text through DataFunc.ConvertHexU32,
 * and the rest go through CsvHelper typed parsing.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]

public class GuildAttendanceData
{
	[SerializeField]
	private byte _guildAttendanceNo;
	public byte guildAttendanceNo{
		set {_guildAttendanceNo = value;}
		get {return _guildAttendanceNo;}
	}

	[SerializeField]
	private int _attendanceGold;
	public int attendanceGold{
		set {_attendanceGold = value;}
		get {return _attendanceGold;}
	}

	[SerializeField]
	private int _attendanceCash;
	public int attendanceCash{
		set {_attendanceCash = value;}
		get {return _attendanceCash;}
	}

	[SerializeField]
	private int _attendanceManastone;
	public int attendanceManastone{
		set {_attendanceManastone = value;}
		get {return _attendanceManastone;}
	}

	[SerializeField]
	private int _attendanceGene;
	public int attendanceGene{
		set {_attendanceGene = value;}
		get {return _attendanceGene;}
	}

	[SerializeField]
	private int _geneCount;
	public int geneCount{
		set {_geneCount = value;}
		get {return _geneCount;}
	}

	[SerializeField]
	private int _attendanceMonster;
	public int attendanceMonster{
		set {_attendanceMonster = value;}
		get {return _attendanceMonster;}
	}

	[SerializeField]
	private int _monsterLevel;
	public int monsterLevel{
		set {_monsterLevel = value;}
		get {return _monsterLevel;}
	}

	[SerializeField]
	private int _attendanceWp;
	public int attendanceWp{
		set {_attendanceWp = value;}
		get {return _attendanceWp;}
	}

	[SerializeField]
	private int _attendanceEquip;
	public int attendanceEquip{
		set {_attendanceEquip = value;}
		get {return _attendanceEquip;}
	}

	[SerializeField]
	private int _attendanceItem;
	public int attendanceItem{
		set {_attendanceItem = value;}
		get {return _attendanceItem;}
	}

	[SerializeField]
	private int _itemCount;
	public int itemCount{
		set {_itemCount = value;}
		get {return _itemCount;}
	}

	[SerializeField]
	private int _attendanceCapsule;
	public int attendanceCapsule{
		set {_attendanceCapsule = value;}
		get {return _attendanceCapsule;}
	}

	[SerializeField]
	private int _attendanceEnergy;
	public int attendanceEnergy{
		set {_attendanceEnergy = value;}
		get {return _attendanceEnergy;}
	}

	/// <summary>
	/// Paired columns sit next to each other: gene at 4 with its count at 5, monster at 6 with its
	/// level at 7, and item at 10 with its count at 11. A reorder has to move both members of a
	/// pair in all three methods.
	/// </summary>
	public const byte iGuildAttendanceNo = 0;
	public const byte iAttendanceGold = 1;
	public const byte iAttendanceCash = 2;
	public const byte iAttendanceManastone = 3;
	public const byte iAttendanceGene = 4;
	public const byte iGeneCount = 5;
	public const byte iAttendanceMonster = 6;
	public const byte iMonsterLevel = 7;
	public const byte iAttendanceWp = 8;
	public const byte iAttendanceEquip = 9;
	public const byte iAttendanceItem = 10;
	public const byte iItemCount = 11;
	public const byte iAttendanceCapsule = 12;
	public const byte iAttendanceEnergy = 13;
	/// <summary>
	/// A null reader or an empty record returns before any field is set. The number is parsed as a
	/// byte, so values above 255 cannot be read into it. If a read throws, earlier fields keep the
	/// values already assigned.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		guildAttendanceNo = reader.GetField<byte>(0);
		attendanceGold = reader.GetField<int>(1);
		attendanceCash = reader.GetField<int>(2);
		attendanceManastone = reader.GetField<int>(3);
		// Columns 4, 6, 9, 10 and 12 are converted by DataFunc.ConvertHexU32 from the field text
		// instead of by GetField<int>.
		attendanceGene = DataFunc.ConvertHexU32(reader.GetField(4));
		geneCount = reader.GetField<int>(5);
		attendanceMonster = DataFunc.ConvertHexU32(reader.GetField(6));
		monsterLevel = reader.GetField<int>(7);
		attendanceWp = reader.GetField<int>(8);
		attendanceEquip = DataFunc.ConvertHexU32(reader.GetField(9));
		attendanceItem = DataFunc.ConvertHexU32(reader.GetField(10));
		itemCount = reader.GetField<int>(11);
		attendanceCapsule = DataFunc.ConvertHexU32(reader.GetField(12));
		attendanceEnergy = reader.GetField<int>(13);
	}

	/// <summary>
	/// Returns null outside 0–13. Every column except the byte at index 0 comes back boxed as int.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index) 
		{
		case 0: return guildAttendanceNo;
		case 1: return attendanceGold;
		case 2: return attendanceCash;
		case 3: return attendanceManastone;
		case 4: return attendanceGene;
		case 5: return geneCount;
		case 6: return attendanceMonster;
		case 7: return monsterLevel;
		case 8: return attendanceWp;
		case 9: return attendanceEquip;
		case 10: return attendanceItem;
		case 11: return itemCount;
		case 12: return attendanceCapsule;
		case 13: return attendanceEnergy;
		}
		return null;
	}

	/// <summary>
	/// Copies all fourteen columns into an existing row, overwriting its values.
	/// </summary>
	public void CopyTo(GuildAttendanceData other)
	{
		other.guildAttendanceNo = guildAttendanceNo;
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
		other.attendanceEnergy = attendanceEnergy;
	}
}
