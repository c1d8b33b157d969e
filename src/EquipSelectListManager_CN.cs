/*
 * Subclasses EquipSelectListManager and adds or overrides no members.
 */
using UnityEngine;

public class EquipSelectListManager_CN : EquipSelectListManager
{
}
