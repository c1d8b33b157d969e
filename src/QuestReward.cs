/* ==========================================================
 * 데이터 테이블 Class
 * 퀘스트 보상
 * ==========================================================
 */

using UnityEngine;
using System.Xml.Serialization;
using CsvHelper;
using System;

/// <summary>
/// Describes one quest reward row of three columns. ReadData fills it from a CSV record,
/// GetValueAtIndex reads it by column number, and CopyTo copies it field by field.
/// QuestRewardManager_CN derives from QuestRewardManager and adds no members.
/// </summary>
[System.Serializable]
public class QuestReward
{
    public const byte iQuestMatchingNum = 0;
    public const byte iRewardType = 1;
    public const byte iPvpPlayPoint = 2;

    //system unsigned int
    [SerializeField]
    private int _questMatchingNum;
    //system byte
    [SerializeField]
    private byte _rewardType;
    //system byte
    [SerializeField]
    private byte _pvpPlayPoint;

    public int questMatchingNum
    {
        get { return _questMatchingNum; }
        set { _questMatchingNum = value; }
    }

    public byte rewardType
    {
        get { return _rewardType; }
        set { _rewardType = value; }
    }

    public byte pvpPlayPoint
    {
        get { return _pvpPlayPoint; }
        set { _pvpPlayPoint = value; }
    }


    public void ReadData(CsvReader reader)
    {
        if (reader == null) return;
        // An empty record is skipped, and the three fields keep whatever they held.
        if (reader.IsRecordEmpty()) return;

        // Column 0 goes through DataFunc.ConvertHexU32 from its raw text. Columns 1 and 2 must
        // each fit in a byte.
        questMatchingNum = DataFunc.ConvertHexU32(reader.GetField(0));
        rewardType = reader.GetField<byte>(1);
        pvpPlayPoint = reader.GetField<byte>(2);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case (int)QuestReward.iQuestMatchingNum: return questMatchingNum;
            case (int)QuestReward.iRewardType: return rewardType;
            case (int)QuestReward.iPvpPlayPoint: return pvpPlayPoint;
            // Indexes outside 0 to 2 return null.
            default: return null;
        }
    }
    
    public void CopyTo(QuestReward other)
    {
        other.questMatchingNum = this.questMatchingNum;
        other.rewardType = this.rewardType;
        other.pvpPlayPoint = this.pvpPlayPoint;
    }
    
}

public class QuestRewardManager_CN : QuestRewardManager
{
}
