/*
 * One row of the item table: id, name, description and image column. ReadData fills it from a CSV
 * record, GetValueAtIndex returns a column by index, and CopyTo copies the row into another
 * instance. The Field enum gives the id column a name for callers.
 */
using UnityEngine;
using System;
using CsvHelper;

[Serializable]
public class Item
{
    /// <summary>
    /// Column numbers for GetDataWithValue by name.
    /// </summary>
    public enum Field
    {
        /// <summary>
        /// Casting gives 0, the same index that ReadData and GetValueAtIndex use for itemid.
        /// </summary>
        Id = iItemid,
    }

    /// <summary>
    /// CSV positions 0 to 3, also the keys accepted by GetValueAtIndex.
    /// </summary>
    public const byte iItemid = 0;   public const byte iName = 1;   public const byte iDesc = 2;   public const byte iItemImage = 3;

    [SerializeField]
    private int _itemid;   [SerializeField]
    private string _name;   [SerializeField]
    private string _desc;   [SerializeField]
    private string _itemImage;
    
    public int itemid { get { return _itemid; } set { _itemid = value; } }    public string name { get { return _name; } set { _name = value; } }    public string desc { get { return _desc; } set { _desc = value; } }    public string itemImage { get { return _itemImage; } set { _itemImage = value; } }
    
    public void ReadData( CsvReader reader )
    {
        if( reader == null || reader.IsRecordEmpty() )
        {
            return;
        }

        // itemid is converted from raw text with DataFunc.ConvertHexU32; the three text columns
        // are read as strings.
        itemid = DataFunc.ConvertHexU32(reader.GetField(iItemid));        name = (string)reader.GetField<string>(iName);        desc = (string)reader.GetField<string>(iDesc);        itemImage = (string)reader.GetField<string>(iItemImage);
    }
	
	public object GetValueAtIndex( int index )
	{
		switch( index )
		{
			case iItemid : return itemid;            case iName : return name;            case iDesc : return desc;            case iItemImage : return itemImage;
			// Any other index returns null.
			default : return null;
		}
	}
	
	public void CopyTo( Item other )
	{
		other.itemid = itemid;		other.name = name;		other.desc = desc;		other.itemImage = itemImage;	
	}
}
