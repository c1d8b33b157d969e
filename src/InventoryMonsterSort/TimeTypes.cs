/*
 * Orders monster entries by instanceId. Equal ids fall back to base.CompareValue, which returns 0,
 * and Compare then calls base.Compare. CompareOhter runs this as its last step, so a tie there
 * makes the whole result 0.
 */
namespace InventoryMonsterSort
{
    public class TimeTypes : InventoryMonsterSort.InvenItemSortCompare
    {
        public TimeTypes() { }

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
            curType = CompareType.CompareValue(lhs.instanceId, rhs.instanceId);

            if (curType != 0)
            {
                return (curType);
            }

            return (base.CompareValue(lhs, rhs));
        }
    }
}
