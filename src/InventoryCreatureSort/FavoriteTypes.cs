/*
 * Comparers by favorite mark. On every comparison the flag for each creature's instanceId is read
 * from GameConfig and compared through CompareType. Equal flags pass on to the base comparer. The
 * inverse class negates the forward result end to end, then falls back to a negated base Compare.
 */
namespace InventoryCreatureSort
{
    /// <summary>
    /// Creatures marked favorite in the settings first.
    /// </summary>
    public class FavoriteTypes : InvenItemSortCompare
    {
        public FavoriteTypes() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // Reached only when neither the favorite flag nor the base value keys separate the
            // pair.
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // Two favorites, or two non-favorites, give 0 here and move on to the base keys.
            curType = CompareType.CompareValue(GameConfig.instance.IsFavoriteCharacter(lhs.instanceId), GameConfig.instance.IsFavoriteCharacter(rhs.instanceId));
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
    public class FavoriteTypesInverse : InvenItemSortCompare
    {
        public FavoriteTypesInverse() { }

        public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }
            // A full tie is decided by the base Compare with its sign flipped.
            return (-base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
        {
            // A new FavoriteTypes is built on each call and its result negated, so a pair ranked 1
            // forward ranks -1 here.
            curType = new FavoriteTypes().CompareValue(lhs, rhs);
            return (-curType);
        }
    }
}
