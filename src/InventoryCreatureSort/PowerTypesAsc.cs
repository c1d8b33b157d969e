/*
 * Orders creatures by the same GameRule.GetCombatPower(..., true) value as PowerTypes, but passes
 * rhs before lhs to CompareType.CompareValue, which reverses the power order. Equal power returns
 * 0, and Compare then falls back to base.Compare without negation.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class PowerTypesAsc : InvenItemSortCompare
    {
        public PowerTypesAsc() { }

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

            return CompareType.CompareValue(rhsPower, lhsPower);
        }
    }
}
