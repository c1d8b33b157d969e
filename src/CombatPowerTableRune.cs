/*
 * Holds one CSV row of eighteen int columns: grade, quality and sixteen upgrade values upgrade0 to
 * upgrade15. ReadData fills them from a CsvHelper record by position, GetValueAtIndex returns one
 * boxed by that position, and CopyTo copies them into another row. The constants tie each name to
 * its column, so upgradeN always sits at column N + 2. Every field here is an int, so the row
 * holds no fractional values.
 */
using UnityEngine;
using System;

[Serializable]
public class CombatPowerTableRune {
	/// <summary>
	/// iUpgrade15 is 17, the last column, so a full row needs eighteen cells.
	/// </summary>
	public const byte iGrade = 0;
	public const byte iQuality = 1;
	public const byte iUpgrade0 = 2;
	public const byte iUpgrade1 = 3;
	public const byte iUpgrade2 = 4;
	public const byte iUpgrade3 = 5;
	public const byte iUpgrade4 = 6;
	public const byte iUpgrade5 = 7;
	public const byte iUpgrade6 = 8;
	public const byte iUpgrade7 = 9;
	public const byte iUpgrade8 = 10;
	public const byte iUpgrade9 = 11;
	public const byte iUpgrade10 = 12;
	public const byte iUpgrade11 = 13;
	public const byte iUpgrade12 = 14;
	public const byte iUpgrade13 = 15;
	public const byte iUpgrade14 = 16;
	public const byte iUpgrade15 = 17;

    /// <summary>
    /// The fields are private but marked SerializeField, so Unity serialization and the manager's
    /// JSON cache store them while code goes through the properties.
    /// </summary>
    [SerializeField] private int _grade;
    [SerializeField] private int _quality;
    [SerializeField] private int _upgrade0;
    [SerializeField] private int _upgrade1;
    [SerializeField] private int _upgrade2;
    [SerializeField] private int _upgrade3;
    [SerializeField] private int _upgrade4;
    [SerializeField] private int _upgrade5;
    [SerializeField] private int _upgrade6;
    [SerializeField] private int _upgrade7;
    [SerializeField] private int _upgrade8;
    [SerializeField] private int _upgrade9;
    [SerializeField] private int _upgrade10;
    [SerializeField] private int _upgrade11;
    [SerializeField] private int _upgrade12;
    [SerializeField] private int _upgrade13;
    [SerializeField] private int _upgrade14;
    [SerializeField] private int _upgrade15;
    // properties
	public int grade { get { return _grade; } set { _grade = value; } }
	public int quality { get { return _quality; } set { _quality = value; } }
	public int upgrade0 { get { return _upgrade0; } set { _upgrade0 = value; } }
	public int upgrade1 { get { return _upgrade1; } set { _upgrade1 = value; } }
	public int upgrade2 { get { return _upgrade2; } set { _upgrade2 = value; } }
	public int upgrade3 { get { return _upgrade3; } set { _upgrade3 = value; } }
	public int upgrade4 { get { return _upgrade4; } set { _upgrade4 = value; } }
	public int upgrade5 { get { return _upgrade5; } set { _upgrade5 = value; } }
	public int upgrade6 { get { return _upgrade6; } set { _upgrade6 = value; } }
	public int upgrade7 { get { return _upgrade7; } set { _upgrade7 = value; } }
	public int upgrade8 { get { return _upgrade8; } set { _upgrade8 = value; } }
	public int upgrade9 { get { return _upgrade9; } set { _upgrade9 = value; } }
	public int upgrade10 { get { return _upgrade10; } set { _upgrade10 = value; } }
	public int upgrade11 { get { return _upgrade11; } set { _upgrade11 = value; } }
	public int upgrade12 { get { return _upgrade12; } set { _upgrade12 = value; } }
	public int upgrade13 { get { return _upgrade13; } set { _upgrade13 = value; } }
	public int upgrade14 { get { return _upgrade14; } set { _upgrade14 = value; } }
	public int upgrade15 { get { return _upgrade15; } set { _upgrade15 = value; } }

	/// <summary>
	/// Reads columns 0 to 17 in order; a record whose column 9 holds 40 sets upgrade7 to 40. A null
	/// reader or an empty record returns before any field changes.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) return;
		// If a cell does not convert to int, CsvHelper throws and the fields already read keep
		// their new values.
		grade = reader.GetField<int>(0);
		quality = reader.GetField<int>(1);
		upgrade0 = reader.GetField<int>(2);
		upgrade1 = reader.GetField<int>(3);
		upgrade2 = reader.GetField<int>(4);
		upgrade3 = reader.GetField<int>(5);
		upgrade4 = reader.GetField<int>(6);
		upgrade5 = reader.GetField<int>(7);
		upgrade6 = reader.GetField<int>(8);
		upgrade7 = reader.GetField<int>(9);
		upgrade8 = reader.GetField<int>(10);
		upgrade9 = reader.GetField<int>(11);
		upgrade10 = reader.GetField<int>(12);
		upgrade11 = reader.GetField<int>(13);
		upgrade12 = reader.GetField<int>(14);
		upgrade13 = reader.GetField<int>(15);
		upgrade14 = reader.GetField<int>(16);
		upgrade15 = reader.GetField<int>(17);
	}

	/// <summary>
	/// Index 2 returns upgrade0 and index 17 returns upgrade15, each boxed as an int; an index
	/// below 0 or above 17 returns null.
	/// </summary>
	public object GetValueAtIndex(int index) {
		switch (index) {
					case 0:
						return grade;
					case 1:
						return quality;
					case 2:
						return upgrade0;
					case 3:
						return upgrade1;
					case 4:
						return upgrade2;
					case 5:
						return upgrade3;
					case 6:
						return upgrade4;
					case 7:
						return upgrade5;
					case 8:
						return upgrade6;
					case 9:
						return upgrade7;
					case 10:
						return upgrade8;
					case 11:
						return upgrade9;
					case 12:
						return upgrade10;
					case 13:
						return upgrade11;
					case 14:
						return upgrade12;
					case 15:
						return upgrade13;
					case 16:
						return upgrade14;
					case 17:
						return upgrade15;
		}
			return null;
	}

	/// <summary>
	/// Copies all eighteen fields into other, overwriting what it held; other must not be null.
	/// </summary>
	public void CopyTo(CombatPowerTableRune other) {
				other.grade = grade;
				other.quality = quality;
				other.upgrade0 = upgrade0;
				other.upgrade1 = upgrade1;
				other.upgrade2 = upgrade2;
				other.upgrade3 = upgrade3;
				other.upgrade4 = upgrade4;
				other.upgrade5 = upgrade5;
				other.upgrade6 = upgrade6;
				other.upgrade7 = upgrade7;
				other.upgrade8 = upgrade8;
				other.upgrade9 = upgrade9;
				other.upgrade10 = upgrade10;
				other.upgrade11 = upgrade11;
				other.upgrade12 = upgrade12;
				other.upgrade13 = upgrade13;
				other.upgrade14 = upgrade14;
				other.upgrade15 = upgrade15;
	}
}
