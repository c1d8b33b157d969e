/*
 * Holds one boss-table row of nine columns read from a CSV record: three bytes, three ints and
 * three floats. ReadData reads columns 0 to 8 in the order of the i-constants. Bytes and floats
 * come through CsvHelper's typed GetField, while the three int columns pass their raw cell text to
 * DataFunc.ConvertHexU32. GetValueAtIndex returns the same columns boxed by number, and CopyTo
 * copies all nine onto another row.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class GuildRaidBossTable
{
    
    [SerializeField]
    private byte _spawnGroupId;
    
    [SerializeField]
    private byte _spawnNum;
    
    [SerializeField]
    private int _monsterId;
    
    [SerializeField]
    private int _skillId;
    
    [SerializeField]
    private byte _spawnCount;
    
    [SerializeField]
    private float _clearScore;
    
    [SerializeField]
    private float _spawnScale;
    
    [SerializeField]
    private int _stringId;
    
    [SerializeField]
    private float _camaraScale;
    
    /// <summary>
    /// Column numbers 0 to 8. Each must match its read in ReadData and its case in GetValueAtIndex,
    /// or generic lookups by column read the wrong field.
    /// </summary>
    public const byte iSpawnGroupId = 0;
    
    public const byte iSpawnNum = 1;
    
    public const byte iMonsterId = 2;
    
    public const byte iSkillId = 3;
    
    public const byte iSpawnCount = 4;
    
    public const byte iClearScore = 5;
    
    public const byte iSpawnScale = 6;
    
    public const byte iStringId = 7;
    
    public const byte iCamaraScale = 8;
    
    public GuildRaidBossTable()
    {
    }
    
    public byte spawnGroupId
    {
        get
        {
            return _spawnGroupId;
        }
        set
        {
            _spawnGroupId = value;
        }
    }
    
    public byte spawnNum
    {
        get
        {
            return _spawnNum;
        }
        set
        {
            _spawnNum = value;
        }
    }
    
    public int monsterId
    {
        get
        {
            return _monsterId;
        }
        set
        {
            _monsterId = value;
        }
    }
    
    public int skillId
    {
        get
        {
            return _skillId;
        }
        set
        {
            _skillId = value;
        }
    }
    
    public byte spawnCount
    {
        get
        {
            return _spawnCount;
        }
        set
        {
            _spawnCount = value;
        }
    }
    
    public float clearScore
    {
        get
        {
            return _clearScore;
        }
        set
        {
            _clearScore = value;
        }
    }
    
    public float spawnScale
    {
        get
        {
            return _spawnScale;
        }
        set
        {
            _spawnScale = value;
        }
    }
    
    public int stringId
    {
        get
        {
            return _stringId;
        }
        set
        {
            _stringId = value;
        }
    }
    
    public float camaraScale
    {
        get
        {
            return _camaraScale;
        }
        set
        {
            _camaraScale = value;
        }
    }
    
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns before any field is touched.
        if (reader == null || reader.IsRecordEmpty())
        {
            return;
        }
        // GetField<byte> throws when a cell is not a number or lies outside 0–255. Fields read
        // earlier in this method keep their new values.
        this.spawnGroupId = reader.GetField<byte>(0);
        this.spawnNum = reader.GetField<byte>(1);
        // monsterId, skillId and stringId take the raw cell text through DataFunc.ConvertHexU32
        // instead of a typed GetField, so they are not parsed the way the byte and float columns
        // are.
        this.monsterId = DataFunc.ConvertHexU32(reader.GetField(2));
        this.skillId = DataFunc.ConvertHexU32(reader.GetField(3));
        this.spawnCount = reader.GetField<byte>(4);
        // clearScore, spawnScale and camaraScale use CsvHelper's float conversion. A non-numeric
        // cell throws.
        this.clearScore = reader.GetField<float>(5);
        this.spawnScale = reader.GetField<float>(6);
        this.stringId = DataFunc.ConvertHexU32(reader.GetField(7));
        this.camaraScale = reader.GetField<float>(8);
    }
    
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                // Values come back boxed with their own types. A spawnGroupId of 3 returns a boxed
                // byte, whose text is "3" when a manager compares it as a string.
                return this.spawnGroupId;
            case 1:
                return this.spawnNum;
            case 2:
                return this.monsterId;
            case 3:
                return this.skillId;
            case 4:
                return this.spawnCount;
            case 5:
                return this.clearScore;
            case 6:
                return this.spawnScale;
            case 7:
                return this.stringId;
            case 8:
                return this.camaraScale;
            default:
                // Numbers outside 0–8 give null.
                return null;
        }
    }
    
    public void CopyTo(GuildRaidBossTable other)
    {
        // other must not be null. Every one of its fields is overwritten, with nothing merged.
        other.spawnGroupId = this.spawnGroupId;
        other.spawnNum = this.spawnNum;
        other.monsterId = this.monsterId;
        other.skillId = this.skillId;
        other.spawnCount = this.spawnCount;
        other.clearScore = this.clearScore;
        other.spawnScale = this.spawnScale;
        other.stringId = this.stringId;
        other.camaraScale = this.camaraScale;
    }
}
