/*
 * Runs the grade ordering in the opposite direction: CompareValue negates both the int grade
 * comparison and its base.CompareValue fallback. On a full tie, Compare returns the negated
 * CompareOhter result instead of calling base.Compare, so the later tie-breakers are reversed as
 * well.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class IncreaseGradeTypes : InvenItemSortCompare
    {
        public IncreaseGradeTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
			// 先比较类型
			curType = CompareValue(lhs, rhs);
			if (curType != 0)
			{
				return (curType);
			}

			// 无差则通用条件比较
            return(  -CompareOhter(lhs, rhs) );
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareType.CompareValue((int)lhs.grade, (int)rhs.grade);

            if (curType != 0)
            {
                return (-curType);
            }

            return (-base.CompareValue(lhs, rhs));

        }
    }
}
