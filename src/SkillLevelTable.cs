/*
 * Describes one row of a skill level table: a skill id, a maximum level, twenty-four int values
 * indexed by level, and a byte extra parameter for each of those levels. ReadData fills the row
 * from a CSV record column by column, GetValueAtIndex reads a field back by the same column
 * number, and CopyTo copies every field onto another row. The index constants are the single
 * mapping shared by all three, so column n of the CSV is what index n returns. Level k sits at
 * column k + 1 and its extra parameter at column k + 25.
 */
using UnityEngine;
using System;

#region Data Table
/// <summary>
/// Serializable so that Unity can store these rows inside assets; Unity stores the [SerializeField]
/// private fields, not the properties.
/// </summary>
[System.Serializable]
public class SkillLevelTable
{
    /// <summary>
    /// Column 0 holds the skill id and column 1 the maximum level; the per-level columns start
    /// right after, at 2.
    /// </summary>
    public const byte iSkillId = 0;
    public const byte iMaxLevel = 1;
    /// <summary>
    /// Level columns run from 2 to 25: level k maps to index k + 1, so level 01 is 2 and level 24
    /// is 25.
    /// </summary>
    public const byte iLevel01 = 2;
    public const byte iLevel02 = 3;
    public const byte iLevel03 = 4;
    public const byte iLevel04 = 5;
    public const byte iLevel05 = 6;
    public const byte iLevel06 = 7;
    public const byte iLevel07 = 8;
    public const byte iLevel08 = 9;
    public const byte iLevel09 = 10;
    public const byte iLevel10 = 11;
    public const byte iLevel11 = 12;
    public const byte iLevel12 = 13;
    /// <summary>
    /// For example, level 13 reads column 14, and its extra parameter, 24 columns later, reads
    /// column 38.
    /// </summary>
    public const byte iLevel13 = 14;
    public const byte iLevel14 = 15;
    public const byte iLevel15 = 16;
    public const byte iLevel16 = 17;
    public const byte iLevel17 = 18;
    public const byte iLevel18 = 19;
    public const byte iLevel19 = 20;
    public const byte iLevel20 = 21;
    public const byte iLevel21 = 22;
    public const byte iLevel22 = 23;
    public const byte iLevel23 = 24;
    public const byte iLevel24 = 25;
    /// <summary>
    /// Extra-parameter columns run from 26 to 49, each exactly 24 after its level column, so level
    /// k maps to k + 25.
    /// </summary>
    public const byte iLevel01Extraparameter = 26;
    public const byte iLevel02Extraparameter = 27;
    public const byte iLevel03Extraparameter = 28;
    public const byte iLevel04Extraparameter = 29;
    public const byte iLevel05Extraparameter = 30;
    public const byte iLevel06Extraparameter = 31;
    public const byte iLevel07Extraparameter = 32;
    public const byte iLevel08Extraparameter = 33;
    public const byte iLevel09Extraparameter = 34;
    public const byte iLevel10Extraparameter = 35;
    public const byte iLevel11Extraparameter = 36;
    public const byte iLevel12Extraparameter = 37;
    public const byte iLevel13Extraparameter = 38;
    public const byte iLevel14Extraparameter = 39;
    public const byte iLevel15Extraparameter = 40;
    public const byte iLevel16Extraparameter = 41;
    public const byte iLevel17Extraparameter = 42;
    public const byte iLevel18Extraparameter = 43;
    public const byte iLevel19Extraparameter = 44;
    public const byte iLevel20Extraparameter = 45;
    public const byte iLevel21Extraparameter = 46;
    public const byte iLevel22Extraparameter = 47;
    public const byte iLevel23Extraparameter = 48;
    /// <summary>
    /// Index 49 is the last column, so a record needs 50 fields for ReadData to reach it.
    /// </summary>
    public const byte iLevel24Extraparameter = 49;

