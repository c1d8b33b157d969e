using UnityEngine;

/// <summary>
/// DungeonReward CN manager
/// </summary>
public class DungeonRewardManager_CN : DungeonRewardManager
{
}
