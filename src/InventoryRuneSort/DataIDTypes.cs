/*
 * Orders runes by dataId with the CompareType result negated, opposite to the plain comparison.
 * The base.CompareValue fallback returns 0, so a tie yields 0 and Compare goes on to base.Compare.
 * CompareOhter uses this as its second step, after grade.
 */
using UnityEngine;

namespace InventoryRuneSort
{   
    public class DataIDTypes : InventoryRuneSort.InvenItemSortCompare        
    {
        public DataIDTypes() { }

        public override int Compare(InventoryRuneData lhs, InventoryRuneData rhs)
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

        public override int CompareValue(InventoryRuneData lhs, InventoryRuneData rhs)
        {
            curType = CompareType.CompareValue(lhs.dataId, rhs.dataId);

            if (curType != 0)
            {                
                // dataid가 오름차순 일경우 rarity도 오름차순으로되게 바꾸어 준다.
                return (-curType);
            }

            return (-base.CompareValue(lhs, rhs));
        }
    }
}
