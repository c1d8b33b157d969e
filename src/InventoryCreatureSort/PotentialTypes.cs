/*
 * Orders creature entries by potential. Compare keeps CompareValue's result in a local rather than
 * in curType, but CompareValue itself writes curType. Equal potential falls back to
 * base.CompareValue, and a pair still tied is settled by base.Compare.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class PotentialTypes : InvenItemSortCompare
    {
        public PotentialTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // 先比较类型
            int value = CompareValue(lhs, rhs);
            if (value != 0)
            {
                return (value);
            }

            // 无差则通用条件比较
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareType.CompareValue(lhs.potential, rhs.potential);
            if (curType != 0)
            {
                return (curType);
            }

            return (base.CompareValue(lhs, rhs));
        }
    }
}
