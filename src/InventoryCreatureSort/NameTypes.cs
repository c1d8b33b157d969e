/*
 * Name comparers. The forward one negates CompareType's name comparison, so names run opposite to
 * CompareType's order while the base keys keep their sign. The inverse one negates the result
 * again, which puts names back in CompareType's own order and reverses the base keys.
 */
namespace InventoryCreatureSort
{
    /// <summary>
    /// Names from A to Z (CompareType's name order negated).
    /// </summary>
    public class NameTypes : InvenItemSortCompare
    {
        public NameTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // Reached only on a full tie of the name and the base value keys.
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // Only this key is negated; the base fallback below keeps its sign.
            curType = -CompareType.CompareValue(lhs.name, rhs.name);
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
    public class NameTypesInverse : InvenItemSortCompare
    {
        public NameTypesInverse() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // The base Compare fallback is flipped as well.
            return (-base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // Double negation for the name key, since -(-x) is x, while the base keys end up
            // reversed.
            curType = new NameTypes().CompareValue(lhs, rhs);
            return (-curType);
        }
    }
}
