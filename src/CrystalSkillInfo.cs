/*
 * Holds one row of the crystal skill table: an id, a max level, a name, four effect slots each
 * paired with a target byte, a shaderOff byte, an icon and a description. ReadData fills it from a
 * CSV record by column position. GetValueAtIndex returns any field, boxed, by that same position
 * for column searches. CopyTo overwrites another instance field by field. The i-prefixed constants
 * are the one key shared by the CSV columns and the switch.
 */
using System;
using UnityEngine;

[Serializable]
public class CrystalSkillInfo
{
    /// <summary>
    /// Column positions 0 to 13 in the CSV record, reused as GetValueAtIndex keys. A new column
    /// needs a constant, a field, a ReadData line, a switch case and a CopyTo line for these to
    /// stay consistent.
    /// </summary>
    public const byte iCrystalSkillId = 0;
    public const byte iCrystalSkillMaxLv = 1;
    public const byte iSkillName = 2;
    /// <summary>
    /// Effect ids sit at positions 3, 5, 7 and 9, each with its target directly after it. So effect
    /// N has its id at 2N+1 and its target at 2N+2; for effect 3 that gives 7 and 8.
    /// </summary>
    public const byte iEffect01Id = 3;
    public const byte iEffect01Target = 4;
    public const byte iEffect02Id = 5;
    public const byte iEffect02Target = 6;
    public const byte iEffect03Id = 7;
    public const byte iEffect03Target = 8;
    public const byte iEffect04Id = 9;
    public const byte iEffect04Target = 10;
    public const byte iShaderOff = 11;
    public const byte iSkillIcon = 12;
    public const byte iSkillDesc = 13;

    [SerializeField]
    private int     _crystalSkillId;
    [SerializeField]
    private byte    _crystalSkillMaxLv;
    [SerializeField]
    private string  _skillName;
    [SerializeField]
    private int     _effect01Id;
    [SerializeField]
    private byte    _effect01Target;
    [SerializeField]
    private int     _effect02Id;
    [SerializeField]
    private byte    _effect02Target;
    [SerializeField]
    private int     _effect03Id;
    [SerializeField]
    private byte    _effect03Target;
    [SerializeField]
    private int     _effect04Id;
    [SerializeField]
    private byte    _effect04Target;
    [SerializeField]
    private byte    _shaderOff;
    [SerializeField]
    private string  _skillIcon;
    [SerializeField]
    private string  _skillDesc;

    public int      crystalSkillId { get { return _crystalSkillId; } set { _crystalSkillId = value; } }
    public byte     crystalSkillMaxLv { get { return _crystalSkillMaxLv; } set { _crystalSkillMaxLv = value; } }
    public string   skillName { get { return _skillName; } set { _skillName = value; } }
    public int      effect01Id { get { return _effect01Id; } set { _effect01Id = value; } }
    public byte     effect01Target { get { return _effect01Target; } set { _effect01Target = value; } }
    public int      effect02Id { get { return _effect02Id; } set { _effect02Id = value; } }
    public byte     effect02Target { get { return _effect02Target; } set { _effect02Target = value; } }
    public int      effect03Id { get { return _effect03Id; } set { _effect03Id = value; } }
    public byte     effect03Target { get { return _effect03Target; } set { _effect03Target = value; } }
    public int      effect04Id { get { return _effect04Id; } set { _effect04Id = value; } }
    public byte     effect04Target { get { return _effect04Target; } set { _effect04Target = value; } }
    public byte     shaderOff { get { return _shaderOff; } set { _shaderOff = value; } }
    public string   skillIcon { get { return _skillIcon; } set { _skillIcon = value; } }
    public string   skillDesc { get { return _skillDesc; } set { _skillDesc = value; } }


    public void ReadData(CsvHelper.CsvReader reader)
    {
        // A null reader or an empty record returns early and leaves all fourteen fields unchanged.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // The skill id and all four effect ids are read as raw text through
        // DataFunc.ConvertHexU32. The max level, the targets and shaderOff are typed byte reads,
        // and the three strings are typed string reads.
        crystalSkillId = DataFunc.ConvertHexU32(reader.GetField(iCrystalSkillId));
        crystalSkillMaxLv = reader.GetField<byte>(iCrystalSkillMaxLv);
        skillName = reader.GetField<string>(iSkillName);
        // Each effect id goes through the same conversion as the skill id, so all five ids are
        // stored in one form.
        effect01Id = DataFunc.ConvertHexU32(reader.GetField(iEffect01Id));
        effect01Target = reader.GetField<byte>(iEffect01Target);
        effect02Id = DataFunc.ConvertHexU32(reader.GetField(iEffect02Id));
        effect02Target = reader.GetField<byte>(iEffect02Target);
        effect03Id = DataFunc.ConvertHexU32(reader.GetField(iEffect03Id));
        effect03Target = reader.GetField<byte>(iEffect03Target);
        effect04Id = DataFunc.ConvertHexU32(reader.GetField(iEffect04Id));
        effect04Target = reader.GetField<byte>(iEffect04Target);
        // shaderOff is read as a byte like the targets, so it holds a value from 0 to 255.
        shaderOff = reader.GetField<byte>(iShaderOff);
        skillIcon = reader.GetField<string>(iSkillIcon);
        skillDesc = reader.GetField<string>(iSkillDesc);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iCrystalSkillId: return crystalSkillId;
            case iCrystalSkillMaxLv: return crystalSkillMaxLv;
            case iSkillName: return skillName;
            case iEffect01Id: return effect01Id;
            case iEffect01Target: return effect01Target;
            case iEffect02Id: return effect02Id;
            case iEffect02Target: return effect02Target;
            case iEffect03Id: return effect03Id;
            case iEffect03Target: return effect03Target;
            case iEffect04Id: return effect04Id;
            case iEffect04Target: return effect04Target;
            case iShaderOff: return shaderOff;
            case iSkillIcon: return skillIcon;
            case iSkillDesc: return skillDesc;
            // Any index outside 0 to 13 returns null.
            default: return null;
        }
    }

    /// <summary>
    /// other must not be null; all fourteen properties are overwritten.
    /// </summary>
    public void CopyTo(CrystalSkillInfo other)
    {
        other.crystalSkillId = this.crystalSkillId;
        other.crystalSkillMaxLv = this.crystalSkillMaxLv;
        other.skillName = this.skillName;
        other.effect01Id = this.effect01Id;
        other.effect01Target = this.effect01Target;
        other.effect02Id = this.effect02Id;
        other.effect02Target = this.effect02Target;
        other.effect03Id = this.effect03Id;
        other.effect03Target = this.effect03Target;
        other.effect04Id = this.effect04Id;
        other.effect04Target = this.effect04Target;
        other.shaderOff = this.shaderOff;
        other.skillIcon = this.skillIcon;
        other.skillDesc = this.skillDesc;
    }
}
