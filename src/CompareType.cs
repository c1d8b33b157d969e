using System;

/// <summary>
/// The one comparison every sort class uses. Its usual sign puts the larger value first
/// (descending numbers, true before false, names from Z to A); a sort that wants the other way
/// swaps its arguments or negates the result.
/// </summary>
public static class CompareType
{
	public static int CompareValue(int lhs, int rhs)
	{
		return rhs.CompareTo(lhs);
	}

	public static int CompareValue(long lhs, long rhs)
	{
		return rhs.CompareTo(lhs);
	}

	public static int CompareValue(float lhs, float rhs)
	{
		return rhs.CompareTo(lhs);
	}

	public static int CompareValue(bool lhs, bool rhs)
	{
		return rhs.CompareTo(lhs);
	}

	public static int CompareValue(string lhs, string rhs)
	{
		return Math.Sign(string.CompareOrdinal(rhs, lhs));
	}

	public static int CompareValue(JobType lhs, JobType rhs)
	{
		return ((int)rhs).CompareTo((int)lhs);
	}

	/// <summary>
	/// Ranks the two jobs by the order given: first, then second, then third; a job outside the
	/// three comes after them, and two such jobs compare by value.
	/// </summary>
	public static int CompareValue(JobType lhs, JobType rhs, JobType first, JobType second, JobType third)
	{
		int lhsRank = GetJobRank(lhs, first, second, third);
		int rhsRank = GetJobRank(rhs, first, second, third);
		if (lhsRank != rhsRank)
		{
			return lhsRank.CompareTo(rhsRank);
		}
		return CompareValue(lhs, rhs);
	}

	private static int GetJobRank(JobType job, JobType first, JobType second, JobType third)
	{
		if (job == first)
		{
			return 0;
		}
		if (job == second)
		{
			return 1;
		}
		if (job == third)
		{
			return 2;
		}
		return 3;
	}
}
