/*
 * Orders creatures by jobType using the CompareType.CompareValue overload, given JUMP,
 * GROUND_ATTACK and FLYING in that order. CompareValue has no base fallback, so a zero result goes
 * straight to base.Compare.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class PaperType : InvenItemSortCompare
    {
        public PaperType() { }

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
            return CompareType.CompareValue(lhs.jobType, rhs.jobType, JobType.JUMP, JobType.GROUND_ATTACK, JobType.FLYING);
        }
    }
}
