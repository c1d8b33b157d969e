/*
 * Holds one CSV row that pairs a guild level with a member limit, both stored as bytes. Column 0
 * is guildLv and column 1 is memberLimit, in ReadData, in GetValueAtIndex and in the i-constants
 * alike.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class GuildMemberLimit
{
    
    [SerializeField]
    private byte _guildLv;
    
    [SerializeField]
    private byte _memberLimit;
    
    public const byte iGuildLv = 0;
    
    public const byte iMemberLimit = 1;
    
    public GuildMemberLimit()
    {
    }
    
    public byte guildLv
    {
        get
        {
            return _guildLv;
        }
        set
        {
            _guildLv = value;
        }
    }
    
    public byte memberLimit
    {
        get
        {
            return _memberLimit;
        }
        set
        {
            _memberLimit = value;
        }
    }
    
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record leaves both fields unchanged.
        if (reader == null || reader.IsRecordEmpty())
        {
            return;
        }
        // Each cell must convert to a byte. A cell such as 300 makes GetField throw, and if that
        // happens in column 1, guildLv has already been set.
        this.guildLv = reader.GetField<byte>(0);
        this.memberLimit = reader.GetField<byte>(1);
    }
    
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return this.guildLv;
            case 1:
                return this.memberLimit;
            default:
                // Column numbers other than 0 and 1 return null.
                return null;
        }
    }
    
    public void CopyTo(GuildMemberLimit other)
    {
        other.guildLv = this.guildLv;
        other.memberLimit = this.memberLimit;
    }
}
