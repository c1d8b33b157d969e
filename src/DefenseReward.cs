/*
 * Holds one reward row for a dgId and stage count: lord and creature experience, gold, an
 * equipment id, an item id and count, a gene id and count, and a title string. ReadData fills it
 * from a CSV record by column position. GetValueAtIndex returns any field, boxed, by that same
 * position for column searches. CopyTo overwrites another instance field by field.
 */
using System;
using UnityEngine;

[Serializable]
public class DefenseReward
{
    // CSV Header
    public const byte iDgId = 0;
    /// <summary>
    /// Column positions 0 to 10, shared by ReadData, GetValueAtIndex and the serialized field
    /// order.
    /// </summary>
    public const byte iStageCount = 1;
    public const byte iRewardLordExp = 2;
    public const byte iRewardCreatureExp = 3;
    public const byte iRewardGold = 4;
    public const byte iEquipmentId = 5;
    public const byte iItemId = 6;
    public const byte iItemNum = 7;
    public const byte iGeneId = 8;
    public const byte iGeneNum = 9;
    public const byte iRewardTitle = 10;

    [SerializeField]
    private int     _dgId;
    [SerializeField]
    private int     _stageCount;
    [SerializeField]
    private int     _rewardLordExp;
    [SerializeField]
    private int     _rewardCreatureExp;
    [SerializeField]
    private int     _rewardGold;
    [SerializeField]
    private int     _equipmentId;
    [SerializeField]
    private int     _itemId;
    [SerializeField]
    private byte    _itemNum;
    [SerializeField]
    private int     _geneId;
    [SerializeField]
    private byte    _geneNum;
    [SerializeField]
    private string  _rewardTitle;

    public int      dgId { get { return _dgId; } set { _dgId = value; } }
    public int      stageCount { get { return _stageCount; } set { _stageCount = value; } }
    public int      rewardLordExp { get { return _rewardLordExp; } set { _rewardLordExp = value; } }
    public int      rewardCreatureExp { get { return _rewardCreatureExp; } set { _rewardCreatureExp = value; } }
    public int      rewardGold { get { return _rewardGold; } set { _rewardGold = value; } }
    public int      equipmentId { get { return _equipmentId; } set { _equipmentId = value; } }
    public int      itemId { get { return _itemId; } set { _itemId = value; } }
    public byte     itemNum { get { return _itemNum; } set { _itemNum = value; } }
    public int      geneId { get { return _geneId; } set { _geneId = value; } }
    public byte     geneNum { get { return _geneNum; } set { _geneNum = value; } }
    public string   rewardTitle { get { return _rewardTitle; } set { _rewardTitle = value; } }


    public void ReadData(CsvHelper.CsvReader reader)
    {
        // Returns early for a null reader or an empty record, keeping the prior values.
        if (reader == null || reader.IsRecordEmpty())
            return;

        // The four id columns (dgId, equipmentId, itemId and geneId) are read as raw text through
        // DataFunc.ConvertHexU32. The stage count, experience and gold use typed int reads.
        dgId = DataFunc.ConvertHexU32(reader.GetField(iDgId));
        stageCount = reader.GetField<int>(iStageCount);
        rewardLordExp = reader.GetField<int>(iRewardLordExp);
        rewardCreatureExp = reader.GetField<int>(iRewardCreatureExp);
        rewardGold = reader.GetField<int>(iRewardGold);
        equipmentId = DataFunc.ConvertHexU32(reader.GetField(iEquipmentId));
        itemId = DataFunc.ConvertHexU32(reader.GetField(iItemId));
        // itemNum and geneNum are bytes, so each column must hold a value from 0 to 255.
        itemNum = reader.GetField<byte>(iItemNum);
        geneId = DataFunc.ConvertHexU32(reader.GetField(iGeneId));
        geneNum = reader.GetField<byte>(iGeneNum);
        rewardTitle = reader.GetField<string>(iRewardTitle);
    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            // Byte fields come back boxed as byte and the rest as int or string, so callers must
            // unbox with the matching type; (int)GetValueAtIndex(iItemNum) throws an
            // InvalidCastException.
            case iDgId: return dgId;
            case iStageCount: return stageCount;
            case iRewardLordExp: return rewardLordExp;
            case iRewardCreatureExp: return rewardCreatureExp;
            case iRewardGold: return rewardGold;
            case iEquipmentId: return equipmentId;
            case iItemId: return itemId;
            case iItemNum: return itemNum;
            case iGeneId: return geneId;
            case iGeneNum: return geneNum;
            case iRewardTitle: return rewardTitle;
            // Any index outside 0 to 10 returns null.
            default: return null;
        }
    }

    /// <summary>
    /// Overwrites all eleven properties, so other must not be null.
    /// </summary>
    public void CopyTo(DefenseReward other)
    {
        other.dgId = this.dgId;
        other.stageCount = this.stageCount;
        other.rewardLordExp = this.rewardLordExp;
        other.rewardCreatureExp = this.rewardCreatureExp;
        other.rewardGold = this.rewardGold;
        other.equipmentId = this.equipmentId;
        other.itemId = this.itemId;
        other.itemNum = this.itemNum;
        other.geneId = this.geneId;
        other.geneNum = this.geneNum;
        other.rewardTitle = this.rewardTitle;
    }
}
