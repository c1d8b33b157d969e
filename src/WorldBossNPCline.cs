/*
 * Holds one row of the world boss NPC line table. ReadData fills its nine fields from a CSV record
 * by the column constants. GetValueAtIndex returns a field by the same numbers for
 * WorldBossNPClineManager's searches, and CopyTo duplicates a row.
 */
using UnityEngine;

using CsvHelper;

[System.Serializable]
public class WorldBossNPCline
{
    /// <summary>
    /// Column positions 0 to 8. The CSV must supply its columns in this order, and a manager's
    /// fieldNo refers to the same column.
    /// </summary>
    public const byte iLineId = 0;
    public const byte iWorldType = 1;
    public const byte iNpcType = 2;
    public const byte iLineOrder = 3;
    public const byte iName = 4;
    public const byte iLine = 5;
    public const byte iNpcPhoto = 6;
    public const byte iScenarioVoice = 7;
    public const byte iScenarioVoiceJp = 8;

    //--------------------------------------
    [SerializeField]
    private int _lineId;
    [SerializeField]
    private int _worldType;
    [SerializeField]
    private int _npcType;
    [SerializeField]
    private int _lineOrder;
    [SerializeField]
    private string _name;
    [SerializeField]
    private string _line;
    [SerializeField]
    private string _npcPhoto;
    [SerializeField]
    private string _scenarioVoice;
    [SerializeField]
    private string _scenarioVoiceJp;

    //--------------------------------------
    public int lineId { get { return _lineId; } set { _lineId = value; } }
    public int worldType { get { return _worldType; } set { _worldType = value; } }
    public int npcType { get { return _npcType; } set { _npcType = value; } }
    public int lineOrder { get { return _lineOrder; } set { _lineOrder = value; } }
    public string name { get { return _name; } set { _name = value; } }
    public string line { get { return _line; } set { _line = value; } }
    public string npcPhoto { get { return _npcPhoto; } set { _npcPhoto = value; } }
    public string scenarioVoice { get { return _scenarioVoice; } set { _scenarioVoice = value; } }
    public string scenarioVoiceJp { get { return _scenarioVoiceJp; } set { _scenarioVoiceJp = value; } }


    //--------------------------------------
    public void ReadData(CsvReader reader)
    {
        // With no reader or an empty record nothing is assigned, so prior values remain.
        if(reader == null || reader.IsRecordEmpty()){ return; }

        // lineId is converted from its raw text by DataFunc.ConvertHexU32, and
        // WorldBossNPClineManager.GetData matches against it.
        lineId = DataFunc.ConvertHexU32(reader.GetField(iLineId));
        worldType = reader.GetField<int>(iWorldType);
        npcType = reader.GetField<int>(iNpcType);
        lineOrder = reader.GetField<int>(iLineOrder);
        // The five text columns from here on are stored exactly as read, with no conversion.
        name = reader.GetField<string>(iName);
        line = reader.GetField<string>(iLine);
        npcPhoto = reader.GetField<string>(iNpcPhoto);
        scenarioVoice = reader.GetField<string>(iScenarioVoice);
        scenarioVoiceJp = reader.GetField<string>(iScenarioVoiceJp);
    }

    /// <summary>
    /// Indexes 0 to 3 return boxed ints and 4 to 8 return strings; any other index returns null.
    /// </summary>
    public object GetValueAtIndex(int index)
    {
        switch(index)
        {
            case iLineId: return lineId;
            case iWorldType: return worldType;
            case iNpcType: return npcType;
            case iLineOrder: return lineOrder;
            case iName: return name;
            case iLine: return line;
            case iNpcPhoto: return npcPhoto;
            case iScenarioVoice: return scenarioVoice;
            case iScenarioVoiceJp: return scenarioVoiceJp;

            default: return null;
        }
    }

    /// <summary>
    /// Overwrites all nine fields of other, which must be non-null. The strings are shared by
    /// reference.
    /// </summary>
    public void CopyTo(WorldBossNPCline other)
    {
        other.lineId = lineId;
        other.worldType = worldType;
        other.npcType = npcType;
        other.lineOrder = lineOrder;
        other.name = name;
        other.line = line;
        other.npcPhoto = npcPhoto;
        other.scenarioVoice = scenarioVoice;
        other.scenarioVoiceJp = scenarioVoiceJp;
    }
}
