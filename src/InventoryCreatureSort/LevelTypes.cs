/*
 * Comparers on creature level. The forward one compares level through CompareType, then falls back
 * to the base value keys and finally to the base Compare. The inverse one negates both the forward
 * value chain and the base Compare fallback.
 */
namespace InventoryCreatureSort
{
    /// <summary>
    /// Higher level first.
    /// </summary>
    public class LevelTypes : InvenItemSortCompare
    {
        public LevelTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // Called only after level and the base value keys have all tied.
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // Equal levels fall through; for example, two level 30 creatures are ranked by the
            // base keys.
            curType = CompareType.CompareValue(lhs.level, rhs.level);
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
    public class LevelTypesInverse : InvenItemSortCompare
    {
        public LevelTypesInverse() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // The last fallback is negated too, so the inverse order holds all the way down.
            return (-base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // Negates the forward chain as a whole, base value keys included.
            curType = new LevelTypes().CompareValue(lhs, rhs);
            return (-curType);
        }
    }
}
