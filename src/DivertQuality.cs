/*
 * Holds one row mapping a byte divert quality to a byte result quality, read from CSV columns 0
 * and 1, fetched by column number and copied field by field. DivertQualityManager stores these
 * rows and searches them through GetValueAtIndex by comparing ToString forms. Searching field 0
 * for 3, for example, returns the first row whose divertQuality is 3.
 */
using CsvHelper;
using System;
using UnityEngine;

[Serializable]
public class DivertQuality
{ 	// 0: 분류 유형, 1: 출력 분류 유형

    public const byte iiDivertQuality = 0;
    public const byte iDivertResultQuality = 1;

    [SerializeField] byte _divertQuality;
    [SerializeField] byte _divertResultQuality;

    public byte divertQuality       { get { return _divertQuality;  } set { _divertQuality = value; } }
    public byte divertResultQuality       { get { return _divertResultQuality;  } set { _divertResultQuality = value; } }


    public void ReadData(CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty())
            return;

        this.divertQuality = reader.GetField<byte>(0);
        this.divertResultQuality = reader.GetField<byte>(1);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case iiDivertQuality: return this.divertQuality;
            case iDivertResultQuality: return this.divertResultQuality;
        }

        // Any index besides 0 and 1 yields null.
        return null;
    }

    public void CopyTo(DivertQuality other)
    {
        other.divertQuality = this.divertQuality;
        other.divertResultQuality = this.divertResultQuality;
    }

}
