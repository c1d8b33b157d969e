/*
 * Holds one row with an effect id and two value/factor pairs of floats, read from a CSV record.
 * ReadData takes the id from column 0 through DataFunc.ConvertHexU32 and the four floats from
 * columns 1–4. GetValueAtIndex returns the same columns by number, and
 * GuildSkillDataManager.GetData finds rows by comparing guildSkillEffectId.
 */
using System;
using UnityEngine;
using CsvHelper;

[Serializable]
public class GuildSkillData
{
    
    [SerializeField]
    private int _guildSkillEffectId;
    
    [SerializeField]
    private float _value01;
    
    [SerializeField]
    private float _value01Factor;
    
    [SerializeField]
    private float _value02;
    
    [SerializeField]
    private float _value02Factor;
    
    /// <summary>
    /// Column numbers 0–4, kept in step with ReadData and GetValueAtIndex.
    /// </summary>
    public const byte iGuildSkillEffectId = 0;
    
    public const byte iValue01 = 1;
    
    public const byte iValue01Factor = 2;
    
    public const byte iValue02 = 3;
    
    public const byte iValue02Factor = 4;
    
    public GuildSkillData()
    {
    }
    
    public int guildSkillEffectId
    {
        get
        {
            return _guildSkillEffectId;
        }
        set
        {
            _guildSkillEffectId = value;
        }
    }
    
    public float value01
    {
        get
        {
            return _value01;
        }
        set
        {
            _value01 = value;
        }
    }
    
    public float value01Factor
    {
        get
        {
            return _value01Factor;
        }
        set
        {
            _value01Factor = value;
        }
    }
    
    public float value02
    {
        get
        {
            return _value02;
        }
        set
        {
            _value02 = value;
        }
    }
    
    public float value02Factor
    {
        get
        {
            return _value02Factor;
        }
        set
        {
            _value02Factor = value;
        }
    }
    
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns early, leaving the id and all four floats as
        // they were.
        if (reader == null || reader.IsRecordEmpty())
        {
            return;
        }
        // The id is converted from raw cell text by DataFunc.ConvertHexU32, not by GetField<int>.
        this.guildSkillEffectId = DataFunc.ConvertHexU32(reader.GetField(0));
        // A non-numeric float cell makes GetField throw after guildSkillEffectId has already been
        // set.
        this.value01 = reader.GetField<float>(1);
        this.value01Factor = reader.GetField<float>(2);
        this.value02 = reader.GetField<float>(3);
        this.value02Factor = reader.GetField<float>(4);
    }
    
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return this.guildSkillEffectId;
            case 1:
                return this.value01;
            case 2:
                return this.value01Factor;
            case 3:
                return this.value02;
            case 4:
                return this.value02Factor;
            default:
                // Column numbers above 4 or below 0 give null.
                return null;
        }
    }
    
    public void CopyTo(GuildSkillData other)
    {
        // other must not be null. All five fields are overwritten.
        other.guildSkillEffectId = this.guildSkillEffectId;
        other.value01 = this.value01;
        other.value01Factor = this.value01Factor;
        other.value02 = this.value02;
        other.value02Factor = this.value02Factor;
    }
}
