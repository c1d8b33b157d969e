/*
 * Subclass of ArenaRuleDataManager that adds no members and inherits everything.
 */
using UnityEngine;

public class ArenaRuleDataManager_CN : ArenaRuleDataManager
{
}
