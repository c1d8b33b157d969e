/*
 * Holds one table row, a byte type and an int dgId; ReadData fills it from a CSV record,
 * GetValueAtIndex reads it back by the column numbers in iType and iDgId, and CopyTo duplicates
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterFirstTurn {
    public const byte iType = 0;
    public const byte iDgId = 1;

    [SerializeField]
    byte _type;
    [SerializeField]
    int _dgId;

    public byte type {
        get { return _type; }
        set { _type = value; }
    }
    public int dgId {
        get { return _dgId; }
        set { _dgId = value; }
    }

    public void ReadData(CsvHelper.CsvReader reader) {
        // A null reader or an empty record leaves the existing values untouched.
        if (reader == null)
            return;
        if (reader.IsRecordEmpty())
            return;

        type = reader.GetField<byte>(0);
        dgId = DataFunc.ConvertHexU32(reader.GetField(1));
    }

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:
				return type;
			case 1:
				return dgId;
		}
		return null;
	}
	
	public void CopyTo(MonsterFirstTurn other)
	{
		other.type = type; 
		other.dgId = dgId; 
	}
}