    /// <summary>
    /// Stored as an int, but filled through DataFunc.ConvertHexU32 rather than a direct int
    /// conversion of the CSV text.
    /// </summary>
    [SerializeField]
    private int _skillId;
    /// <summary>
    /// A byte, so the maximum level is held in the range 0 to 255; CSV text outside that range
    /// cannot convert.
    /// </summary>
    [SerializeField]
    private byte _maxLevel;
    /// <summary>
    /// The 24 level values are ints, one per level from 01 to 24, taken from CSV columns 2 through
    /// 25.
    /// </summary>
    [SerializeField]
    private int _level01;
    [SerializeField]
    private int _level02;
    [SerializeField]
    private int _level03;
    [SerializeField]
    private int _level04;
    [SerializeField]
    private int _level05;
    [SerializeField]
    private int _level06;
    [SerializeField]
    private int _level07;
    [SerializeField]
    private int _level08;
    [SerializeField]
    private int _level09;
    [SerializeField]
    private int _level10;
    [SerializeField]
    private int _level11;
    [SerializeField]
    private int _level12;
    /// <summary>
    /// Level 13 is backed by CSV column 14, matching iLevel13.
    /// </summary>
    [SerializeField]
    private int _level13;
    [SerializeField]
    private int _level14;
    [SerializeField]
    private int _level15;
    [SerializeField]
    private int _level16;
    [SerializeField]
    private int _level17;
    [SerializeField]
    private int _level18;
    [SerializeField]
    private int _level19;
    [SerializeField]
    private int _level20;
    [SerializeField]
    private int _level21;
    [SerializeField]
    private int _level22;
    [SerializeField]
    private int _level23;
    /// <summary>
    /// _level24 closes the level block. A new level would need its own constant, field and
    /// property, plus a line in each of ReadData, GetValueAtIndex and CopyTo.
    /// </summary>
    [SerializeField]
    private int _level24;
    /// <summary>
    /// Extra parameters are bytes, unlike the int level values, so each holds 0 to 255 and
    /// GetValueAtIndex returns them boxed as byte.
    /// </summary>
    [SerializeField]
    private byte _level01Extraparameter;
    [SerializeField]
    private byte _level02Extraparameter;
    [SerializeField]
    private byte _level03Extraparameter;
    [SerializeField]
    private byte _level04Extraparameter;
    [SerializeField]
    private byte _level05Extraparameter;
    [SerializeField]
    private byte _level06Extraparameter;
    [SerializeField]
    private byte _level07Extraparameter;
    [SerializeField]
    private byte _level08Extraparameter;
    [SerializeField]
    private byte _level09Extraparameter;
    [SerializeField]
    private byte _level10Extraparameter;
    [SerializeField]
    private byte _level11Extraparameter;
    [SerializeField]
    private byte _level12Extraparameter;
    /// <summary>
    /// Pairs with _level13 only through the shared number in its name; no code links the two
    /// fields.
    /// </summary>
    [SerializeField]
    private byte _level13Extraparameter;
    [SerializeField]
    private byte _level14Extraparameter;
    [SerializeField]
    private byte _level15Extraparameter;
    [SerializeField]
    private byte _level16Extraparameter;
    [SerializeField]
    private byte _level17Extraparameter;
    [SerializeField]
    private byte _level18Extraparameter;
    [SerializeField]
    private byte _level19Extraparameter;
    [SerializeField]
    private byte _level20Extraparameter;
    [SerializeField]
    private byte _level21Extraparameter;
    [SerializeField]
    private byte _level22Extraparameter;
    [SerializeField]
    private byte _level23Extraparameter;
    /// <summary>
    /// The level fields and the extra-parameter fields are set independently; nothing checks that
    /// entries past maxLevel are empty or zero.
    /// </summary>
    [SerializeField]
    private byte _level24Extraparameter;

