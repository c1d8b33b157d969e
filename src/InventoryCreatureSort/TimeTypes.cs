/*
 * Comparers keyed on instanceId. The forward one compares the two ids through CompareType, then
 * uses the base value keys and the base Compare. The inverse one negates the forward value chain
 * and the final base Compare alike.
 */
namespace InventoryCreatureSort
{
    /// <summary>
    /// Latest got first: a later creature has a larger instance id.
    /// </summary>
    public class TimeTypes : InvenItemSortCompare
    {
        public TimeTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // Only a pair whose ids and base value keys all tie reaches the base Compare.
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // Equal instanceIds fall through to the base value keys.
            curType = CompareType.CompareValue(lhs.instanceId, rhs.instanceId);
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
    public class TimeTypesInverse : InvenItemSortCompare
    {
        public TimeTypesInverse() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // A complete tie is ordered by the negated base Compare.
            return (-base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // A fresh TimeTypes is created per call; negating its result reverses the id key and
            // the base keys together.
            curType = new TimeTypes().CompareValue(lhs, rhs);
            return (-curType);
        }
    }
}
