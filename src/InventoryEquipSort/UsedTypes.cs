/*
 * Orders equipment by the isWeared() result. Equal results fall back to base.CompareValue, which
 * returns 0. CompareOhter runs this CompareValue as its last step, and a tie there makes the whole
 * comparison 0.
 */
using UnityEngine;

namespace InventoryEquipSort
{
    public class UsedTypes : InventoryEquipSort.InvenItemSortCompare 
    {
        public UsedTypes() { }

        public override int Compare(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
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

         public override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
        {
            curType = CompareType.CompareValue(lhs.isWeared(), rhs.isWeared());

			if (curType != 0)
			{
				return (curType);
			}

            return (base.CompareValue(lhs, rhs));
        }
    }
}
