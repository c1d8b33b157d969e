/*
 * Ranks rune inventory entries by isImpossible with CompareType's order negated. On a tie, it
 * hands over to the base InvenItemSortCompare's Compare.
 */
namespace InventoryRuneSort
{
	// 불가능 타입
	public class ImpossibleTypes : InvenItemSortCompare
	{
		public override int Compare (InventoryRuneData lhs, InventoryRuneData rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(InventoryRuneData lhs, InventoryRuneData rhs)
		{
			this.curType = CompareType.CompareValue(lhs.isImpossible, rhs.isImpossible);
			
			if(this.curType != 0)
			{
				return -this.curType;
			}
			
			return -base.CompareValue(lhs, rhs);
		}
		
	}
	
}
