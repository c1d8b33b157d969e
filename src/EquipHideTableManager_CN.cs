/*
 * Subclasses EquipHideTableManager and adds or overrides no members.
 */
using UnityEngine;

public class EquipHideTableManager_CN : EquipHideTableManager
{
}
