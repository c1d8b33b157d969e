/*
 * Orders creature entries by grade, falling back to base.CompareValue and then base.Compare on
 * ties. GuildRaidRecommend also creates one of these and uses its CompareValue as the first tier
 * of its own ordering.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class GradeTypes : InvenItemSortCompare
    {
        public GradeTypes() { }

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
            // grade is cast to int, so the order follows its numeric values.
            curType = CompareType.CompareValue((int)lhs.grade, (int)rhs.grade);

            if (curType != 0)
            {
                return (curType);
            }

            return (base.CompareValue(lhs, rhs));
        }
    }
}
