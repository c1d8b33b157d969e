/*
 * Subclasses EquipSetBonusTableManager and adds or overrides no members.
 */
using UnityEngine;

public class EquipSetBonusTableManager_CN : EquipSetBonusTableManager
{
}
