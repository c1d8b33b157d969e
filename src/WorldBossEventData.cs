/*
 * Holds one world boss event row. ReadData fills its twelve fields from a CSV record by the column
 * constants. GetValueAtIndex returns a field by the same number, so WorldBossEventDataManager can
 * search any column, and CopyTo duplicates a row. Three id-like fields pass their raw text through
 * DataFunc.ConvertHexU32, while the rest use typed CsvHelper reads.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class WorldBossEventData
{
    /// <summary>
    /// Column positions 0 to 11. Reading, generic lookup and a manager's fieldNo all use these
    /// numbers, so the CSV column order must follow them.
    /// </summary>
    public const byte iEventId = 0;
    public const byte iWorldType = 1;
    public const byte iNpclineId = 2;
    public const byte iCategory = 3;
    public const byte iWeight = 4;
    public const byte iHoldingtime = 5;
    public const byte iEventLimit = 6;
    public const byte iItemCategory = 7;
    public const byte iItemId = 8;
    public const byte iMinCount = 9;
    public const byte iMaxCount = 10;
    public const byte iEventType = 11;

    //--------------------------------------
    [SerializeField]
    private int _eventId;
    [SerializeField]
    private int _worldType;
    [SerializeField]
    private int _npclineId;
    [SerializeField]
    private int _category;
    [SerializeField]
    private int _weight;
    /// <summary>
    /// Kept as the raw CSV text; nothing here parses it.
    /// </summary>
    [SerializeField]
    private string _holdingtime;
    /// <summary>
    /// eventLimit and itemCategory are bytes, so their CSV values must lie in 0 to 255 to convert.
    /// </summary>
    [SerializeField]
    private byte _eventLimit;
    [SerializeField]
    private byte _itemCategory;
    [SerializeField]
    private int _itemId;
    [SerializeField]
    private int _minCount;
    [SerializeField]
    private int _maxCount;
    [SerializeField]
    private int _eventType;

    //--------------------------------------
    public int eventId { get { return _eventId; } set { _eventId = value; } }
    public int worldType { get { return _worldType; } set { _worldType = value; } }
    public int npclineId { get { return _npclineId; } set { _npclineId = value; } }
    public int category { get { return _category; } set { _category = value; } }
    public int weight { get { return _weight; } set { _weight = value; } }
    public string holdingtime { get { return _holdingtime; } set { _holdingtime = value; } }
    public byte eventLimit { get { return _eventLimit; } set { _eventLimit = value; } }
    public byte itemCategory { get { return _itemCategory; } set { _itemCategory = value; } }
    public int itemId { get { return _itemId; } set { _itemId = value; } }
    public int minCount { get { return _minCount; } set { _minCount = value; } }
    public int maxCount { get { return _maxCount; } set { _maxCount = value; } }
    public int eventType { get { return _eventType; } set { _eventType = value; } }


    //--------------------------------------
    public void ReadData(CsvReader reader)
    {
        // Returns before touching any field when there is no reader or the record is empty, so
        // earlier values survive.
        if(reader == null || reader.IsRecordEmpty()){ return; }

        // eventId is the value WorldBossEventDataManager.GetData compares against.
        eventId = DataFunc.ConvertHexU32(reader.GetField(iEventId));
        worldType = reader.GetField<int>(iWorldType);
        // npclineId and, below, itemId use the same DataFunc.ConvertHexU32 conversion as eventId
        // rather than GetField<int>.
        npclineId = DataFunc.ConvertHexU32(reader.GetField(iNpclineId));
        category = reader.GetField<int>(iCategory);
        weight = reader.GetField<int>(iWeight);
        holdingtime = reader.GetField<string>(iHoldingtime);
        eventLimit = reader.GetField<byte>(iEventLimit);
        itemCategory = reader.GetField<byte>(iItemCategory);
        itemId = DataFunc.ConvertHexU32(reader.GetField(iItemId));
        minCount = reader.GetField<int>(iMinCount);
        maxCount = reader.GetField<int>(iMaxCount);
        eventType = reader.GetField<int>(iEventType);
    }

    /// <summary>
    /// Index 5 returns a string, indexes 6 and 7 a boxed byte, and the others a boxed int. Any
    /// index outside 0 to 11 returns null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch(index)
        {
            case iEventId: return eventId;
            case iWorldType: return worldType;
            case iNpclineId: return npclineId;
            case iCategory: return category;
            case iWeight: return weight;
            case iHoldingtime: return holdingtime;
            case iEventLimit: return eventLimit;
            case iItemCategory: return itemCategory;
            case iItemId: return itemId;
            case iMinCount: return minCount;
            case iMaxCount: return maxCount;
            case iEventType: return eventType;

            default: return null;
        }
    }

    /// <summary>
    /// Copies all twelve fields into other, which must be non-null. The holdingtime string is
    /// shared by reference, not duplicated.
    /// </summary>
    public void CopyTo(WorldBossEventData other)
    {
        other.eventId = eventId;
        other.worldType = worldType;
        other.npclineId = npclineId;
        other.category = category;
        other.weight = weight;
        other.holdingtime = holdingtime;
        other.eventLimit = eventLimit;
        other.itemCategory = itemCategory;
        other.itemId = itemId;
        other.minCount = minCount;
        other.maxCount = maxCount;
        other.eventType = eventType;
    }
}
