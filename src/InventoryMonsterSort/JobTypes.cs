/*
 * Orders monster entries by the jobType in the GameRule.GetCreatureNumbering record for each
 * data.creatureId. Equal job types fall back to base.CompareValue, which returns 0, and Compare
 * then runs base.Compare. CompareOhter uses this as its third step.
 */
namespace InventoryMonsterSort
{
	public class JobTypes : InventoryMonsterSort.InvenItemSortCompare
    {
        public JobTypes() { }

        public override int Compare(InventoryMonsterData lhs, InventoryMonsterData rhs)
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

        public override int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs)
        {
            // Both records are looked up again on every comparison.
            GameRule.CreatureNumberingInfo lhsInfo = GameRule.GetCreatureNumbering(lhs.data.creatureId);
            GameRule.CreatureNumberingInfo rhsInfo = GameRule.GetCreatureNumbering(rhs.data.creatureId);
            curType = CompareType.CompareValue(lhsInfo.jobType, rhsInfo.jobType);

            if (curType != 0)
			{
				return (curType);
			}

            return (base.CompareValue(lhs, rhs));
        }
    }
}
