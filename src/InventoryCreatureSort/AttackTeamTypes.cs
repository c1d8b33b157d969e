/*
 * Orders creatures by their slots in the attack teams kept by AttackTeamManager.instance.
 * Creatures in the currently played team are placed first, against each other and against
 * outsiders. Other creatures are ranked by the team that holds them and their slot in it, and
 * base.CompareValue settles ties. The manager must already hold the team layout when sorting
 * starts, because every comparison reads it.
 */
using UnityEngine;
/// <summary>
/// Attack类型定义，排序专用模块.
/// </summary>
namespace InventoryCreatureSort
{
    public class AttackTeamTypes : InvenItemSortCompare
    {
        public AttackTeamTypes() { }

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
            // Slot lookups first use only the played team, and Global.IsValidValue on the result
            // tells whether a creature is in it.
            int 现在的队伍序号 = AttackTeamManager.instance.playedTeamIndex;
            int 对比左方的队伍序号 = -1;
            int 对比右方的队伍序号 = -1;
            int 对比左方的成员序号 = AttackTeamManager.instance.GetMemberIndex(现在的队伍序号, lhs.instanceId);
            int 对比右方的成员序号 = AttackTeamManager.instance.GetMemberIndex(现在的队伍序号, rhs.instanceId);

            // 队伍选择中的怪物，为了保障队伍内部的任意性，故队伍内部不进行排序，使用原始保存的数据进行处理
            if (Global.IsValidValue(对比左方的成员序号) == true && Global.IsValidValue(对比右方的成员序号) == true)
            {
                // Both are in the played team, so the slot comparison is negated: for example,
                // slots 0 and 2 give minus CompareValue(0, 2).
                curType = -1 * CompareType.CompareValue(对比左方的成员序号, 对比右方的成员序号);
            }
            else if (Global.IsValidValue(对比左方的成员序号) == true || Global.IsValidValue(对比右方的成员序号) == true)
            {
                // Only one is in the played team, so the raw indexes are compared without
                // negation, setting the member's valid index against the other's invalid one.
                curType = CompareType.CompareValue(对比左方的成员序号, 对比右方的成员序号);
            }
            else
            {
                // Neither is in the played team, so the earlier slot values are replaced by
                // lookups in each creature's own team.
                对比左方的队伍序号 = AttackTeamManager.instance.GetTeamIndexInAttackTeam(lhs.instanceId);
                对比右方的队伍序号 = AttackTeamManager.instance.GetTeamIndexInAttackTeam(rhs.instanceId);
                对比左方的成员序号 = AttackTeamManager.instance.GetMemberIndex(对比左方的队伍序号, lhs.instanceId);
                对比右方的成员序号 = AttackTeamManager.instance.GetMemberIndex(对比右方的队伍序号, rhs.instanceId);


                // Equal team indexes, whatever their value, fall back to negated slot order, the
                // same as inside the played team.
                if (对比左方的队伍序号 == 对比右方的队伍序号)
                {
                    curType = -1 * CompareType.CompareValue(对比左方的成员序号, 对比右方的成员序号);
                }
                else if( Global.IsValidValue(对比左方的队伍序号) == true && Global.IsValidValue(对比右方的队伍序号) == true)
                {
                    curType = -1 * CompareType.CompareValue(对比左方的队伍序号, 对比右方的队伍序号);
                }
                else
                {
                    curType = CompareType.CompareValue(对比左方的队伍序号, 对比右方的队伍序号);
                }
            }

			if (curType != 0)
			{
				return (curType);
			}

            return (base.CompareValue(lhs, rhs));
        }
    }
}
