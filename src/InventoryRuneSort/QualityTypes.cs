/*
 * Orders runes by data.runeQuality cast to int. Equal quality falls back to base.CompareValue,
 * which returns 0, so Compare then runs base.Compare. CompareOhter uses this CompareValue as its
 * fifth step.
 */
using UnityEngine;

namespace InventoryRuneSort
{
    public class QualityTypes : InventoryRuneSort.InvenItemSortCompare 
    {
        public QualityTypes() { }

        public override int Compare(InventoryRuneData lhs, InventoryRuneData rhs)
        {
			// 先比较类型
			curType = CompareValue(lhs, rhs);
			if (curType != 0)
			{
				return (curType);
			}

			// 无差则通用条件比较
            return(base.Compare(lhs, rhs));
        }

         public override int CompareValue(InventoryRuneData lhs, InventoryRuneData rhs)
        {
            curType = CompareType.CompareValue((int)lhs.data.runeQuality, (int)rhs.data.runeQuality);

			if (curType != 0)
			{
				return (curType);
			}

            return (base.CompareValue(lhs, rhs));
        }
    }
}
