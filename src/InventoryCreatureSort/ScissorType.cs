using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    /// <summary>
    /// Rotates the job priority used by RockType, starting with FLYING.
    /// </summary>
    public class ScissorType : InvenItemSortCompare
    {
        public ScissorType() { }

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
            // The order given is FLYING, JUMP, GROUND_ATTACK.
            return CompareType.CompareValue(lhs.jobType, rhs.jobType, JobType.FLYING, JobType.JUMP, JobType.GROUND_ATTACK);
        }
    }
}
