/*
 * Orders monster entries by level. Equal levels fall back to base.CompareValue, which returns 0,
 * so Compare goes on to base.Compare. CompareOhter uses this CompareValue as its second step,
 * after utilization.
 */
namespace InventoryMonsterSort
{
    public class LevelTypes : InventoryMonsterSort.InvenItemSortCompare
    {
        public LevelTypes() { }

        public override int Compare(InventoryMonsterData lhs, InventoryMonsterData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            // 无差则通用条件比较
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs)
        {
            curType = CompareType.CompareValue(lhs.level, rhs.level);

            if (curType != 0)
            {
                return (curType);
            }

            return (base.CompareValue(lhs, rhs));
        }
    }
}
