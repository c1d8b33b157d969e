/*
 * Subclasses EnchantDataManager and adds or overrides no members.
 */
using UnityEngine;

public class EnchantDataManager_CN : EnchantDataManager
{
}
