/// <summary>
/// 나만의 정렬을 위한 base 클래스.
/// 
/// 정렬해야하는 것들을 상속받아, 정렬 원하는 데로 변경해주면 된다.
/// </summary>
namespace InventoryCreatureSort
{
    using System.Collections.Generic;
    /// <summary>
    /// Base comparer for creatures. Each subclass puts its own key ahead of the default chain:
    /// grade, level, creature id, then time of getting (instance id).
    /// </summary>
    public class InvenItemSortCompare : IComparer<InventoryCreatureData>
    {
        /// <summary>
        /// Shared state that changes on every comparison, so one instance must not serve two
        /// sorts at once.
        /// </summary>
        public int curType;

        public virtual int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            return CompareOhter(lhs, rhs);
        }

        public virtual int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            return 0;
        }

        public int CompareOhter(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareType.CompareValue((int)lhs.grade, (int)rhs.grade);
            if (curType != 0)
            {
                return (curType);
            }

            curType = CompareType.CompareValue(lhs.level, rhs.level);
            if (curType != 0)
            {
                return (curType);
            }

            curType = CompareType.CompareValue(lhs.dataId, rhs.dataId);
            if (curType != 0)
            {
                return (curType);
            }

            curType = CompareType.CompareValue(lhs.instanceId, rhs.instanceId);
            return curType;
        }
    }
}
