/*
 * Holds one row of two integer costs read from a CSV record, and lets callers fetch either cost by
 * column number or copy both onto another row. ReadData, the i-constants and GetValueAtIndex all
 * use the same numbering: column 0 is customCostFirst and column 1 is customCost.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class GuildMarkCustom
{
    
    [SerializeField]
    private int _customCostFirst;
    
    [SerializeField]
    private int _customCost;
    
    /// <summary>
    /// These column numbers must stay in step with the reads in ReadData and the cases in
    /// GetValueAtIndex, or lookups by column read the wrong cost.
    /// </summary>
    public const byte iCustomCostFirst = 0;
    
    public const byte iCustomCost = 1;
    
    public GuildMarkCustom()
    {
    }
    
    public int customCostFirst
    {
        get
        {
            return _customCostFirst;
        }
        set
        {
            _customCostFirst = value;
        }
    }
    
    public int customCost
    {
        get
        {
            return _customCost;
        }
        set
        {
            _customCost = value;
        }
    }
    
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns before any field is set, so a new instance
        // keeps both costs at zero.
        if (reader == null || reader.IsRecordEmpty())
        {
            return;
        }
        this.customCostFirst = reader.GetField<int>(0);
        this.customCost = reader.GetField<int>(1);
    }
    
    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case 0:
                return this.customCostFirst;
            case 1:
                return this.customCost;
            default:
                // Any column number other than 0 or 1 yields null.
                return null;
        }
    }
    
    public void CopyTo(GuildMarkCustom other)
    {
        other.customCostFirst = this.customCostFirst;
        other.customCost = this.customCost;
    }
}
