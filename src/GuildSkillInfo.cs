/*
 * Holds one skill row of eleven CSV columns: an id, a name, three effect id/target pairs, a
 * shaderOff byte, an icon and a description. ReadData reads columns 0–10 in the order of the
 * i-constants. It passes the skill id and the three effect ids through DataFunc.ConvertHexU32 and
 * reads the other columns with typed GetField. GetValueAtIndex returns the same columns boxed by
 * number, and CopyTo copies all eleven onto another row.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class GuildSkillInfo
{
    
    [SerializeField]
    private int _guildSkillId;
    
    [SerializeField]
    private string _skillName;
    
    /// <summary>
    /// The effects come in three pairs at columns 2–3, 4–5 and 6–7. Each int id is followed by its
    /// byte target column.
    /// </summary>
    [SerializeField]
    private int _effect01Id;
    
    [SerializeField]
    private byte _effect01Target;
    
    [SerializeField]
    private int _effect02Id;
    
    [SerializeField]
    private byte _effect02Target;
    
    [SerializeField]
    private int _effect03Id;
    
    [SerializeField]
    private byte _effect03Target;
    
    [SerializeField]
    private byte _shaderOff;
    
    [SerializeField]
    private string _skillIcon;
    
    [SerializeField]
    private string _skillDesc;
    
    /// <summary>
    /// Column numbers 0–10. A change here must be mirrored in ReadData and GetValueAtIndex.
    /// </summary>
    public const byte iGuildSkillId = 0;
    
    public const byte iSkillName = 1;
    
    public const byte iEffect01Id = 2;
    
    public const byte iEffect01Target = 3;
    
    public const byte iEffect02Id = 4;
    
    public const byte iEffect02Target = 5;
    
    public const byte iEffect03Id = 6;
    
    public const byte iEffect03Target = 7;
    
    public const byte iShaderOff = 8;
    
    public const byte iSkillIcon = 9;
    
    public const byte iSkillDesc = 10;
    
    public GuildSkillInfo()
    {
    }
    
    public int guildSkillId
    {
        get
        {
            return _guildSkillId;
        }
        set
        {
            _guildSkillId = value;
        }
    }
    
    public string skillName
    {
        get
        {
            return _skillName;
        }
        set
        {
            _skillName = value;
        }
    }
    
    public int effect01Id
    {
        get
        {
            return _effect01Id;
        }
        set
        {
            _effect01Id = value;
        }
    }
    
    public byte effect01Target
    {
        get
        {
            return _effect01Target;
        }
        set
        {
            _effect01Target = value;
        }
    }
    
    public int effect02Id
    {
        get
        {
            return _effect02Id;
        }
        set
        {
            _effect02Id = value;
        }
    }
    
    public byte effect02Target
    {
        get
        {
            return _effect02Target;
        }
        set
        {
            _effect02Target = value;
        }
    }
    
    public int effect03Id
    {
        get
        {
            return _effect03Id;
        }
        set
        {
            _effect03Id = value;
        }
    }
    
    public byte effect03Target
    {
        get
        {
            return _effect03Target;
        }
        set
        {
            _effect03Target = value;
        }
    }
    
    public byte shaderOff
    {
        get
        {
            return _shaderOff;
        }
        set
        {
            _shaderOff = value;
        }
    }
    
    public string skillIcon
    {
        get
        {
            return _skillIcon;
        }
        set
        {
            _skillIcon = value;
        }
    }
    
    public string skillDesc
    {
        get
        {
            return _skillDesc;
        }
        set
        {
            _skillDesc = value;
        }
    }
    
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns before any field is set, so the strings stay
        // null on a new instance.
        if (reader == null || reader.IsRecordEmpty())
        {
            return;
        }
        // The skill id and each effect id go from raw cell text through DataFunc.ConvertHexU32
        // rather than GetField<int>.
        this.guildSkillId = DataFunc.ConvertHexU32(reader.GetField(0));
        this.skillName = reader.GetField<string>(1);
        this.effect01Id = DataFunc.ConvertHexU32(reader.GetField(2));
        // Target bytes must lie in 0–255. A larger cell makes GetField throw, and the columns
        // before it are already assigned.
        this.effect01Target = reader.GetField<byte>(3);
        this.effect02Id = DataFunc.ConvertHexU32(reader.GetField(4));
        this.effect02Target = reader.GetField<byte>(5);
        this.effect03Id = DataFunc.ConvertHexU32(reader.GetField(6));
        this.effect03Target = reader.GetField<byte>(7);
        // shaderOff is read as a byte like the targets, so the same 0–255 limit applies.
        this.shaderOff = reader.GetField<byte>(8);
        // skillIcon and skillDesc are taken as the cell text, unconverted.
        this.skillIcon = reader.GetField<string>(9);
        this.skillDesc = reader.GetField<string>(10);
    }
    
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return this.guildSkillId;
            case 1:
                return this.skillName;
            case 2:
                // Effect ids sit at the even numbers 2, 4 and 6, and their targets at the odd
                // numbers 3, 5 and 7.
                return this.effect01Id;
            case 3:
                return this.effect01Target;
            case 4:
                return this.effect02Id;
            case 5:
                return this.effect02Target;
            case 6:
                return this.effect03Id;
            case 7:
                return this.effect03Target;
            case 8:
                return this.shaderOff;
            case 9:
                return this.skillIcon;
            case 10:
                return this.skillDesc;
            default:
                // Numbers outside 0–10 return null.
                return null;
        }
    }
    
    public void CopyTo(GuildSkillInfo other)
    {
        // other must not be null. The strings are shared by reference, and every field is
        // overwritten.
        other.guildSkillId = this.guildSkillId;
        other.skillName = this.skillName;
        other.effect01Id = this.effect01Id;
        other.effect01Target = this.effect01Target;
        other.effect02Id = this.effect02Id;
        other.effect02Target = this.effect02Target;
        other.effect03Id = this.effect03Id;
        other.effect03Target = this.effect03Target;
        other.shaderOff = this.shaderOff;
        other.skillIcon = this.skillIcon;
        other.skillDesc = this.skillDesc;
    }
}