    // Properties
    public int skillId
    {
        // The properties pass values straight through with no checks, so setters accept any value,
        // including levels above maxLevel.
        get { return _skillId; }
        set { _skillId = value; }
    }
    public byte maxLevel
    {
        // Hands out the raw byte; a caller assigning it to an int gets an implicit widening with
        // no loss.
        get { return _maxLevel; }
        set { _maxLevel = value; }
    }
    public int level01
    {
        // No accessor maps a level number to its value; callers either pick the property by name
        // or call GetValueAtIndex(k + 1).
        get { return _level01; }
        set { _level01 = value; }
    }
    public int level02
    {
        get { return _level02; }
        set { _level02 = value; }
    }
    public int level03
    {
        get { return _level03; }
        set { _level03 = value; }
    }
    public int level04
    {
        get { return _level04; }
        set { _level04 = value; }
    }
    public int level05
    {
        get { return _level05; }
        set { _level05 = value; }
    }
    public int level06
    {
        get { return _level06; }
        set { _level06 = value; }
    }
    public int level07
    {
        get { return _level07; }
        set { _level07 = value; }
    }
    public int level08
    {
        get { return _level08; }
        set { _level08 = value; }
    }
    public int level09
    {
        get { return _level09; }
        set { _level09 = value; }
    }
    public int level10
    {
        get { return _level10; }
        set { _level10 = value; }
    }
    public int level11
    {
        get { return _level11; }
        set { _level11 = value; }
    }
    public int level12
    {
        // For example, level12 is also reachable as GetValueAtIndex(13), since iLevel12 is 13.
        get { return _level12; }
        set { _level12 = value; }
    }
    public int level13
    {
        get { return _level13; }
        set { _level13 = value; }
    }
    public int level14
    {
        get { return _level14; }
        set { _level14 = value; }
    }
    public int level15
    {
        get { return _level15; }
        set { _level15 = value; }
    }
    public int level16
    {
        get { return _level16; }
        set { _level16 = value; }
    }
    public int level17
    {
        get { return _level17; }
        set { _level17 = value; }
    }
    public int level18
    {
        get { return _level18; }
        set { _level18 = value; }
    }
    public int level19
    {
        get { return _level19; }
        set { _level19 = value; }
    }
    public int level20
    {
        get { return _level20; }
        set { _level20 = value; }
    }
    public int level21
    {
        get { return _level21; }
        set { _level21 = value; }
    }
    public int level22
    {
        get { return _level22; }
        set { _level22 = value; }
    }
    public int level23
    {
        get { return _level23; }
        set { _level23 = value; }
    }
    public int level24
    {
        // level24 is the highest level property; no column exists for a level 25.
        get { return _level24; }
        set { _level24 = value; }
    }
    public byte level01Extraparameter
    {
        // For example, level01Extraparameter is also GetValueAtIndex(26), the value of
        // iLevel01Extraparameter.
        get { return _level01Extraparameter; }
        set { _level01Extraparameter = value; }
    }
    public byte level02Extraparameter
    {
        get { return _level02Extraparameter; }
        set { _level02Extraparameter = value; }
    }
    public byte level03Extraparameter
    {
        get { return _level03Extraparameter; }
        set { _level03Extraparameter = value; }
    }
    public byte level04Extraparameter
    {
        get { return _level04Extraparameter; }
        set { _level04Extraparameter = value; }
    }
    public byte level05Extraparameter
    {
        get { return _level05Extraparameter; }
        set { _level05Extraparameter = value; }
    }
    public byte level06Extraparameter
    {
        get { return _level06Extraparameter; }
        set { _level06Extraparameter = value; }
    }
    public byte level07Extraparameter
    {
        get { return _level07Extraparameter; }
        set { _level07Extraparameter = value; }
    }
    public byte level08Extraparameter
    {
        get { return _level08Extraparameter; }
        set { _level08Extraparameter = value; }
    }
    public byte level09Extraparameter
    {
        get { return _level09Extraparameter; }
        set { _level09Extraparameter = value; }
    }
    public byte level10Extraparameter
    {
        // The extra parameter for level 10 lives at column 35, which is 11 + 24.
        get { return _level10Extraparameter; }
        set { _level10Extraparameter = value; }
    }
    public byte level11Extraparameter
    {
        get { return _level11Extraparameter; }
        set { _level11Extraparameter = value; }
    }
    public byte level12Extraparameter
    {
        get { return _level12Extraparameter; }
        set { _level12Extraparameter = value; }
    }
    public byte level13Extraparameter
    {
        get { return _level13Extraparameter; }
        set { _level13Extraparameter = value; }
    }
    public byte level14Extraparameter
    {
        get { return _level14Extraparameter; }
        set { _level14Extraparameter = value; }
    }
    public byte level15Extraparameter
    {
        get { return _level15Extraparameter; }
        set { _level15Extraparameter = value; }
    }
    public byte level16Extraparameter
    {
        get { return _level16Extraparameter; }
        set { _level16Extraparameter = value; }
    }
    public byte level17Extraparameter
    {
        get { return _level17Extraparameter; }
        set { _level17Extraparameter = value; }
    }
    public byte level18Extraparameter
    {
        get { return _level18Extraparameter; }
        set { _level18Extraparameter = value; }
    }
    public byte level19Extraparameter
    {
        get { return _level19Extraparameter; }
        set { _level19Extraparameter = value; }
    }
    public byte level20Extraparameter
    {
        get { return _level20Extraparameter; }
        set { _level20Extraparameter = value; }
    }
    public byte level21Extraparameter
    {
        get { return _level21Extraparameter; }
        set { _level21Extraparameter = value; }
    }
    public byte level22Extraparameter
    {
        get { return _level22Extraparameter; }
        set { _level22Extraparameter = value; }
    }
    public byte level23Extraparameter
    {
        get { return _level23Extraparameter; }
        set { _level23Extraparameter = value; }
    }
    public byte level24Extraparameter
    {
        // The last property, matching column 49, the highest index GetValueAtIndex recognises.
        get { return _level24Extraparameter; }
        set { _level24Extraparameter = value; }
    }

