/*
 * Orders creature entries in up to three tiers: the ArenaTeamListManager.IsCompletePair result for
 * each dataId first, then jobType, then the inherited base.CompareValue. Compare returns the first
 * non-zero tier and otherwise hands the pair to base.Compare.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class ArcadeJobTypes : InvenItemSortCompare
    {
        public ArcadeJobTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // 先比较类型
            int value = CompareValue(lhs, rhs);
            if (value != 0)
            {
                return (value);
            }

            // 无差则通用条件比较
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // Both pair checks run on every comparison, so a sort repeats them for each pair it
            // compares.
            bool isPairLhs = ArenaTeamListManager.IsCompletePair(lhs.dataId);
            bool isPairRhs = ArenaTeamListManager.IsCompletePair(rhs.dataId);

            curType = CompareType.CompareValue(isPairLhs, isPairRhs);

            if (curType != 0)
            {
                return (curType);
            }

            curType = CompareType.CompareValue(lhs.jobType, rhs.jobType);

            if (curType != 0)
            {
                return (curType);
            }

            return (base.CompareValue(lhs, rhs));
        }
    }
}
