/*
 * Subclasses EquipDisassembleManager and adds or overrides no members.
 */
using UnityEngine;

public class EquipDisassembleManager_CN : EquipDisassembleManager
{
}
