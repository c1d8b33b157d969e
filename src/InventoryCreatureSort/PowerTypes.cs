/*
 * Orders creatures by the value GameRule.GetCombatPower returns with true as its second argument.
 * CompareValue has no base.CompareValue fallback, so equal power returns 0 and Compare hands the
 * pair to base.Compare. GuildRaidRecommend uses this CompareValue as its third tier.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class PowerTypes : InvenItemSortCompare
    {
        public PowerTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // 先比较类型
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            // 无差则通用条件比较
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            int lhsPower = GameRule.GetCombatPower(lhs, true);
            int rhsPower = GameRule.GetCombatPower(rhs, true);

            return CompareType.CompareValue(lhsPower, rhsPower);
        }
    }
}
