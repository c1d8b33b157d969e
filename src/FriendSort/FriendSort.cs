/// Fried Sort Compare
/// 正렬 하기 위한 class 모음.
/// 기본 혹은 동일 설정시 정렬 기준 선정하는 역활

using System.Collections.Generic;

namespace FriendSort
{
	public class FriendSortCompare : IComparer<FriendInfo>
	{
		/// <summary>
		/// Holds the result of the latest comparison step and is overwritten on each call.
		/// </summary>
		public int curType = 0; 
		public virtual int Compare (FriendInfo lhs, FriendInfo rhs)
		{		
			return CompareOhter(lhs, rhs);
		}
		
		public virtual int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			return 0;
		}
		
		/// <summary>
		/// Default order for friends is grade, level, creature data id, then combat power. Each
		/// step is a new instance whose CompareValue is called, so the chain never re-enters
		/// itself, and 0 means every key tied.
		/// </summary>
		public int CompareOhter(FriendInfo lhs, FriendInfo rhs)
		{	
			// Grade comes from DecreaseGradeTypes, whose CompareValue keeps CompareType's sign.
			curType = new DecreaseGradeTypes().CompareValue(lhs, rhs);
			if(curType != 0) 
			{
				return curType;
			}
			
			curType = new LevelTypes().CompareValue(lhs, rhs);
			if(curType != 0) 
			{
				return curType;
			}
			
			curType = new DataIDTypes().CompareValue(lhs, rhs);
			if(curType != 0)
			{
				return curType;
			}

			curType = new PowerTypes().CompareValue(lhs, rhs);
			if(curType != 0)
			{
				return curType;
			}


			return 0;
		}
	}

	/// <summary>
	/// 등급내림차순
	/// </summary>
	public class DecreaseGradeTypes : FriendSortCompare
	{
		/// <summary>
		/// Unlike most subclasses, this stops after grade, level and data id and returns 0 instead
		/// of falling back to the default chain. Combat power therefore never decides here.
		/// </summary>
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			this.curType = new LevelTypes().CompareValue(lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			this.curType = new DataIDTypes().CompareValue(lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return 0;
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Compares the grade of each friend's first creature, left in CompareType's order.
			this.curType = CompareType.CompareValue((int)lhs.firstCreatureData.grade, (int)rhs.firstCreatureData.grade);
			
			if(this.curType != 0)
			{
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
	}
	/// <summary>
	/// 등급 오름차순
	/// </summary>
	public class IncreaseGradeTypes : FriendSortCompare
	{
		/// <summary>
		/// Like DecreaseGradeTypes.Compare, it returns 0 after three keys instead of calling
		/// base.Compare.
		/// </summary>
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			// Arguments are swapped, which reverses the level and data id steps relative to
			// DecreaseGradeTypes, matching the negated grade.
			this.curType = new LevelTypes().CompareValue(rhs, lhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			this.curType = new DataIDTypes().CompareValue(rhs, lhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return 0;
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = CompareType.CompareValue((int)lhs.firstCreatureData.grade, (int)rhs.firstCreatureData.grade);
			
			if(this.curType != 0)
			{
				// Negated grade is the only key change from DecreaseGradeTypes. For example, a
				// CompareType result of 1 for grades 5 and 3 becomes -1 here.
				return -this.curType;
			}

			// The base CompareValue returns 0, so this negation still yields 0.
			return -base.CompareValue(lhs, rhs);
		}
	}
	
	/// <summary>
	/// 레벨
	/// </summary>
	public class LevelTypes : FriendSortCompare
	{	
		/// <summary>
		/// On equal level, the default chain runs from grade and compares level again.
		/// </summary>
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Level is kept in CompareType's order, not negated.
			this.curType = CompareType.CompareValue(lhs.firstCreatureData.level, rhs.firstCreatureData.level);
			
			if(this.curType != 0)
			{
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
	}

	/// <summary>
	/// 타입
	/// </summary>
	public class JobTypes : FriendSortCompare
	{
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// jobType is cast to byte and then to int before comparing, and the result is negated.
			this.curType = CompareType.CompareValue((int)(byte)lhs.firstCreatureData.jobType, (int)(byte)rhs.firstCreatureData.jobType);
			
			if(this.curType != 0)
			{
				return -this.curType;
			}
			
			return -base.CompareValue(lhs, rhs);
		}
	}
	
	/// <summary>
	/// 이름
	/// </summary>
	public class NameTypes : FriendSortCompare
	{
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Name order follows CompareType without negation. NameTypesInverse is the same step
			// with the sign flipped.
			this.curType = CompareType.CompareValue(lhs.nickName, rhs.nickName);
			
			if(this.curType != 0)
			{
				return this.curType;
			}
			
			return base.CompareValue(lhs, rhs);
		}
	}
	/// <summary>
	/// 이름 내림차순
	/// </summary>
	public class NameTypesInverse : FriendSortCompare
	{
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if (this.curType != 0) {
				return curType;
			}
			
			// On equal nicknames, the whole default chain is negated, reversing grade, level, data
			// id and power along with the name.
			return -base.Compare (lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = CompareType.CompareValue(lhs.nickName, rhs.nickName);
			
			if(this.curType != 0)
			{
				return -this.curType;
			}
			
			return -base.CompareValue(lhs, rhs);
		}
	}
	
	/// <summary>
	/// 크리쳐 아이디 숫자로 순서 만들기 ( 기본 아이디순서 반대)
	/// </summary>
	public class DataIDTypes : FriendSortCompare
	{
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = CompareType.CompareValue(lhs.firstCreatureData.dataId, rhs.firstCreatureData.dataId);
			
			if(this.curType != 0)
			{
				// Negated, so creature data ids run opposite to CompareType's order.
				return -this.curType;
			}
			
			return -base.CompareValue(lhs, rhs);
		}
	}
	
	/// <summary>
	/// 바위
	/// </summary>
	public class RockJobTypes : FriendSortCompare
	{
		/// <summary>
		/// A tie on job rank falls back to the default chain.
		/// </summary>
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			JobType jobL = lhs.firstCreatureData.jobType;
			JobType jobR = rhs.firstCreatureData.jobType;
			
			// Passes three job types in a fixed order. The Paper and Scissor classes pass
			// rotations of the same three, so each class ranks jobs from a different starting
			// point. The result is returned as is, with no fallback to base.
			return CompareType.CompareValue(jobL, jobR, JobType.Scissor, JobType.Rock, JobType.Paper);
		}
	}
	/// <summary>
	/// 보자기
	/// </summary>
	public class PaperJobTypes : FriendSortCompare
	{
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			JobType jobL = lhs.firstCreatureData.jobType;
			JobType jobR = rhs.firstCreatureData.jobType;
			
			return CompareType.CompareValue(jobL, jobR, JobType.Paper, JobType.Scissor, JobType.Rock);
		}
	}
	/// <summary>
	/// 가위
	/// </summary>
	public class ScissorJobTypes : FriendSortCompare
	{
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			JobType jobL = lhs.firstCreatureData.jobType;
			JobType jobR = rhs.firstCreatureData.jobType;
			
			return CompareType.CompareValue(jobL, jobR, JobType.Rock, JobType.Paper, JobType.Scissor);
		}
	}

	/// <summary>
	/// 리스트 등록 순서대로
	/// </summary>
	public class AddTypes : FriendSortCompare
	{
	
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}

			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Sorts by listIndex in reverse of CompareType's order. Equal indexes fall to the base
			// value 0, which negates to 0.
			this.curType = CompareType.CompareValue(lhs.listIndex, rhs.listIndex);
			
			if(this.curType != 0)
			{
				return -this.curType;
			}
			
			return -base.CompareValue(lhs, rhs);
		}
		
	}

	/// <summary>
	/// 접속 시간 내림차순
	/// </summary>
	public class LastLoginTimeDecreaseTypes : FriendSortCompare
	{
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Ticks turn lastPlayTime into a long count of 100-nanosecond units, so the full value
			// is compared. The result is negated, reversing CompareType's order.
			this.curType = CompareType.CompareValue(lhs.lastPlayTime.Ticks, rhs.lastPlayTime.Ticks);
			
			if(this.curType != 0)
			{
				return -this.curType;
			}
			
			return -base.CompareValue(lhs, rhs);
		}
	}

	/// <summary>
	/// 크리쳐 파워 순서 만들기 (전투력)
	/// </summary>
	public class PowerTypes : FriendSortCompare
	{
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			// Reached only on equal power. The default chain then compares power again as its last
			// step.
			return base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			int lhs_power = 0;
			int rhs_power = 0;
			
			// Combat power comes from GameRule.GetCombatPower on each friend's first creature,
			// with true as the second argument. The result is returned directly, so equal power
			// gives 0 rather than reaching base.
			lhs_power = GameRule.GetCombatPower(lhs.firstCreatureData, true);
			
			rhs_power = GameRule.GetCombatPower(rhs.firstCreatureData, true);
			
			return CompareType.CompareValue(lhs_power, rhs_power);
		}
	}

	
	/// <summary>
	/// 크리쳐 파워 순서 만들기 (전투력)
	/// </summary>
	public class PowerTypesInverse : FriendSortCompare
	{
		public override int Compare (FriendInfo lhs, FriendInfo rhs)
		{
			this.curType = this.CompareValue (lhs, rhs);
			if(this.curType != 0)
			{
				return curType;
			}
			
			// Equal power reverses the full default chain, which itself includes power again.
			return -base.Compare(lhs, rhs);
		}
		
		public override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			int lhs_power = 0;
			int rhs_power = 0;

			lhs_power = GameRule.GetCombatPower(lhs.firstCreatureData, true);
			
			rhs_power = GameRule.GetCombatPower(rhs.firstCreatureData, true);

			// Negated, the only difference from PowerTypes in this method.
			return -CompareType.CompareValue(lhs_power, rhs_power);
		}
	}
}
