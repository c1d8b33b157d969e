/*
 * Holds a dungeon's passive skill row: a dungeon id in column 0, then five skill/target pairs.
 * Each skill id is an int from DataFunc.ConvertHexU32, and each target is a byte. ReadData,
 * GetValueAtIndex and CopyTo all follow this layout, so skill n sits at column 2n−1 and its target
 * at 2n. For instance, skill03 is column 5 and its target is column 6.
 */
using CsvHelper;
using System;
using UnityEngine;

[Serializable]
public class DungeonPassiveTable
{ 	// 0: 던전ID, 1: 스킬1, 2: 스킬1타겟, 3: 스킬2, 4: 스킬2타겟, 5: 스킬3, 6: 스킬3타겟, 7: 스킬4, 8: 스킬4타겟, 9: 스킬5, 10: 스킬5타겟

    /// <summary>
    /// Odd constants name skill columns and even constants from 2 up name their targets. Keep each
    /// pair adjacent if columns change, since ReadData uses the same numbers as literals.
    /// </summary>
    public const byte iDgId = 0;
    public const byte iSkill01 = 1;
    public const byte iSkill01Target = 2;
    public const byte iSkill02 = 3;
    public const byte iSkill02Target = 4;
    public const byte iSkill03 = 5;
    public const byte iSkill03Target = 6;
    public const byte iSkill04 = 7;
    public const byte iSkill04Target = 8;
    public const byte iSkill05 = 9;
    public const byte iSkill05Target = 10;

    /// <summary>
    /// SerializeField lets Unity store these private fields. The properties below only forward
    /// reads and writes.
    /// </summary>
    [SerializeField] int _dgId;
    [SerializeField] int _skill01;
    /// <summary>
    /// Target fields are bytes, so each target value is limited to 0–255.
    /// </summary>
    [SerializeField] byte _skill01Target;
    [SerializeField] int _skill02;
    [SerializeField] byte _skill02Target;
    [SerializeField] int _skill03;
    [SerializeField] byte _skill03Target;
    [SerializeField] int _skill04;
    [SerializeField] byte _skill04Target;
    [SerializeField] int _skill05;
    [SerializeField] byte _skill05Target;

    public int dgId       { get { return _dgId;  } set { _dgId = value; } }
    public int skill01       { get { return _skill01;  } set { _skill01 = value; } }
    public byte skill01Target       { get { return _skill01Target;  } set { _skill01Target = value; } }
    public int skill02       { get { return _skill02;  } set { _skill02 = value; } }
    public byte skill02Target       { get { return _skill02Target;  } set { _skill02Target = value; } }
    public int skill03       { get { return _skill03;  } set { _skill03 = value; } }
    public byte skill03Target       { get { return _skill03Target;  } set { _skill03Target = value; } }
    public int skill04       { get { return _skill04;  } set { _skill04 = value; } }
    public byte skill04Target       { get { return _skill04Target;  } set { _skill04Target = value; } }
    public int skill05       { get { return _skill05;  } set { _skill05 = value; } }
    public byte skill05Target       { get { return _skill05Target;  } set { _skill05Target = value; } }


    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns without changes, leaving skills and targets at
        // their current values.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // The dungeon id and every skill id go through DataFunc.ConvertHexU32 on the raw field
        // text.
        this.dgId = DataFunc.ConvertHexU32(reader.GetField(0));
        this.skill01 = DataFunc.ConvertHexU32(reader.GetField(1));
        // Each target column uses CsvHelper's byte conversion, so a value above 255 fails to
        // convert.
        this.skill01Target = reader.GetField<byte>(2);
        this.skill02 = DataFunc.ConvertHexU32(reader.GetField(3));
        this.skill02Target = reader.GetField<byte>(4);
        this.skill03 = DataFunc.ConvertHexU32(reader.GetField(5));
        this.skill03Target = reader.GetField<byte>(6);
        this.skill04 = DataFunc.ConvertHexU32(reader.GetField(7));
        this.skill04Target = reader.GetField<byte>(8);
        // The fifth pair, at columns 9 and 10, is the last one read; no sixth skill column exists
        // in this layout.
        this.skill05 = DataFunc.ConvertHexU32(reader.GetField(9));
        this.skill05Target = reader.GetField<byte>(10);
    }

    /// <summary>
    /// Returns boxed ints for index 0 and odd indices 1–9, and boxed bytes for even indices 2–10. A
    /// caller must unbox each with its matching type.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iDgId: return this.dgId;
            case iSkill01: return this.skill01;
            case iSkill01Target: return this.skill01Target;
            case iSkill02: return this.skill02;
            case iSkill02Target: return this.skill02Target;
            case iSkill03: return this.skill03;
            case iSkill03Target: return this.skill03Target;
            case iSkill04: return this.skill04;
            case iSkill04Target: return this.skill04Target;
            case iSkill05: return this.skill05;
            case iSkill05Target: return this.skill05Target;
        }

        // Indices outside 0–10 return null rather than throwing.
        return null;
    }

    public void CopyTo(DungeonPassiveTable other)
    {
        // Copies the id and all five skill/target pairs into other; a null other throws
        // NullReferenceException at this first assignment.
        other.dgId = this.dgId;
        other.skill01 = this.skill01;
        other.skill01Target = this.skill01Target;
        other.skill02 = this.skill02;
        other.skill02Target = this.skill02Target;
        other.skill03 = this.skill03;
        other.skill03Target = this.skill03Target;
        other.skill04 = this.skill04;
        other.skill04Target = this.skill04Target;
        other.skill05 = this.skill05;
        other.skill05Target = this.skill05Target;
    }

}
