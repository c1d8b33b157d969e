/*
 * Orders creature entries by defenceRate through CompareType.CompareValue. A tie drops to
 * base.CompareValue, and if the pair is still level, Compare hands it to base.Compare for the
 * shared ordering rules.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class DRTypes : InvenItemSortCompare
    {
        public DRTypes() { }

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
            curType = CompareType.CompareValue(lhs.defenceRate, rhs.defenceRate);

			if (curType != 0)
			{
				return (curType);
			}

            return (base.CompareValue(lhs, rhs));
        }
    }
}
