/*
 * One row of the item type table, pairing an item id with a type and a float value. It is filled
 * from a CSV record by ReadData and read back by column through GetValueAtIndex. The Field enum
 * names the id column.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class ItemType
{
    /// <summary>
    /// Column numbers for GetDataWithValue by name.
    /// </summary>
    public enum Field
    {
        /// <summary>
        /// Evaluates to column 0, where itemid is read.
        /// </summary>
        Id = iItemid,
    }

    public const byte iItemid = 0;   public const byte iType = 1;   public const byte iValue = 2;

    [SerializeField]
    private int _itemid;   [SerializeField]
    private int _type;   [SerializeField]
    private float _value;
    
    public int itemid { get { return _itemid; } set { _itemid = value; } }    public int type { get { return _type; } set { _type = value; } }    public float value { get { return _value; } set { _value = value; } }
    
    /// <summary>
    /// Returns with values unchanged when the reader is null or the record is empty.
    /// </summary>
    public void ReadData( CsvReader reader )
    {
        if( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        // Only itemid goes through DataFunc.ConvertHexU32; value is the only float column.
        itemid = DataFunc.ConvertHexU32(reader.GetField(iItemid));        type = (int)reader.GetField<int>(iType);        value = (float)reader.GetField<float>(iValue);
    }
	
	public object GetValueAtIndex( int index )
	{
		switch( index )
		{
			case iItemid : return itemid;            case iType : return type;            case iValue : return value;
			// Indexes other than 0 to 2 give null.
			default : return null;
		}
	}
	
	public void CopyTo( ItemType other )
	{
		other.itemid = itemid;		other.type = type;		other.value = value;	
	}
}
