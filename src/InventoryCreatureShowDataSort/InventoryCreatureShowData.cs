/*
 * Orders creature entries shown in the inventory. The default chain in CompareOhter ranks by gene
 * collection progress, then creature id, then name. Each subclass's Compare tests its own key
 * before falling back to that chain through base.Compare. The Pair classes rank by data about the
 * linked invenCreatureData and turn a missing link into a large fixed offset. Chain steps are
 * fresh instances whose CompareValue is called, and curType keeps the latest step's result.
 */
namespace InventoryCreatureShowDataSort
{
	public class InvenItemSortCompare : System.Collections.Generic.IComparer<InventoryCreatureShowData>
	{
		public int curType = 0; 
		public virtual int Compare ( InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{		
			return CompareOhter(lhs, rhs);
		}
		
		public virtual int CompareValue(InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{
			return 0;
		}
		
		public int CompareOhter( InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{	
			curType = new GeneTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}			

			curType = new DataIDTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}
			
			curType = new NameTypes().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}

			return curType;
		}
	}

	// 유전자
	public class GeneTypes : InvenItemSortCompare
	{
		public override int Compare ( InventoryCreatureShowData lhs, InventoryCreatureShowData rhs )
		{
			this.curType = this.CompareValue (lhs, rhs);

			if(this.curType != 0)
			{
				return curType;
			}

			return base.Compare(lhs, rhs);
		}

		public override int CompareValue(InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{

			GeneData lhsGene = GeneDataManager.instance.GetGeneData(lhs.creatureData.creatureId);
			GeneData rhsGene = GeneDataManager.instance.GetGeneData(rhs.creatureData.creatureId);
			
			// An entry with gene data sorts before one without, since -1 places lhs first. Two
			// entries without gene data skip the ratio and fall to the base value 0.
			if( lhsGene != null && rhsGene == null )
			{				
				return -1;
			}
			else if ( lhsGene == null && rhsGene != null )
			{				
				return 1;
			}
			else if( lhsGene != null && rhsGene != null )
			{
				
				// Progress is haveCount divided by needCount in float; for example, 3 of 10 gives
				// 0.3 and 5 of 10 gives 0.5. A needCount of 0 yields infinity, or NaN when
				// haveCount is also 0, rather than an exception.
				float lhsHaveCnt = (float)lhsGene.haveCount/(float)lhsGene.needCount;
				float rhsHaveCnt = (float)rhsGene.haveCount/(float)rhsGene.needCount;

				this.curType = CompareType.CompareValue(lhsHaveCnt, rhsHaveCnt);
				if(this.curType != 0)
				{
					return this.curType;
				}				
			}

			return base.CompareValue(lhs, rhs);
		}
	}	
	
	// 이름
	public class NameTypes : InvenItemSortCompare
	{
		public override int Compare ( InventoryCreatureShowData lhs, InventoryCreatureShowData rhs )
		{
			this.curType = this.CompareValue (lhs, rhs);
			
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}

		public override int CompareValue(InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{
			this.curType = CompareType.CompareValue(lhs.creatureData.name, rhs.creatureData.name);
			if(this.curType != 0)
			{
				// Negated, so names run opposite to CompareType's order. The -base.CompareValue
				// fallback is -0, which is still 0.
				return -this.curType;
			}
			
			return -base.CompareValue(lhs, rhs);
		}

	}

	// 아이디
	public class DataIDTypes : InvenItemSortCompare
	{
		public override int Compare ( InventoryCreatureShowData lhs, InventoryCreatureShowData rhs )
		{
			// Uses a local rather than curType, so this Compare leaves curType as set inside
			// CompareValue.
			int i = this.CompareValue (lhs, rhs);
			
			if(i != 0)
			{
				return i;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{
			this.curType = CompareType.CompareValue(lhs.creatureData.creatureId, rhs.creatureData.creatureId);
			
			if(this.curType != 0)
			{
				return this.curType;
			}

			return base.CompareValue(lhs, rhs);
		}
		
	}

	public class PairCombatPowerTypes : InvenItemSortCompare
	{
		public override int Compare ( InventoryCreatureShowData lhs, InventoryCreatureShowData rhs )
		{			
			int value = this.CompareValue (lhs, rhs);
			
			if(value != 0)
			{
				return value;
			}
			
			return base.Compare(lhs, rhs);
		}


		int GetPairCombatPower(InventoryCreatureShowData Data)
		{
			int value = 0;
			if(Data.invenCreatureData != null)	
			{
				value = value + GameRule.GetCombatPower(Data.invenCreatureData, true);
			}
			else
			{
				// A creature without a pair scores exactly -1000000, since value starts at 0. This
				// sets it apart from any paired creature whose combat power is above that.
				value =value - 1000000;
			}

			return value;
		}
			
		public override int CompareValue(InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{
			int lhsValue = GetPairCombatPower(lhs);
			int rhsValue = GetPairCombatPower(rhs);

			// Returned directly, so equal scores give 0 without reaching base.
			return CompareType.CompareValue(lhsValue, rhsValue);
		}
		
	}


	public class PairGradeSumTypes : InvenItemSortCompare
	{
		public override int Compare ( InventoryCreatureShowData lhs, InventoryCreatureShowData rhs )
		{			
			int i = this.CompareValue (lhs, rhs);
			
			if(i != 0)
			{
				return i;
			}
			
			return base.Compare(lhs, rhs);
		}

		int GetPairGradeSum(InventoryCreatureShowData Data)
		{
			int value =0 ;
			if(Data.invenCreatureData !=null )
			{
				value = value + (int)Data.invenCreatureData.grade;
			}
			else
			{
				// A missing pair scores exactly -10000, set apart from paired entries whose grade
				// value is above that.
				value =value - 10000;
			}

			return value;
		}

		public override int CompareValue(InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{
			this.curType = CompareType.CompareValue(GetPairGradeSum(lhs), GetPairGradeSum(rhs));

			if(this.curType != 0)
			{
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}		
	}

	// 타입
	public class PairJobTypes : InvenItemSortCompare
	{
		public override int Compare ( InventoryCreatureShowData lhs, InventoryCreatureShowData rhs )
		{			
			int i = this.CompareValue (lhs, rhs);
			
			if(i != 0)
			{
				return i;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		int GetPairJobTypeSum(InventoryCreatureShowData Data)
		{
			// Weight is 10 raised to the power of 3 minus creatureType, cast to int. Type 1 gives
			// 100, type 3 gives 1, and any type above 3 gives 0 because the fraction truncates.
			int value = (int)(System.Math.Pow(10, 3-Data.creatureData.creatureType)) ;
			if(Data.invenCreatureData !=null )
			{
				// Having a pair adds 10000, so for types 0 and above every paired entry outscores
				// every unpaired one. For example, type 1 paired scores 10100 and unpaired scores
				// 100.
				value = value + 10000;
			}

			return value ;
		}
		
		
		public override int CompareValue(InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{
			this.curType = CompareType.CompareValue(GetPairJobTypeSum(lhs), GetPairJobTypeSum(rhs));
			
			if(this.curType != 0)
			{
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}		
	}

}
