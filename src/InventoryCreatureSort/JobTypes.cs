/*
 * Orders creature entries by jobType through CompareType.CompareValue. Equal job types drop to
 * base.CompareValue, and a pair still tied goes on to base.Compare, so the general ordering
 * decides among creatures of one job.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class JobTypes : InvenItemSortCompare
    {
        public JobTypes() { }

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
            curType = CompareType.CompareValue(lhs.jobType, rhs.jobType);

			if (curType != 0)
			{
				return (curType);
			}

            return (base.CompareValue(lhs, rhs));
        }
    }
}
