/*
 * Subclasses EquipSelectDataManager and adds or overrides no members.
 */
using UnityEngine;

public class EquipSelectDataManager_CN : EquipSelectDataManager
{
}
