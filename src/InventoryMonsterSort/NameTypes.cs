/*
 * Orders monster entries by name with the CompareType result negated, reversing the plain name
 * order. CompareOhter uses it as its fourth step. A name tie yields 0, and Compare then runs
 * base.Compare.
 */
namespace InventoryMonsterSort
{
	public class NameTypes : InventoryMonsterSort.InvenItemSortCompare 
    {
        public NameTypes() { }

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
            curType = CompareType.CompareValue(lhs.name, rhs.name);

			if (curType != 0)
			{
				// 名称颠倒成相反。可用A-Z 或 Z-A
				return (-curType);
			}

            return (-base.CompareValue(lhs, rhs));
        }
    }
}
