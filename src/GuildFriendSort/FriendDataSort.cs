/*
 * Orders guild members for a friend list through IComparer<GuildCustomMember>. Each subclass ranks
 * by one key in CompareValue, and its Compare falls back to further keys when that key ties. The
 * base Compare runs CompareOhter, a fixed chain of grade, then level, then hired soldier crs_idx,
 * and most subclasses reach that chain through base.Compare after testing their own key. Every
 * step writes its result into the curType field before testing it, so the field only ever holds
 * the latest step. Members and their hired_soldier and creatureData are read without null checks,
 * so callers must supply all three.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Ionic.Zlib;


namespace GuildFriendSort {
	public class FriendSortCompare : IComparer<GuildCustomMember>
	{
		/// <summary>
		/// Holds only the latest step's result; each Compare and CompareValue overwrites it before
		/// testing it.
		/// </summary>
		public int curType;
		public FriendSortCompare ()
		{}

		public virtual int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			return CompareOhter (lhs, rhs);
		}

		/// <summary>
		/// Returns 0, so a subclass that ends with base.CompareValue, or its negation, reports a
		/// tie on its own key; -0 is still 0.
		/// </summary>
		public virtual int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			return 0;
		}

		/// <summary>
		/// Each step builds a fresh comparer and uses only its CompareValue, so no step recurses
		/// into another Compare. The result is 0 only when grade, level and crs_idx all match.
		/// </summary>
		public int CompareOhter (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = new DecreaseGradeTypes ().CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			
			curType = new LevelTypes ().CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			
			curType = new DataIDTypes ().CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return 0;
		}
	}

	/// <summary>
	/// 用[용병등급]비교 합니다. (1:2:3)
	/// </summary>
	public class DecreaseGradeTypes : FriendSortCompare
	{
		public DecreaseGradeTypes ()
		{
		}

		/// <summary>
		/// Spells out the same three steps as CompareOhter, so the result equals base.Compare;
		/// grade is tested first either way.
		/// </summary>
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;

			curType = new LevelTypes ().CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;

			curType = new DataIDTypes ().CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;

			return 0;
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			// The sign follows CompareType.CompareValue directly; IncreaseGradeTypes runs the same
			// test with the sign flipped.
			curType = CompareType.CompareValue ((int)lhs.hired_soldier.grade, (int)rhs.hired_soldier.grade);
			if (curType != 0)
				return curType;
			return base.CompareValue (lhs, rhs);
		}
	}

	/// <summary>
	/// 用[용병등급]비교 합니다. (3:2:1)
	/// </summary>
	public class IncreaseGradeTypes : FriendSortCompare
	{
		public IncreaseGradeTypes ()
		{
		}

		/// <summary>
		/// Reverses every key, not just grade: passing rhs, lhs to the level and crs_idx steps
		/// flips their sign the same way the negation in CompareValue flips grade. Example: with
		/// equal grades and levels 10 and 20, the result is the opposite of what CompareOhter gives
		/// for the same pair.
		/// </summary>
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;

			curType = new LevelTypes ().CompareValue (rhs, lhs);
			if (curType != 0)
				return curType;

			curType = new DataIDTypes ().CompareValue (rhs, lhs);
			if (curType != 0)
				return curType;

			return 0;
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareType.CompareValue ((int)lhs.hired_soldier.grade, (int)rhs.hired_soldier.grade);
			if (curType != 0)
				return -curType;
			return -base.CompareValue (lhs, rhs);
		}
	}

	/// <summary>
	/// 用[레벨]비교 합니다.
	/// </summary>
	public class LevelTypes : FriendSortCompare
	{
		public LevelTypes ()
		{
		}

		/// <summary>
		/// Level is checked here and again inside base.Compare, because CompareOhter repeats it
		/// after grade. On that second check level can only tie, so the effective order is level,
		/// grade, crs_idx.
		/// </summary>
		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareType.CompareValue (lhs.creatureData.level, rhs.creatureData.level);
			if (curType != 0)
				return curType;
			return base.CompareValue (lhs, rhs);
		}
	}

	/// <summary>
	/// 用[직업]비교 합니다.
	/// </summary>
	public class JobTypes : FriendSortCompare
	{
		public JobTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			// The negation makes job order the reverse of CompareType's order on the enum's
			// integer values.
			curType = CompareType.CompareValue ((int)lhs.creatureData.jobType, (int)rhs.creatureData.jobType);
			if (curType != 0)
				return -curType;
			return -base.CompareValue (lhs, rhs);
		}
	}

	/// <summary>
	/// 用[이름]비교 합니다.
	/// </summary>
	public class NameTypes : FriendSortCompare
	{
		public NameTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			// Nicknames go to CompareType's overload for them without negation; on a tie Compare
			// moves on to grade, level and crs_idx.
			curType = CompareType.CompareValue (lhs.guild_member_nick, rhs.guild_member_nick);
			if (curType != 0)
				return curType;
			return base.CompareValue (lhs, rhs);
		}
	}

	/// <summary>
	/// 用[용병고유넘버]비교 합니다.
	/// </summary>
	public class DataIDTypes : FriendSortCompare
	{
		public DataIDTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			// crs_idx is ranked with the sign flipped, the same direction CompareOhter uses for
			// its last step.
			curType = CompareType.CompareValue (lhs.hired_soldier.crs_idx, rhs.hired_soldier.crs_idx);
			if (curType != 0)
				return -curType;
			return -base.CompareValue (lhs, rhs);
		}
	}

	/// <summary>
	/// 用[바위]비교 합니다. (바위>가위>보)
	/// </summary>
	public class RockJobTypes : FriendSortCompare
	{
		public RockJobTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			JobType lhsVal = lhs.creatureData.jobType;
			JobType rhsVal = rhs.creatureData.jobType;
			// Passes the job types in the order Intellect, Dexterity, Strength to CompareType's
			// three-value overload. PaperJobTypes and ScissorJobTypes pass rotations of the same
			// three, and that order is all that separates the three classes.
			return CompareType.CompareValue (lhsVal, rhsVal, JobType.Intellect, JobType.Dexterity, JobType.Strength);
		}

	}

	/// <summary>
	/// 用[보]비교 합니다.(보>바위>가위)
	/// </summary>
	public class PaperJobTypes : FriendSortCompare
	{

		public PaperJobTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			JobType lhsVal = lhs.creatureData.jobType;
			JobType rhsVal = rhs.creatureData.jobType;
			// Same overload as RockJobTypes, with the order rotated to Strength, Intellect,
			// Dexterity.
			return CompareType.CompareValue (lhsVal, rhsVal, JobType.Strength, JobType.Intellect, JobType.Dexterity);
		}
	}

	/// <summary>
	/// 用[가위]비교 합니다.(가위>보>바위)
	/// </summary>
	public class ScissorJobTypes : FriendSortCompare
	{
		public ScissorJobTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			JobType lhsVal = lhs.creatureData.jobType;
			JobType rhsVal = rhs.creatureData.jobType;
			// Same overload again, rotated to Dexterity, Strength, Intellect.
			return CompareType.CompareValue (lhsVal, rhsVal, JobType.Dexterity, JobType.Strength, JobType.Intellect);
		}

	}

	/// <summary>
	/// 用[추가한 날짜]비교 합니다.
	/// </summary>
	public class AddTypes : FriendSortCompare
	{
		public AddTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			// Compares registration times as raw tick counts and flips the sign, so the order runs
			// opposite to CompareType's order on longs. Equal ticks fall through to the base
			// chain.
			curType = CompareType.CompareValue (lhs.reg_date.Ticks, rhs.reg_date.Ticks);
			if (curType != 0)
				return -curType;
			return -base.CompareValue (lhs, rhs);
		}
	}

	/// <summary>
	/// 用[마지막 접속시간]비교 합니다.
	/// </summary>
	public class LastLoginTimeDecreaseTypes : FriendSortCompare
	{
		public LastLoginTimeDecreaseTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			// Same tick comparison on last_play_date, with the sign flipped.
			curType = CompareType.CompareValue (lhs.last_play_date.Ticks, rhs.last_play_date.Ticks);
			if (curType != 0)
				return - curType;
			return -base.CompareValue (lhs, rhs);
		}
	}

	public class PowerTypes : FriendSortCompare
	{
		public PowerTypes ()
		{
		}

		public override int Compare (GuildCustomMember lhs, GuildCustomMember rhs)
		{
			curType = CompareValue (lhs, rhs);
			if (curType != 0)
				return curType;
			return base.Compare (lhs, rhs);
		}

		public override int CompareValue (GuildCustomMember lhs, GuildCustomMember rhs)
		{

			// Combat power is computed with the flag true for both members on every comparison,
			// and the two values are compared without negation. The mercenary PowerTypes passes
			// false instead.
			int lhsVal = GameRule.GetCombatPower (lhs.creatureData, true);
			int rhsVal = GameRule.GetCombatPower (rhs.creatureData, true);
			return CompareType.CompareValue (lhsVal, rhsVal);
		}
	}

}
