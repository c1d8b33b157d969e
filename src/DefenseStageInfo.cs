/*
 * Holds one stage row for a dgId: a monster group id, a maximum stage count, a target tag string,
 * extra level and extra skill level values, a byte protect range and a guide string. ReadData
 * fills it from CSV by column position. GetValueAtIndex returns each field, boxed, by that same
 * position. CopyTo overwrites another instance.
 */
using System;
using UnityEngine;

[Serializable]
public class DefenseStageInfo
{
    // CSV Header
    public const byte iDgId = 0;
    /// <summary>
    /// Column positions 0 to 7, also used as GetValueAtIndex keys.
    /// </summary>
    public const byte iMonsterGroupId = 1;
    public const byte iMaxStageCount = 2;
    public const byte iTargetTag = 3;
    public const byte iExtraLevel = 4;
    public const byte iExtraSkillLevel = 5;
    public const byte iObjectProtectRange = 6;
    public const byte iDgGuide = 7;

    [SerializeField]
    private int     _dgId;
    [SerializeField]
    private int     _monsterGroupId;
    [SerializeField]
    private int     _maxStageCount;
    [SerializeField]
    private string  _targetTag;
    [SerializeField]
    private int     _extraLevel;
    [SerializeField]
    private int     _extraSkillLevel;
    [SerializeField]
    private byte    _objectProtectRange;
    [SerializeField]
    private string  _dgGuide;

    public int      dgId { get { return _dgId; } set { _dgId = value; } }
    public int      monsterGroupId { get { return _monsterGroupId; } set { _monsterGroupId = value; } }
    public int      maxStageCount { get { return _maxStageCount; } set { _maxStageCount = value; } }
    public string   targetTag { get { return _targetTag; } set { _targetTag = value; } }
    public int      extraLevel { get { return _extraLevel; } set { _extraLevel = value; } }
    public int      extraSkillLevel { get { return _extraSkillLevel; } set { _extraSkillLevel = value; } }
    public byte     objectProtectRange { get { return _objectProtectRange; } set { _objectProtectRange = value; } }
    public string   dgGuide { get { return _dgGuide; } set { _dgGuide = value; } }


    public void ReadData(CsvHelper.CsvReader reader)
    {
        // A null reader or an empty record leaves every field unchanged.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // Only dgId goes through DataFunc.ConvertHexU32; monsterGroupId is read with
        // GetField<int>, not with the conversion used for dgId.
        dgId = DataFunc.ConvertHexU32(reader.GetField(iDgId));
        monsterGroupId = reader.GetField<int>(iMonsterGroupId);
        maxStageCount = reader.GetField<int>(iMaxStageCount);
        targetTag = reader.GetField<string>(iTargetTag);
        extraLevel = reader.GetField<int>(iExtraLevel);
        extraSkillLevel = reader.GetField<int>(iExtraSkillLevel);
        // objectProtectRange is a byte, so the column must hold a value from 0 to 255.
        objectProtectRange = reader.GetField<byte>(iObjectProtectRange);
        dgGuide = reader.GetField<string>(iDgGuide);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iDgId: return dgId;
            case iMonsterGroupId: return monsterGroupId;
            case iMaxStageCount: return maxStageCount;
            case iTargetTag: return targetTag;
            case iExtraLevel: return extraLevel;
            case iExtraSkillLevel: return extraSkillLevel;
            // Returned boxed as byte, so it must be unboxed as byte before any widening to int.
            case iObjectProtectRange: return objectProtectRange;
            case iDgGuide: return dgGuide;
            // Any index outside 0 to 7 returns null.
            default: return null;
        }
    }

    /// <summary>
    /// Overwrites all eight properties, so other must not be null.
    /// </summary>
    public void CopyTo(DefenseStageInfo other)
    {
        other.dgId = this.dgId;
        other.monsterGroupId = this.monsterGroupId;
        other.maxStageCount = this.maxStageCount;
        other.targetTag = this.targetTag;
        other.extraLevel = this.extraLevel;
        other.extraSkillLevel = this.extraSkillLevel;
        other.objectProtectRange = this.objectProtectRange;
        other.dgGuide = this.dgGuide;
    }
}
