/*
 * Subclasses EquipRewardManager and adds or overrides no members.
 */
using UnityEngine;

public class EquipRewardManager_CN : EquipRewardManager
{
}
