using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    /// <summary>
    /// Puts creatures of a chosen job order first. Ties go to the base Compare, because this
    /// CompareValue has no base fallback.
    /// </summary>
    public class RockType : InvenItemSortCompare
    {
        public RockType() { }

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
            // The order given is GROUND_ATTACK, FLYING, JUMP. PaperType and ScissorType rotate the
            // same three jobs.
            return CompareType.CompareValue(lhs.jobType, rhs.jobType, JobType.GROUND_ATTACK, JobType.FLYING, JobType.JUMP);
        }
    }
}
