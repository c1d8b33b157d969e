/*
 * Holds one row of the divert cost table: a byte grade, an item id and an int cost, read from CSV,
 * fetched by column number and copied field by field. DivertCostManager keeps these rows in a
 * serialized array. Its lookups call GetValueAtIndex and pick the first row whose value's ToString
 * equals the searched value's ToString.
 */
using CsvHelper;
using System;
using UnityEngine;

[Serializable]
public class DivertCost
{ 	// 0: 분류, 1: 분류 비용 아이템, 2: 분류 비용

    public const byte iGrade = 0;
    public const byte iDivertCostItem = 1;
    public const byte iiDivertCost = 2;

    [SerializeField] byte _grade;
    [SerializeField] int _divertCostItem;
    [SerializeField] int _divertCost;

    public byte grade       { get { return _grade;  } set { _grade = value; } }
    public int divertCostItem       { get { return _divertCostItem;  } set { _divertCostItem = value; } }
    public int divertCost       { get { return _divertCost;  } set { _divertCost = value; } }


    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty())
            return;

        this.grade = reader.GetField<byte>(0);
        // The item id goes through DataFunc.ConvertHexU32, while the cost column beside it uses
        // CsvHelper's ordinary int conversion.
        this.divertCostItem = DataFunc.ConvertHexU32(reader.GetField(1));
        this.divertCost = reader.GetField<int>(2);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iGrade: return this.grade;
            case iDivertCostItem: return this.divertCostItem;
            case iiDivertCost: return this.divertCost;
        }

        // Indices other than 0–2 return null.
        return null;
    }

    public void CopyTo(DivertCost other)
    {
        other.grade = this.grade;
        other.divertCostItem = this.divertCostItem;
        other.divertCost = this.divertCost;
    }

}
