/*
 * Holds a single maxCount value read from column 0 of a CSV record, exposed by index through
 * GetValueAtIndex and copied by CopyTo.
 */
using System;
using UnityEngine;

[Serializable]
public class NightmareDungeonStamina {
    public const byte iMaxCount = 0;

    [SerializeField]
    int _maxCount;

    public int maxCount {
        get { return _maxCount; }
        set { _maxCount = value; }
    }

    public void ReadData(CsvHelper.CsvReader reader) {
        if (reader == null)
            return;
        if (reader.IsRecordEmpty())
            return;

        maxCount = reader.GetField<int>(0);
    }

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:
				return maxCount;
		}
		// Only index 0 maps to a field; anything else gives null.
		return null;
	}
	
	public void CopyTo(NightmareDungeonStamina other)
	{
		other.maxCount = maxCount; 
	}
}
