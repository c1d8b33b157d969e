/* ==========================================================
 * 데이터 테이블 Class
 * 레이드 소모량
 * ==========================================================
 */

using UnityEngine;
using System.Xml.Serialization;
using CsvHelper;
using System;

/// <summary>
/// Describes one raid cost row with three byte columns, filled from a CSV record by position and
/// readable by column number. RaidcostManager_CN derives from RaidcostManager and adds no members.
/// </summary>
[System.Serializable]
public class Raidcost
{
    public const byte iCount = 0;
    public const byte iKeyCost = 1;
    public const byte iCashCost = 2;

    //system byte
    [SerializeField]
    private byte _count;
    //system byte
    [SerializeField]
    private byte _keyCost;
    //system byte
    [SerializeField]
    private byte _cashCost;

    public byte count
    {
        get { return _count; }
        set { _count = value; }
    }

    public byte keyCost
    {
        get { return _keyCost; }
        set { _keyCost = value; }
    }

    public byte cashCost
    {
        get { return _cashCost; }
        set { _cashCost = value; }
    }


    public void ReadData(CsvReader reader)
    {
        if (reader == null) return;
        // An empty record returns early and leaves all three values unchanged.
        if (reader.IsRecordEmpty()) return;

        // All three columns are bytes, so each cell must be a whole number from 0 to 255.
        count = reader.GetField<byte>(0);
        keyCost = reader.GetField<byte>(1);
        cashCost = reader.GetField<byte>(2);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            // Values come back as boxed bytes, so unboxing them directly as int throws; convert
            // them instead.
            case (int)Raidcost.iCount: return count;
            case (int)Raidcost.iKeyCost: return keyCost;
            case (int)Raidcost.iCashCost: return cashCost;
            default: return null;
        }
    }
    
    public void CopyTo(Raidcost other)
    {
        other.count = this.count;
        other.keyCost = this.keyCost;
        other.cashCost = this.cashCost;
    }
    
}

public class RaidcostManager_CN : RaidcostManager
{
}
