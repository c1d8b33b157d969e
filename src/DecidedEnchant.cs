/*
 * Holds one row that pairs an equipment grade and an enchant level with an expected gold amount.
 * ReadData, GetValueAtIndex and CopyTo all use the three i-prefixed column positions.
 */
using System;
using UnityEngine;

[Serializable]
public class DecidedEnchant
{
    public const byte iEquipGrade = 0;
    public const byte iEquipEnchant = 1;
    public const byte iExpectedGold = 2;

    [SerializeField]
    private byte _equipGrade;
    public byte equipGrade { get { return _equipGrade; } set { _equipGrade = value; } }

    [SerializeField]
    private byte _equipEnchant;
    public byte equipEnchant { get { return _equipEnchant; } set { _equipEnchant = value; } }

    [SerializeField]
    private int _expectedGold;
    public int expectedGold { get { return _expectedGold; } set { _expectedGold = value; } }

    public void ReadData(CsvHelper.CsvReader reader)
    {
        // A null reader or an empty record leaves all three values unchanged.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // No column here goes through DataFunc.ConvertHexU32: grade and enchant are byte reads and
        // gold is an int read.
        equipGrade = reader.GetField<byte>(iEquipGrade);
        equipEnchant = reader.GetField<byte>(iEquipEnchant);
        expectedGold = reader.GetField<int>(iExpectedGold);

    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iEquipGrade: return equipGrade;
            case iEquipEnchant: return equipEnchant;
            case iExpectedGold: return expectedGold;

            // Index 3 or above returns null.
            default: return null;
        }
    }

    /// <summary>
    /// other must not be null; all three properties are overwritten.
    /// </summary>
    public void CopyTo(DecidedEnchant other)
    {

        other.equipGrade = this.equipGrade;
        other.equipEnchant = this.equipEnchant;
        other.expectedGold = this.expectedGold;
    }
}
