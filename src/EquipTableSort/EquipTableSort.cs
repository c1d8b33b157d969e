/*
 * Sorts equipment table rows for the inventory with a family of IComparer classes that share one
 * base. Each subclass's CompareValue tests one or two fields and returns the first nonzero result.
 * Its Compare falls back to base.Compare, which runs the default chain in CompareOhter: quality,
 * grade, kind, then equipId. Chain steps are new instances whose CompareValue is called rather
 * than Compare, so no step re-enters the chain. curType is overwritten by every step and ends up
 * holding the last result.
 */
namespace EquipTableSort
{
	public class InvenItemSortCompare : System.Collections.Generic.IComparer<EquipTable>
	{
		/// <summary>
		/// Result of the latest comparison step. It is instance state rewritten on every call, not
		/// a setting that picks the sort.
		/// </summary>
		public int curType = 0; 
		public virtual int Compare ( EquipTable lhs, EquipTable rhs)
		{		
			return CompareOhter(lhs, rhs);
		}
		
		public virtual int CompareValue(EquipTable lhs, EquipTable rhs)
		{
			return 0;
		}
		
		/// <summary>
		/// Tie-breaks in a fixed priority. A later step runs only when every earlier one returned
		/// 0, and 0 comes back when all four keys match.
		/// </summary>
		public int CompareOhter( EquipTable lhs, EquipTable rhs)
		{	
			curType = new QualityDecreaseTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}

			// Grade is not negated here, so it runs in the opposite direction to the quality step
			// above it.
			curType = new GradeIncreaseTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}

			// KindTypes also compares grade, but grade is already equal by this point, so only
			// kind can decide here.
			curType = new KindTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}

			curType = new DataIDTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}

			return curType;
		}
	}

	// 아이디
	public class DataIDTypes : InvenItemSortCompare
	{
		/// <summary>
		/// Tests its own key first. On a tie, base.Compare reruns the whole default chain, which
		/// reaches equipId again as its last step.
		/// </summary>
		public override int Compare ( EquipTable lhs, EquipTable rhs )
		{
			this.curType = this.CompareValue (lhs, rhs);
			
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(EquipTable lhs, EquipTable rhs)
		{
			
			this.curType = CompareType.CompareValue(lhs.equipId, rhs.equipId);
			
			if(this.curType != 0)
			{
				// Negated, so equipId ordering is the reverse of CompareType's. For example, if
				// CompareType returns -1 for ids 100 and 200, this returns 1 and 200 sorts ahead.
				return -this.curType;	
			}
			
			return base.CompareValue(lhs, rhs);
		}
		
	}

	// 기본값
	public class BasicTypes : InvenItemSortCompare
	{
		/// <summary>
		/// On a quality and grade tie, the default chain decides, starting again from quality.
		/// </summary>
		public override int Compare ( EquipTable lhs, EquipTable rhs )
		{
			this.curType = this.CompareValue (lhs, rhs);
			
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		/// <summary>
		/// Quality decides first, and grade only breaks quality ties. Both are negated, reversing
		/// CompareType's order.
		/// </summary>
		public override int CompareValue(EquipTable lhs, EquipTable rhs)
		{			
			this.curType = CompareType.CompareValue((int)lhs.quality, (int)rhs.quality);
			
			if(this.curType != 0)
			{
				return -this.curType;	
			}
			
			this.curType = CompareType.CompareValue((int)lhs.equipGrade, (int)rhs.equipGrade);
			
			if(this.curType != 0)
			{
				return -this.curType;	
			}
			
			return base.CompareValue(lhs, rhs);
		}
		
	}
	
	/// <summary>
	/// 등급 오름차순
	/// </summary>
	public class QualityIncreaseTypes : InvenItemSortCompare
	{
		public override int Compare ( EquipTable lhs, EquipTable rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(EquipTable lhs, EquipTable rhs)
		{
			
			this.curType = CompareType.CompareValue((int)lhs.quality, (int)rhs.quality);
			
			if(this.curType != 0)
			{
				// Kept positive, the opposite direction to QualityDecreaseTypes, which differs
				// from this class only by negating this value.
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
		
	}

	/// <summary>
	/// 등급 내림차순
	/// </summary>
	public class QualityDecreaseTypes : InvenItemSortCompare
	{
		public override int Compare ( EquipTable lhs, EquipTable rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(EquipTable lhs, EquipTable rhs)
		{
			
			this.curType = CompareType.CompareValue((int)lhs.quality, (int)rhs.quality);
			
			if(this.curType != 0)
			{
				return -this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
		
	}
	
	/// <summary>
	/// 등급 오름차순
	/// </summary>
	public class GradeIncreaseTypes : InvenItemSortCompare
	{
		public override int Compare ( EquipTable lhs, EquipTable rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(EquipTable lhs, EquipTable rhs)
		{
			
			this.curType = CompareType.CompareValue((int)lhs.equipGrade, (int)rhs.equipGrade);
			
			if(this.curType != 0)
			{
				// Positive here, while GradeDecreaseTypes negates the same comparison. The two
				// classes differ only in this sign.
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
		
	}
	
	/// <summary>
	/// 등급 내림차순
	/// </summary>
	public class GradeDecreaseTypes : InvenItemSortCompare
	{
		public override int Compare ( EquipTable lhs, EquipTable rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(EquipTable lhs, EquipTable rhs)
		{
			
			this.curType = CompareType.CompareValue((int)lhs.equipGrade, (int)rhs.equipGrade);
			
			if(this.curType != 0)
			{
				return -this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
		
	}
	
	/// <summary>
	/// 종류
	/// </summary>
	public class KindTypes : InvenItemSortCompare
	{
		public override int Compare ( EquipTable lhs, EquipTable rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		/// <summary>
		/// Kind decides first, and rows of the same kind are then split by grade. Both steps are
		/// negated.
		/// </summary>
		public override int CompareValue(EquipTable lhs, EquipTable rhs)
		{
			
			this.curType = CompareType.CompareValue((int)lhs.equipKind, (int)rhs.equipKind);
			if(this.curType != 0)
			{
				return -this.curType;
			}

			this.curType = CompareType.CompareValue((int)lhs.equipGrade, (int)rhs.equipGrade);
			if(this.curType != 0)
			{
				return -this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}		
	}
}
