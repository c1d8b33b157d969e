/*
 * Orders runes by data.runeGrade cast to int, then by enchantCount, and falls back to
 * base.CompareValue, which returns 0. CompareOhter uses this as its first step, and Compare turns
 * a full tie over to base.Compare.
 */
using UnityEngine;

namespace InventoryRuneSort
{   
    public class GradeTypes : InventoryRuneSort.InvenItemSortCompare 
    {
        public GradeTypes() { }

        public override int Compare(InventoryRuneData lhs, InventoryRuneData rhs)
        {
            // 先比较类型
            curType = CompareValue(lhs, rhs);
            if (curType != 0)
            {
                return (curType);
            }

            // 无差则通用条件比较
            return (base.Compare(lhs, rhs));
        }

        public override int CompareValue(InventoryRuneData lhs, InventoryRuneData rhs)
        {
            //룬등급 Comparar
            curType = CompareType.CompareValue((int)lhs.data.runeGrade, (int)rhs.data.runeGrade);

            if (curType != 0)
            {                
                return (curType);
            }

            // 인첸트된 수치가 많을수록 우선지급으로 처리하기 위하여 알고리즘 변경함.
            curType = CompareType.CompareValue(lhs.enchantCount, rhs.enchantCount);
            // This step is reached only when runeGrade is equal, so grade always decides before
            // enchantment does.
            if (curType != 0)
            {
                return (curType);
            }

            return (base.CompareValue(lhs, rhs));
        }
    }
}
