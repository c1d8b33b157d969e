/*
 * Orders equipment by dataId with the CompareType result negated, so it runs opposite to the plain
 * comparison. The fallback base.CompareValue returns 0, so a dataId tie yields 0 and Compare
 * continues with base.Compare and its CompareOhter chain.
 */
using UnityEngine;

namespace InventoryEquipSort
{
    public class DataIDTypes : InventoryEquipSort.InvenItemSortCompare 
    {
        public DataIDTypes() { }

        public override int Compare(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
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

        public override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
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
