/*
 * Holds one row of a rune reward table: a weight number, a slot, two weights and seven per-grade
 * values, each stored as an int. The iX constants give each field's column, and ReadData,
 * GetValueAtIndex and CopyTo all follow that order, so a new field must be added to each of them.
 * Rows are filled from a CsvHelper record or through the properties. Code that looks rows up by
 * field number reads them through GetValueAtIndex.
 */
using UnityEngine;

[System.Serializable]
public class RuneReward
{
    /// <summary>
    /// These are the column positions in the CSV record and also the field numbers accepted by
    /// GetValueAtIndex. They run from 0 to 10 with no gaps.
    /// </summary>
    public const byte iWeightNo = 0;
    public const byte iRuneSlot = 1;
    public const byte iQualityWeight = 2;
    public const byte iTypeWeight = 3;
    public const byte iRuneGrade1 = 4;
    public const byte iRuneGrade2 = 5;
    public const byte iRuneGrade3 = 6;
    public const byte iRuneGrade4 = 7;
    public const byte iRuneGrade5 = 8;
    public const byte iRuneGrade6 = 9;
    public const byte iRuneGrade7 = 10;

        
    // Column(0) weightNo
    [SerializeField]
    private int _weightNo;
    public RuneReward(){}
    // Column(1) runeSlot
    [SerializeField]
    private int _runeSlot;
    // Column(2) qualityWeight
    [SerializeField]
    private int _qualityWeight;
    // Column(3) typeWeight
    [SerializeField]
    private int _typeWeight;
    // Column(4) runeGrade1
    [SerializeField]
    private int _runeGrade1;
    // Column(5) runeGrade2
    [SerializeField]
    private int _runeGrade2;
    // Column(6) runeGrade3
    [SerializeField]
    private int _runeGrade3;
    // Column(7) runeGrade4
    [SerializeField]
    private int _runeGrade4;
    // Column(8) runeGrade5
    [SerializeField]
    private int _runeGrade5;
    // Column(9) runeGrade6
    [SerializeField]
    private int _runeGrade6;
    // Column(10) runeGrade7
    [SerializeField]
    private int _runeGrade7;
        
    /// <summary>
    /// Returns the stored value for Grade 1 to 6. For example, Grade 3 returns runeGrade3.
    /// </summary>
    public int GetGradeProb(int Grade)
    {
        switch (Grade)
        {
            case 1:
               return runeGrade1;
            case 2:
                return runeGrade2;
            case 3:
                return runeGrade3;
            case 4:
                return runeGrade4;
            case 5:
                return runeGrade5;
            case 6:
                return runeGrade6;
            // Any other Grade, including 0, 7 and negative numbers, ends up returning 0.
            // runeGrade7 is reachable only through its property or GetValueAtIndex(10).
            default:
                break;
        }
        return 0;
    }

    #region FIELD_PROPERTY
    public int weightNo
    {
        get
        {
            return _weightNo;
        }
        set
        {
            _weightNo = value;
        }
    }
    public int runeSlot
    {
        get
        {
            return _runeSlot;
        }
        set
        {
            _runeSlot = value;
        }
    }
    public int qualityWeight
    {
        get
        {
            return _qualityWeight;
        }
        set
        {
            _qualityWeight = value;
        }
    }
    public int typeWeight
    {
        get
        {
            return _typeWeight;
        }
        set
        {
            _typeWeight = value;
        }
    }
    public int runeGrade1
    {
        get
        {
            return _runeGrade1;
        }
        set
        {
            _runeGrade1 = value;
        }
    }
    public int runeGrade2
    {
        get
        {
            return _runeGrade2;
        }
        set
        {
            _runeGrade2 = value;
        }
    }
    public int runeGrade3
    {
        get
        {
            return _runeGrade3;
        }
        set
        {
            _runeGrade3 = value;
        }
    }
    public int runeGrade4
    {
        get
        {
            return _runeGrade4;
        }
        set
        {
            _runeGrade4 = value;
        }
    }
    public int runeGrade5
    {
        get
        {
            return _runeGrade5;
        }
        set
        {
            _runeGrade5 = value;
        }
    }
    public int runeGrade6
    {
        get
        {
            return _runeGrade6;
        }
        set
        {
            _runeGrade6 = value;
        }
    }
    public int runeGrade7
    {
        get
        {
            return _runeGrade7;
        }
        set
        {
            _runeGrade7 = value;
        }
    }
    #endregion


    /// <summary>
    /// Fills every field from the current CSV record and leaves the object untouched when the
    /// reader is null or the record is empty.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty())
        {
            return;
        }
        // Fields are read by position, not by header name, so the CSV columns must appear in the
        // order of the iX constants.
        weightNo = reader.GetField<int>(iWeightNo);
        runeSlot = reader.GetField<int>(iRuneSlot);
        qualityWeight = reader.GetField<int>(iQualityWeight);
        typeWeight = reader.GetField<int>(iTypeWeight);
        runeGrade1 = reader.GetField<int>(iRuneGrade1);
        runeGrade2 = reader.GetField<int>(iRuneGrade2);
        runeGrade3 = reader.GetField<int>(iRuneGrade3);
        runeGrade4 = reader.GetField<int>(iRuneGrade4);
        runeGrade5 = reader.GetField<int>(iRuneGrade5);
        runeGrade6 = reader.GetField<int>(iRuneGrade6);
        runeGrade7 = reader.GetField<int>(iRuneGrade7);
    }
    /// <summary>
    /// Returns the field numbered by index, boxed as object, so callers can compare fields of any
    /// type in the same way.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iWeightNo:
                return weightNo;
            case iRuneSlot:
                return runeSlot;
            case iQualityWeight:
                return qualityWeight;
            case iTypeWeight:
                return typeWeight;
            case iRuneGrade1:
                return runeGrade1;
            case iRuneGrade2:
                return runeGrade2;
            case iRuneGrade3:
                return runeGrade3;
            case iRuneGrade4:
                return runeGrade4;
            case iRuneGrade5:
                return runeGrade5;
            case iRuneGrade6:
                return runeGrade6;
            case iRuneGrade7:
                return runeGrade7;
        }
        // An index outside 0 to 10 gives null, and calling ToString on that result throws.
        return null;
    }
    /// <summary>
    /// Copies all eleven fields into other, which must not be null. Since every field is an int,
    /// the two objects share nothing afterwards.
    /// </summary>
    public void CopyTo(RuneReward other)
    {
        other.weightNo = weightNo;
        other.runeSlot = runeSlot;
        other.qualityWeight = qualityWeight;
        other.typeWeight = typeWeight;
        other.runeGrade1 = runeGrade1;
        other.runeGrade2 = runeGrade2;
        other.runeGrade3 = runeGrade3;
        other.runeGrade4 = runeGrade4;
        other.runeGrade5 = runeGrade5;
        other.runeGrade6 = runeGrade6;
        other.runeGrade7 = runeGrade7;
    }
}
