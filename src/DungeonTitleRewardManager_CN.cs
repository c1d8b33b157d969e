using UnityEngine;

/// <summary>
/// DungeonTitleReward CN manager
/// </summary>
public class DungeonTitleRewardManager_CN : DungeonTitleRewardManager
{
}
