/*
 * Subclass of InfinityDungeonRewardManager that adds no members.
 */
using UnityEngine;

public class InfinityDungeonRewardManager_CN : InfinityDungeonRewardManager
{
}