    // read data from csv file and fill global member data
    public void ReadData ( CsvHelper.CsvReader reader )
    {
        // A null reader or an empty record returns at once and leaves every field at its previous
        // value, so a reused row keeps its old data.
        if ( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        // skillId is the only column read as raw text and converted by DataFunc.ConvertHexU32; the
        // other 49 columns use typed GetField calls.
        skillId = DataFunc.ConvertHexU32(reader.GetField(iSkillId));
        // GetField<byte> needs text that fits a byte, so anything non-numeric or outside 0 to 255
        // makes the conversion fail.
        maxLevel = reader.GetField<byte>(iMaxLevel);
        // Levels are read in column order from 2 to 25; each assignment must use the constant with
        // the same number, or values land in the wrong level.
        level01 = reader.GetField<int>(iLevel01);
        level02 = reader.GetField<int>(iLevel02);
        level03 = reader.GetField<int>(iLevel03);
        level04 = reader.GetField<int>(iLevel04);
        level05 = reader.GetField<int>(iLevel05);
        level06 = reader.GetField<int>(iLevel06);
        level07 = reader.GetField<int>(iLevel07);
        level08 = reader.GetField<int>(iLevel08);
        level09 = reader.GetField<int>(iLevel09);
        level10 = reader.GetField<int>(iLevel10);
        level11 = reader.GetField<int>(iLevel11);
        level12 = reader.GetField<int>(iLevel12);
        level13 = reader.GetField<int>(iLevel13);
        level14 = reader.GetField<int>(iLevel14);
        level15 = reader.GetField<int>(iLevel15);
        level16 = reader.GetField<int>(iLevel16);
        level17 = reader.GetField<int>(iLevel17);
        level18 = reader.GetField<int>(iLevel18);
        level19 = reader.GetField<int>(iLevel19);
        level20 = reader.GetField<int>(iLevel20);
        level21 = reader.GetField<int>(iLevel21);
        level22 = reader.GetField<int>(iLevel22);
        level23 = reader.GetField<int>(iLevel23);
        // The last level value is read from column 25, just before the extra-parameter block
        // begins.
        level24 = reader.GetField<int>(iLevel24);
        // Extra parameters come from columns 26 to 49, each converted to byte, so a value of 300
        // in any of them fails to convert.
        level01Extraparameter = reader.GetField<byte>(iLevel01Extraparameter);
        level02Extraparameter = reader.GetField<byte>(iLevel02Extraparameter);
        level03Extraparameter = reader.GetField<byte>(iLevel03Extraparameter);
        level04Extraparameter = reader.GetField<byte>(iLevel04Extraparameter);
        level05Extraparameter = reader.GetField<byte>(iLevel05Extraparameter);
        level06Extraparameter = reader.GetField<byte>(iLevel06Extraparameter);
        level07Extraparameter = reader.GetField<byte>(iLevel07Extraparameter);
        level08Extraparameter = reader.GetField<byte>(iLevel08Extraparameter);
        level09Extraparameter = reader.GetField<byte>(iLevel09Extraparameter);
        level10Extraparameter = reader.GetField<byte>(iLevel10Extraparameter);
        level11Extraparameter = reader.GetField<byte>(iLevel11Extraparameter);
        level12Extraparameter = reader.GetField<byte>(iLevel12Extraparameter);
        level13Extraparameter = reader.GetField<byte>(iLevel13Extraparameter);
        level14Extraparameter = reader.GetField<byte>(iLevel14Extraparameter);
        level15Extraparameter = reader.GetField<byte>(iLevel15Extraparameter);
        level16Extraparameter = reader.GetField<byte>(iLevel16Extraparameter);
        level17Extraparameter = reader.GetField<byte>(iLevel17Extraparameter);
        level18Extraparameter = reader.GetField<byte>(iLevel18Extraparameter);
        level19Extraparameter = reader.GetField<byte>(iLevel19Extraparameter);
        level20Extraparameter = reader.GetField<byte>(iLevel20Extraparameter);
        level21Extraparameter = reader.GetField<byte>(iLevel21Extraparameter);
        level22Extraparameter = reader.GetField<byte>(iLevel22Extraparameter);
        level23Extraparameter = reader.GetField<byte>(iLevel23Extraparameter);
        // Reading stops at column 49; any further fields in the record are ignored.
        level24Extraparameter = reader.GetField<byte>(iLevel24Extraparameter);
    }

    public object GetValueAtIndex ( int index )
    {
        // Each case returns the field whose column constant matches, so index n here means the
        // same column n that ReadData filled it from.
        switch ( index )
        {
            // Results are boxed: skillId and the level values as int, maxLevel and the extra
            // parameters as byte. So Equals between an int 5 and a byte 5 is false, while their
            // ToString forms match.
            case iSkillId: return skillId;
            case iMaxLevel: return maxLevel;
            // For example, index 11 hits iLevel10 and returns level10.
            case iLevel01: return level01;
            case iLevel02: return level02;
            case iLevel03: return level03;
            case iLevel04: return level04;
            case iLevel05: return level05;
            case iLevel06: return level06;
            case iLevel07: return level07;
            case iLevel08: return level08;
            case iLevel09: return level09;
            case iLevel10: return level10;
            case iLevel11: return level11;
            case iLevel12: return level12;
            case iLevel13: return level13;
            case iLevel14: return level14;
            case iLevel15: return level15;
            case iLevel16: return level16;
            case iLevel17: return level17;
            case iLevel18: return level18;
            case iLevel19: return level19;
            case iLevel20: return level20;
            case iLevel21: return level21;
            case iLevel22: return level22;
            case iLevel23: return level23;
            case iLevel24: return level24;
            // For example, index 35 hits iLevel10Extraparameter and returns the byte paired with
            // level10.
            case iLevel01Extraparameter: return level01Extraparameter;
            case iLevel02Extraparameter: return level02Extraparameter;
            case iLevel03Extraparameter: return level03Extraparameter;
            case iLevel04Extraparameter: return level04Extraparameter;
            case iLevel05Extraparameter: return level05Extraparameter;
            case iLevel06Extraparameter: return level06Extraparameter;
            case iLevel07Extraparameter: return level07Extraparameter;
            case iLevel08Extraparameter: return level08Extraparameter;
            case iLevel09Extraparameter: return level09Extraparameter;
            case iLevel10Extraparameter: return level10Extraparameter;
            case iLevel11Extraparameter: return level11Extraparameter;
            case iLevel12Extraparameter: return level12Extraparameter;
            case iLevel13Extraparameter: return level13Extraparameter;
            case iLevel14Extraparameter: return level14Extraparameter;
            case iLevel15Extraparameter: return level15Extraparameter;
            case iLevel16Extraparameter: return level16Extraparameter;
            case iLevel17Extraparameter: return level17Extraparameter;
            case iLevel18Extraparameter: return level18Extraparameter;
            case iLevel19Extraparameter: return level19Extraparameter;
            case iLevel20Extraparameter: return level20Extraparameter;
            case iLevel21Extraparameter: return level21Extraparameter;
            case iLevel22Extraparameter: return level22Extraparameter;
            case iLevel23Extraparameter: return level23Extraparameter;
            case iLevel24Extraparameter: return level24Extraparameter;
            // Any index outside 0 to 49 falls through to null rather than throwing.
            default: return null;
        }
    }

    public void CopyTo ( SkillLevelTable other )
    {
        // Copies all 50 fields one by one onto an existing row. other must not be null, and any
        // new field must be added here too.
        other.skillId = skillId;
        other.maxLevel = maxLevel;
        other.level01 = level01;
        other.level02 = level02;
        other.level03 = level03;
        other.level04 = level04;
        other.level05 = level05;
        other.level06 = level06;
        other.level07 = level07;
        other.level08 = level08;
        other.level09 = level09;
        other.level10 = level10;
        other.level11 = level11;
        other.level12 = level12;
        other.level13 = level13;
        other.level14 = level14;
        other.level15 = level15;
        other.level16 = level16;
        other.level17 = level17;
        other.level18 = level18;
        other.level19 = level19;
        other.level20 = level20;
        other.level21 = level21;
        other.level22 = level22;
        other.level23 = level23;
        other.level24 = level24;
        // The extra parameters are copied after the levels, in the same order in which ReadData
        // sets them.
        other.level01Extraparameter = level01Extraparameter;
        other.level02Extraparameter = level02Extraparameter;
        other.level03Extraparameter = level03Extraparameter;
        other.level04Extraparameter = level04Extraparameter;
        other.level05Extraparameter = level05Extraparameter;
        other.level06Extraparameter = level06Extraparameter;
        other.level07Extraparameter = level07Extraparameter;
        other.level08Extraparameter = level08Extraparameter;
        other.level09Extraparameter = level09Extraparameter;
        other.level10Extraparameter = level10Extraparameter;
        other.level11Extraparameter = level11Extraparameter;
        other.level12Extraparameter = level12Extraparameter;
        other.level13Extraparameter = level13Extraparameter;
        other.level14Extraparameter = level14Extraparameter;
        other.level15Extraparameter = level15Extraparameter;
        other.level16Extraparameter = level16Extraparameter;
        other.level17Extraparameter = level17Extraparameter;
        other.level18Extraparameter = level18Extraparameter;
        other.level19Extraparameter = level19Extraparameter;
        other.level20Extraparameter = level20Extraparameter;
        other.level21Extraparameter = level21Extraparameter;
        other.level22Extraparameter = level22Extraparameter;
        other.level23Extraparameter = level23Extraparameter;
        // After this line other holds values equal to this row's, but the two rows remain separate
        // objects.
        other.level24Extraparameter = level24Extraparameter;
    }
}
#endregion
