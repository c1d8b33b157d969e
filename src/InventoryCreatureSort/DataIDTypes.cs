/*
 * Two comparers over creature dataId. The forward one orders pairs by CompareType's comparison of
 * dataId and, on a tie, falls back to the base comparer. The inverse one negates that whole
 * forward chain. Both keep their latest result in curType.
 */
namespace InventoryCreatureSort
{
    /// <summary>
    /// Larger creature id first.
    /// </summary>
    public class DataIDTypes : InvenItemSortCompare
    {
        public DataIDTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // Reached only when the value chain has tied, so the base Compare decides.
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // A tie on dataId defers to base.CompareValue, so this returns 0 only when the base
            // keys tie as well.
            curType = CompareType.CompareValue(lhs.dataId, rhs.dataId);
            if (curType != 0)
            {
                return (curType);
            }
            return (base.CompareValue(lhs, rhs));
        }
    }

    /// <summary>
    /// The same key the other way round, the fallback chain included.
    /// </summary>
    public class DataIDTypesInverse : InvenItemSortCompare
    {
        public DataIDTypesInverse() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // Negated so that a full tie is also ordered backwards by the base Compare.
            return (-base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // A fresh DataIDTypes is created on each call; negating its full result flips both the
            // id key and the base keys, so 1 becomes -1.
            curType = new DataIDTypes().CompareValue(lhs, rhs);
            return (-curType);
        }
    }
}
