/*
 * Holds one row of the trophy table. ReadData fills the fields from the current CSV record by
 * fixed column position. GetValueAtIndex returns a field by that same position, which lets the
 * managers search any column generically, and CopyTo duplicates a row field by field. The
 * i-constants tie these together, so a CSV column number, a switch case and a manager's fieldNo
 * argument all mean the same column.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class TrophyTable
{
    /// <summary>
    /// Column positions in the CSV record. ReadData and GetValueAtIndex both key on these numbers,
    /// so if the source columns change order, only these values need renumbering.
    /// </summary>
    public const byte iTrophyId = 0;
    public const byte iTrophyContents = 1;
    public const byte iTrophyGrade = 2;
    public const byte iTrophyType = 3;
    public const byte iOrder = 4;
    public const byte iResourceValue01 = 5;
    public const byte iResourceValue02 = 6;
    public const byte iTrophyIcon = 7;
    public const byte iTrophyName = 8;
    public const byte iTrophyDesc = 9;

    //--------------------------------------
    [SerializeField]
    private int _trophyId;
    /// <summary>
    /// Stored as a byte, so the CSV value must lie in 0 to 255 for GetField&lt;byte&gt; to convert
    /// it; the same holds for trophyGrade.
    /// </summary>
    [SerializeField]
    private byte _trophyContents;
    [SerializeField]
    private byte _trophyGrade;
    [SerializeField]
    private int _trophyType;
    [SerializeField]
    private int _order;
    [SerializeField]
    private int _resourceValue01;
    [SerializeField]
    private int _resourceValue02;
    [SerializeField]
    private string _trophyIcon;
    [SerializeField]
    private string _trophyName;
    [SerializeField]
    private string _trophyDesc;

    //--------------------------------------
    public int trophyId { get { return _trophyId; } set { _trophyId = value; } }
    public byte trophyContents { get { return _trophyContents; } set { _trophyContents = value; } }
    public byte trophyGrade { get { return _trophyGrade; } set { _trophyGrade = value; } }
    public int trophyType { get { return _trophyType; } set { _trophyType = value; } }
    public int order { get { return _order; } set { _order = value; } }
    public int resourceValue01 { get { return _resourceValue01; } set { _resourceValue01 = value; } }
    public int resourceValue02 { get { return _resourceValue02; } set { _resourceValue02 = value; } }
    public string trophyIcon { get { return _trophyIcon; } set { _trophyIcon = value; } }
    public string trophyName { get { return _trophyName; } set { _trophyName = value; } }
    public string trophyDesc { get { return _trophyDesc; } set { _trophyDesc = value; } }


    //--------------------------------------
    public void ReadData(CsvReader reader)
    {
        // A null reader or an empty record returns before any assignment, so a fresh instance
        // keeps its defaults of 0 and null instead of throwing.
        if(reader == null || reader.IsRecordEmpty()){ return; }

        // The id is not a typed int read: the raw field text goes through DataFunc.ConvertHexU32.
        // That result is what TrophyTableManager.GetData compares ids against.
        trophyId = DataFunc.ConvertHexU32(reader.GetField(iTrophyId));
        trophyContents = reader.GetField<byte>(iTrophyContents);
        trophyGrade = reader.GetField<byte>(iTrophyGrade);
        trophyType = reader.GetField<int>(iTrophyType);
        order = reader.GetField<int>(iOrder);
        resourceValue01 = reader.GetField<int>(iResourceValue01);
        resourceValue02 = reader.GetField<int>(iResourceValue02);
        trophyIcon = reader.GetField<string>(iTrophyIcon);
        trophyName = reader.GetField<string>(iTrophyName);
        trophyDesc = reader.GetField<string>(iTrophyDesc);
    }

    /// <summary>
    /// Returns the field for a column constant, boxed as its own type, so index 1 yields a byte
    /// rather than an int; any other index returns null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch(index)
        {
            case iTrophyId: return trophyId;
            case iTrophyContents: return trophyContents;
            case iTrophyGrade: return trophyGrade;
            case iTrophyType: return trophyType;
            case iOrder: return order;
            case iResourceValue01: return resourceValue01;
            case iResourceValue02: return resourceValue02;
            case iTrophyIcon: return trophyIcon;
            case iTrophyName: return trophyName;
            case iTrophyDesc: return trophyDesc;

            default: return null;
        }
    }

    /// <summary>
    /// Overwrites every field of other with this row's values, and other must be non-null. The
    /// string fields are shared by reference.
    /// </summary>
    public void CopyTo(TrophyTable other)
    {
        other.trophyId = trophyId;
        other.trophyContents = trophyContents;
        other.trophyGrade = trophyGrade;
        other.trophyType = trophyType;
        other.order = order;
        other.resourceValue01 = resourceValue01;
        other.resourceValue02 = resourceValue02;
        other.trophyIcon = trophyIcon;
        other.trophyName = trophyName;
        other.trophyDesc = trophyDesc;
    }
}
