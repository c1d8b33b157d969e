/*
 * Describes one score grade reward, built empty or from a RewardObject, and copied with Clone.
 */
using UnityEngine;
using System;

public class ScoreGradeReward : ICloneable
{
    public RewardType rewardType;
    public long instanceID = -1;
    public int rewardTableID = -1;
    public InventoryDataBase inventoryData;
    public int rewardCount;
    public int rewardLevel;

    public ScoreGradeReward()
    {

    }

    /// <summary>
    /// Converts reward_type through EnumFunctions and code through DataFunc.ConvertHexU32;
    /// instanceID stays -1 and inventoryData stays null.
    /// </summary>
    public ScoreGradeReward(RewardObject rewardObject)
    {
        rewardType = EnumFunctions.instance.GetRewardType(rewardObject.reward_type);
        rewardCount = rewardObject.count;
        rewardLevel = rewardObject.level;
        rewardTableID = DataFunc.ConvertHexU32(rewardObject.code);
    }

    /// <summary>
    /// Shallow copy: value fields are duplicated but inventoryData is the same object, so changes
    /// to it show in both.
    /// </summary>
    public object Clone()
    {
        return new ScoreGradeReward
        {
            rewardType = rewardType,
            instanceID = instanceID,
            inventoryData = inventoryData,
            rewardCount = rewardCount,
            rewardLevel = rewardLevel,
            rewardTableID = rewardTableID,
        };
    }
}
