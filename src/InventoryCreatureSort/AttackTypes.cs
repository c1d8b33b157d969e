/*
 * Orders creature entries by attackPoint through CompareType.CompareValue. When attack points are
 * equal, CompareValue falls back to base.CompareValue. If that is also zero, Compare passes the
 * pair to base.Compare for the general ordering.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class AttackTypes : InvenItemSortCompare
    {
        public AttackTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
			// 先比较类型
			curType = CompareValue(lhs, rhs);
			if (curType != 0)
			{
				return (curType);
			}

			// 无差则通用条件比较
            return(base.Compare(lhs, rhs));
        }

         public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareType.CompareValue(lhs.attackPoint, rhs.attackPoint);

			if (curType != 0)
			{
				return (curType);
			}

            return (base.CompareValue(lhs, rhs));
        }
    }
}
