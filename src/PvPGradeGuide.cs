/* ==========================================================
 * 데이터 테이블 Class
 * PVP 등급 가이드
 * ==========================================================
 */

using UnityEngine;
using System.Xml.Serialization;
using CsvHelper;
using System;

/// <summary>
/// Describes one PvP grade row of eight columns, read from a CSV record in column order and exposed
/// by column number as boxed values. ReadData, GetValueAtIndex and CopyTo must stay in step with
/// the eight index constants.
/// </summary>
[System.Serializable]
public class PvPGradeGuide
{
    /// <summary>
    /// Column positions 0 to 7; the same numbers are passed to GetField in ReadData and matched in
    /// GetValueAtIndex.
    /// </summary>
    public const byte iGradeId = 0;
    public const byte iNeedHonorPoint = 1;
    public const byte iDownHonorPoint = 2;
    public const byte iNeedAttackCount = 3;
    public const byte iKeepGrade = 4;
    public const byte iGradeIcon = 5;
    public const byte iGradeTitle = 6;
    public const byte iGradeRequirment = 7;

    //system unsigned int
    [SerializeField]
    private int _gradeId;
    //system int
    [SerializeField]
    private int _needHonorPoint;
    //system int
    [SerializeField]
    private int _downHonorPoint;
    //system byte
    [SerializeField]
    private byte _needAttackCount;
    //system byte
    [SerializeField]
    private byte _keepGrade;
    //system string
    [SerializeField]
    private string _gradeIcon;
    //system string
    [SerializeField]
    private string _gradeTitle;
    //system string
    [SerializeField]
    private string _gradeRequirment;

    public int gradeId
    {
        get { return _gradeId; }
        set { _gradeId = value; }
    }

    public int needHonorPoint
    {
        get { return _needHonorPoint; }
        set { _needHonorPoint = value; }
    }

    public int downHonorPoint
    {
        get { return _downHonorPoint; }
        set { _downHonorPoint = value; }
    }

    public byte needAttackCount
    {
        get { return _needAttackCount; }
        set { _needAttackCount = value; }
    }

    public byte keepGrade
    {
        get { return _keepGrade; }
        set { _keepGrade = value; }
    }

    public string gradeIcon
    {
        get { return _gradeIcon; }
        set { _gradeIcon = value; }
    }

    public string gradeTitle
    {
        get { return _gradeTitle; }
        set { _gradeTitle = value; }
    }

    public string gradeRequirment
    {
        get { return _gradeRequirment; }
        set { _gradeRequirment = value; }
    }


    public void ReadData(CsvReader reader)
    {
        if (reader == null) return;
        // An empty record returns early and leaves every field at its previous value.
        if (reader.IsRecordEmpty()) return;

        // Column 0 is taken as raw text and converted by DataFunc.ConvertHexU32, not by the typed
        // GetField<int> used for columns 1 and 2.
        gradeId = DataFunc.ConvertHexU32(reader.GetField(0));
        needHonorPoint = reader.GetField<int>(1);
        downHonorPoint = reader.GetField<int>(2);
        // These two columns are read as bytes, so each cell must hold a whole number that fits 0
        // to 255.
        needAttackCount = reader.GetField<byte>(3);
        keepGrade = reader.GetField<byte>(4);
        gradeIcon = reader.GetField<string>(5);
        gradeTitle = reader.GetField<string>(6);
        gradeRequirment = reader.GetField<string>(7);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            // Each case boxes its field's own type. A byte column must be unboxed as byte, not
            // int, or the cast throws.
            case (int)PvPGradeGuide.iGradeId: return gradeId;
            case (int)PvPGradeGuide.iNeedHonorPoint: return needHonorPoint;
            case (int)PvPGradeGuide.iDownHonorPoint: return downHonorPoint;
            case (int)PvPGradeGuide.iNeedAttackCount: return needAttackCount;
            case (int)PvPGradeGuide.iKeepGrade: return keepGrade;
            case (int)PvPGradeGuide.iGradeIcon: return gradeIcon;
            case (int)PvPGradeGuide.iGradeTitle: return gradeTitle;
            case (int)PvPGradeGuide.iGradeRequirment: return gradeRequirment;
            default: return null;
        }
    }
    
    public void CopyTo(PvPGradeGuide other)
    {
        // Copies every column into an existing object, which must not be null. Strings are
        // immutable, so assigning a new string to one object later does not change the other.
        other.gradeId = this.gradeId;
        other.needHonorPoint = this.needHonorPoint;
        other.downHonorPoint = this.downHonorPoint;
        other.needAttackCount = this.needAttackCount;
        other.keepGrade = this.keepGrade;
        other.gradeIcon = this.gradeIcon;
        other.gradeTitle = this.gradeTitle;
        other.gradeRequirment = this.gradeRequirment;
    }
    
}

/// <summary>
/// Adds no members; it only supplies a distinct type derived from PvPGradeGuideManager.
/// </summary>
public class PvPGradeGuideManager_CN : PvPGradeGuideManager
{
}
