/*
 * Orders runes by instanceId. Equal ids fall back to base.CompareValue, which returns 0, and
 * Compare then runs base.Compare. CompareOhter uses this as its fourth step, before quality.
 */
using UnityEngine;

namespace InventoryRuneSort
{    
    public class TimeTypes : InventoryRuneSort.InvenItemSortCompare    
    {
        public TimeTypes() { }

        public override int Compare(InventoryRuneData lhs, InventoryRuneData rhs)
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

         public override int CompareValue(InventoryRuneData lhs, InventoryRuneData rhs)
        {
            curType = CompareType.CompareValue(lhs.instanceId, rhs.instanceId);

			if (curType != 0)
			{
				return (curType);
			}

            return (base.CompareValue(lhs, rhs));
        }
    }
}
