/*
 * Subclasses EquipSuccessProbabilityManager and adds or overrides no members.
 */
using UnityEngine;

public class EquipSuccessProbabilityManager_CN : EquipSuccessProbabilityManager
{
}
