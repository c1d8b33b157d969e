/*
 * Mirrors the friend-list comparers for guild mercenaries, with the same grade, level and crs_idx
 * chain in CompareOhter and the same one-key-then-fallback pattern in each subclass. Here the keys
 * come from hired_guild_soldier and guildMercenaryCreatureData. Every CompareValue first ranks a
 * null member, or a member lacking the field it reads, after one that has it. Those presence
 * checks return -1 or 1 before any negation, so classes that reverse their own key still put
 * missing data last. NameTypesInverse is the only class whose Compare also negates the whole
 * fallback chain.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Ionic.Zlib;


namespace GuildMercenarySort{
	public class MercenarySortCompare : IComparer<GuildCustomMember>
	{
		/// <summary>
		/// Holds only the latest step's result; each Compare and CompareValue writes it before
		/// testing it.
		/// </summary>
		public int curType;
		public MercenarySortCompare ()
		{}
		
		public virtual int Compare(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			return CompareOhter(lhs, rhs);
		}
		
		public virtual int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs)
		{                
			return 0;
		}
		
		/// <summary>
		/// Each step calls CompareValue on a fresh comparer, so the presence checks in
		/// DecreaseGradeTypes, LevelTypes and DataIDTypes run in turn. A member with no hired
		/// soldier loses at the first step, and one with no creature data loses at the second.
		/// </summary>
		public int CompareOhter(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = new DecreaseGradeTypes().CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			
			curType = new LevelTypes().CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			
			curType = new DataIDTypes().CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return 0;
		}
	}
	
	/// <summary>
	/// 用[용병등급]비교 합니다. (1:2:3)
	/// </summary>
	public class DecreaseGradeTypes : MercenarySortCompare
	{
		public DecreaseGradeTypes()
		{
		}
		
		public override int Compare(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			
			curType = new LevelTypes().CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			
			curType = new DataIDTypes().CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			
			return 0;
		}
		
		public override int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			// A null member goes after a non-null one: (member, null) gives -1 and (null, member)
			// gives 1.
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			// A member without a hired soldier sorts after one with; if both lack one, grade
			// is skipped.
			if (lhs.hired_guild_soldier != null && rhs.hired_guild_soldier == null) return -1;
			if (lhs.hired_guild_soldier == null && rhs.hired_guild_soldier != null) return 1;
			if (lhs.hired_guild_soldier == null) return base.CompareValue (lhs, rhs);
			curType = CompareType.CompareValue ((int)lhs.hired_guild_soldier.grade, (int)rhs.hired_guild_soldier.grade);
			if(curType != 0)
				return curType;
			return base.CompareValue (lhs, rhs);
		}
	}
	
	/// <summary>
	/// 用[용병등급]비교 합니다. (3:2:1)
	/// </summary>
	public class IncreaseGradeTypes : MercenarySortCompare
	{
		public IncreaseGradeTypes()
		{
		}
		
		public override int Compare(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			
			// Because the arguments are swapped, level and crs_idx are reversed, and so are the
			// presence checks inside these steps. At the level step, a member lacking
			// guildMercenaryCreatureData therefore comes before one that has it.
			curType = new LevelTypes().CompareValue(rhs, lhs);
			if(curType != 0)
				return curType;
			
			curType = new DataIDTypes().CompareValue(rhs, lhs);
			if(curType != 0)
				return curType;
			
			return 0;
		}
		
		public override int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			// These presence results are not negated, so members without a soldier stay last even
			// though grade itself is reversed.
			if (lhs.hired_guild_soldier != null && rhs.hired_guild_soldier == null) return -1;
			if (lhs.hired_guild_soldier == null && rhs.hired_guild_soldier != null) return 1;
			if (lhs.hired_guild_soldier == null) return -base.CompareValue (lhs, rhs);
			curType = CompareType.CompareValue ((int)lhs.hired_guild_soldier.grade, (int)rhs.hired_guild_soldier.grade);
			if(curType != 0)
				return -curType;
			return -base.CompareValue (lhs, rhs);
		}
	}
	
	/// <summary>
	/// 用[레벨]비교 합니다.
	/// </summary>
	public class LevelTypes : MercenarySortCompare
	{
		public LevelTypes ()
		{
		}
		
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}
		
		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			// Members without creature data go last; if both lack it, level is skipped.
			if (lhs.guildMercenaryCreatureData != null && rhs.guildMercenaryCreatureData == null) return -1;
			if (lhs.guildMercenaryCreatureData == null && rhs.guildMercenaryCreatureData != null) return 1;
			if (lhs.guildMercenaryCreatureData == null) return base.CompareValue (lhs, rhs);
			// Level is not negated. LevelTypes.Compare then falls back to base.Compare, which
			// checks grade and level again before crs_idx.
			curType = CompareType.CompareValue (lhs.guildMercenaryCreatureData.level, rhs.guildMercenaryCreatureData.level);
			if(curType != 0)
				return curType;
			return base.CompareValue (lhs, rhs);
		}
	}
	
	/// <summary>
	/// 用[직업]비교 합니다.
	/// </summary>
	public class JobTypes : MercenarySortCompare
	{
		public JobTypes ()
		{
		}
		
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}
		
		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			// Missing creature data still goes last; only the job comparison below is negated. If
			// both members lack it, the next line returns -0, which is a tie.
			if (lhs.guildMercenaryCreatureData != null && rhs.guildMercenaryCreatureData == null) return -1;
			if (lhs.guildMercenaryCreatureData == null && rhs.guildMercenaryCreatureData != null) return 1;
			if (lhs.guildMercenaryCreatureData == null) return -base.CompareValue (lhs, rhs);
			curType = CompareType.CompareValue ((int)lhs.guildMercenaryCreatureData.jobType, (int)rhs.guildMercenaryCreatureData.jobType);
			if(curType != 0)
				return -curType;
			return -base.CompareValue (lhs, rhs);
		}
	}

    /// <summary>
    /// 用[닉네임]비교 합니다.
    /// </summary>
    public class NameTypes : MercenarySortCompare {
        public NameTypes() {
        }


        public override int Compare(GuildCustomMember lhs, GuildCustomMember rhs) {
            curType = CompareValue(lhs, rhs);
            if (curType != 0) return curType;
            return base.Compare(lhs, rhs);
        }


        public override int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs) {
            if (lhs != null && rhs == null) return -1;
            if (lhs == null && rhs != null) return 1;

            // Only the members themselves are null-checked; the nickname strings go straight to
            // CompareType's overload for them.
            curType = CompareType.CompareValue(lhs.guild_member_nick, rhs.guild_member_nick);
            if (curType != 0) return curType;
            return base.CompareValue(lhs, rhs);
        }
    }

    /// <summary>
    /// 用[닉네임(역순서)]비교 합니다.
    /// </summary>
    public class NameTypesInverse : MercenarySortCompare {
        public NameTypesInverse() {
        }


        public override int Compare(GuildCustomMember lhs, GuildCustomMember rhs) {
            curType = CompareValue(lhs, rhs);
            if (curType != 0) return curType;
            // Negating base.Compare reverses grade, level and crs_idx along with the name. It also
            // flips the presence checks inside those steps, so on a name tie a member without a
            // soldier comes first.
            return -base.Compare(lhs, rhs);
        }


        public override int CompareValue(GuildCustomMember lhs, GuildCustomMember rhs) {
            if (lhs != null && rhs == null) return -1;
            if (lhs == null && rhs != null) return 1;

            curType = CompareType.CompareValue(lhs.guild_member_nick, rhs.guild_member_nick);
            // The nickname result is negated, but the null-member checks above are not, so a null
            // member still sorts last.
            if (curType != 0) return -curType;
            return -base.CompareValue(lhs, rhs);
        }
    }

    /// <summary>
    /// 用[용병고유넘버]비교 합니다.
    /// </summary>
    public class DataIDTypes : MercenarySortCompare
	{
		public DataIDTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}
		
		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			// A missing soldier goes last, and with no soldier on either side crs_idx ties.
			if (lhs.hired_guild_soldier != null && rhs.hired_guild_soldier == null) return -1;
			if (lhs.hired_guild_soldier == null && rhs.hired_guild_soldier != null) return 1;
			if (lhs.hired_guild_soldier == null) return -base.CompareValue (lhs, rhs);
			curType = CompareType.CompareValue (lhs.hired_guild_soldier.crs_idx, rhs.hired_guild_soldier.crs_idx);
			if(curType != 0)
				return -curType;
			return -base.CompareValue (lhs, rhs);
		}
	}
	
	/// <summary>
	/// 用[바위]비교 합니다. (바위>가위>보)
	/// </summary>
	public class RockJobTypes : MercenarySortCompare
	{
		public RockJobTypes ()
		{
		}
		
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}
		
		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			if (lhs.guildMercenaryCreatureData != null && rhs.guildMercenaryCreatureData == null) return -1;
			if (lhs.guildMercenaryCreatureData == null && rhs.guildMercenaryCreatureData != null) return 1;
			// When both members lack creature data the job key is a plain tie, and Compare falls
			// back to base.Compare.
			if (lhs.guildMercenaryCreatureData == null) return 0;
			JobType lhsVal = lhs.guildMercenaryCreatureData.jobType;
			JobType rhsVal = rhs.guildMercenaryCreatureData.jobType;
			// Same three-value overload and Intellect, Dexterity, Strength order as the
			// friend-list RockJobTypes.
			return CompareType.CompareValue(lhsVal, rhsVal, JobType.Intellect, JobType.Dexterity, JobType.Strength);
		}
		
	}
	
	/// <summary>
	/// 用[보]비교 합니다.(보>바위>가위)
	/// </summary>
	public class PaperJobTypes : MercenarySortCompare
	{
		public PaperJobTypes ()
		{
		}
		
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}
		
		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			if (lhs.guildMercenaryCreatureData != null && rhs.guildMercenaryCreatureData == null) return -1;
			if (lhs.guildMercenaryCreatureData == null && rhs.guildMercenaryCreatureData != null) return 1;
			if (lhs.guildMercenaryCreatureData == null) return 0;
			JobType lhsVal = lhs.guildMercenaryCreatureData.jobType;
			JobType rhsVal = rhs.guildMercenaryCreatureData.jobType;
			// Rotated to Strength, Intellect, Dexterity.
			return CompareType.CompareValue(lhsVal, rhsVal, JobType.Strength, JobType.Intellect, JobType.Dexterity);
		}
	}
	
	/// <summary>
	/// 用[가위]비교 합니다.(가위>보>바위)
	/// </summary>
	public class ScissorJobTypes : MercenarySortCompare
	{
		public ScissorJobTypes ()
		{
		}
		
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}
		
		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			if (lhs.guildMercenaryCreatureData != null && rhs.guildMercenaryCreatureData == null) return -1;
			if (lhs.guildMercenaryCreatureData == null && rhs.guildMercenaryCreatureData != null) return 1;
			if (lhs.guildMercenaryCreatureData == null) return 0;
			JobType lhsVal = lhs.guildMercenaryCreatureData.jobType;
			JobType rhsVal = rhs.guildMercenaryCreatureData.jobType;
			// Rotated to Dexterity, Strength, Intellect.
			return CompareType.CompareValue(lhsVal, rhsVal, JobType.Dexterity, JobType.Strength, JobType.Intellect);
		}
	}

	/// <summary>
	/// 用[추가한 날짜]비교 합니다.
	/// </summary>
	public class AddTypes : MercenarySortCompare
	{
		public AddTypes ()
		{
		}
		
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}
		
		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			// reg_date gets no presence check of its own. The tick comparison is negated, as in
			// the friend-list AddTypes.
			curType = CompareType.CompareValue (lhs.reg_date.Ticks, rhs.reg_date.Ticks);
			if(curType != 0)
				return - curType;
			return -base.CompareValue (lhs, rhs);
		}
	}
	
	/// <summary>
	/// 用[마지막 접속시간]비교 합니다.
	/// </summary>
	public class LastLoginTimeDecreaseTypes : MercenarySortCompare
	{
		public LastLoginTimeDecreaseTypes ()
		{
		}
		
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}
		
		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			// Same negated tick comparison, on last_play_date.
			curType = CompareType.CompareValue (lhs.last_play_date.Ticks, rhs.last_play_date.Ticks);
			if(curType != 0)
				return - curType;
			return -base.CompareValue (lhs, rhs);
		}
	}
	
	public class PowerTypes : MercenarySortCompare
	{
		public PowerTypes ()
		{
		}
		
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue(lhs, rhs);
			if(curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}
		
		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			if (lhs != null && rhs == null) return -1;
			if (lhs == null && rhs != null) return 1;
			// Unlike the friend-list PowerTypes, this passes guildMercenaryCreatureData with the
			// flag false. Only the member is null-checked above, not its creature data, and the
			// result is not negated.
			int lhsVal = GameRule.GetCombatPower(lhs.guildMercenaryCreatureData, false);
			int rhsVal = GameRule.GetCombatPower(rhs.guildMercenaryCreatureData, false);
			return CompareType.CompareValue(lhsVal, rhsVal);
		}
	}
}
