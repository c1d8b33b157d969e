/*
 * Holds three creature comparers. PowerTypesInverse reverses the combat power order and also
 * negates the inherited tie-breaking. IsSameCreatureGuildRaidRecommend moves creatures found in
 * guildRaidRecommendList ahead of the rest, in list order. GuildRaidRecommend ranks by grade, then
 * level, then combat power through fresh comparer instances. Both guild raid comparers fall back
 * to the inherited comparison.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class PowerTypesInverse : InvenItemSortCompare
    {
        public PowerTypesInverse() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // 先比较类型
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            // On equal power the whole inherited comparison is negated, so its tie-breakers also
            // run in reverse, unlike in PowerTypesAsc.
            return (-base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            int lhsPower = GameRule.GetCombatPower(lhs, true);
            int rhsPower = GameRule.GetCombatPower(rhs, true);

            return -CompareType.CompareValue(lhsPower, rhsPower);
        }
    }

#region Guild Raid
    //콜롯세오 퓨전 전체 개체에서 요청에 맞는 영물 데이터들이 먼저 출력되게 소트.
    public class IsSameCreatureGuildRaidRecommend : InvenItemSortCompare
    {
        /// <summary>
        /// Starts empty and is matched only by instanceId. While it is empty, every non-null pair
        /// falls through to base.CompareValue.
        /// </summary>
        public List<InventoryCreatureData> guildRaidRecommendList = new List<InventoryCreatureData>();

        public IsSameCreatureGuildRaidRecommend() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            int value = CompareValue(lhs, rhs);
            if (value != 0)
            {
                return (value);
            }

            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // A non-null entry sorts ahead of a null one.
            if (lhs != null && rhs == null)
                return -1;
            else if (lhs == null && rhs != null)
                return 1;

            int index1 = -1;
            int index2 = -1;
            // Scans the whole list for both ids. If an instanceId occurs more than once, the last
            // position found is kept.
            for (int i = 0; i < guildRaidRecommendList.Count; i++)
            {
                if (guildRaidRecommendList[i].instanceId == lhs.instanceId)
                {
                    index1 = i;
                }

                if (guildRaidRecommendList[i].instanceId == rhs.instanceId)
                {
                    index2 = i;
                }
            }

            // A listed creature precedes an unlisted one, and two listed ones keep list order: for
            // example, positions 1 and 4 give 1 - 4 = -3, so lhs comes first.
            if (index1 != -1 && index2 == -1)
                return -1;
            else if (index1 == -1 && index2 != -1)
                return 1;
            else if (index1 != -1 && index2 != -1)
                return index1 - index2;

            return (base.CompareValue(lhs, rhs));
        }
    }

    //콜롯세오 퓨전 추천 기물 소트(진화등급, 레벨, 전투력)
    public class GuildRaidRecommend : InvenItemSortCompare
    {
        public GuildRaidRecommend() { }

        /// <summary>
        /// Each tier builds a new comparer and uses only its CompareValue, so grade, level and
        /// combat power are checked in that order before base.Compare.
        /// </summary>
        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // 先比较类型

            curType = new GradeTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            curType = new LevelTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            curType = new PowerTypes().CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            // 无差则通用条件比较
            return (base.Compare(lhs, rhs));
        }

        /// <summary>
        /// Compare does not call this method. It checks nulls the same way as
        /// IsSameCreatureGuildRaidRecommend and then compares grade alone.
        /// </summary>
        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            if (lhs != null && rhs == null)
                return -1;
            else if (lhs == null && rhs != null)
                return 1;

            curType = CompareType.CompareValue((int)lhs.grade, (int)rhs.grade);
            if (curType != 0)
            {
                return (curType);
            }

            return (base.CompareValue(lhs, rhs));
        }
    }
    #endregion Guild Raid
}
