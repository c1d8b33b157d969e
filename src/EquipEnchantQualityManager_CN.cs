/*
 * Subclasses EquipEnchantQualityManager and adds or overrides no members.
 */
using UnityEngine;

public class EquipEnchantQualityManager_CN : EquipEnchantQualityManager
{
}
