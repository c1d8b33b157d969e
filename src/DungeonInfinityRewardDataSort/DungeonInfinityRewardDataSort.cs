/*
 * Orders infinity dungeon rewards by idx with an IComparer. The base Compare runs a fixed chain
 * through CompareOhter, which here holds only StageIndex. StageIndex.Compare tests its own key
 * first and on a tie falls back to that chain. Each step writes its result into the public curType
 * field.
 */
namespace DungeonInfinityRewardDataSort
{
	public class InfinityDungeonRewardCompare : System.Collections.Generic.IComparer<InfinityDungeonReward>
	{
		public int curType = 0; 
		public virtual int Compare ( InfinityDungeonReward lhs, InfinityDungeonReward rhs)
		{		
			return CompareOhter(lhs, rhs);
		}
		
		public virtual int CompareValue(InfinityDungeonReward lhs, InfinityDungeonReward rhs)
		{
			return 0;
		}
		
		public int CompareOhter( InfinityDungeonReward lhs, InfinityDungeonReward rhs)
		{	
			curType = new StageIndex().CompareValue(lhs, rhs);
			if(this.curType != 0) 
			{
				return curType;
			}

			return curType;
		}
	}
	
	/// <summary>
	/// 내림차순으로 구성
	/// </summary>
	public class StageIndex : InfinityDungeonRewardCompare
	{
		public override int Compare ( InfinityDungeonReward lhs, InfinityDungeonReward rhs )
		{
			this.curType = this.CompareValue (lhs, rhs);
			
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(InfinityDungeonReward lhs, InfinityDungeonReward rhs)
		{			
			// Negating the CompareType result reverses its order for idx. Equal idx values fall
			// through to the base CompareValue, which returns 0.
			int this_curType = CompareType.CompareValue(lhs.idx, rhs.idx);
			
			if(this_curType != 0)
			{
				return -this_curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
		
	}
}
