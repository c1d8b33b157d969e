/*
 * Orders monster entries by data.utilization cast to int. It is the first step of CompareOhter.
 * Equal values fall back to base.CompareValue, which returns 0, so Compare then runs base.Compare
 * and the remaining steps.
 */
namespace InventoryMonsterSort
{
    public class UtilizationTypes : InventoryMonsterSort.InvenItemSortCompare
    {
        public UtilizationTypes() { }

        public override int Compare(InventoryMonsterData lhs, InventoryMonsterData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs)
        {
            curType = CompareType.CompareValue((int)lhs.data.utilization, (int)rhs.data.utilization);

            if (curType != 0)
            {
                return (curType);
            }

            return (base.CompareValue(lhs, rhs));
        }
    }
}
