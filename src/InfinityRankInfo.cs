/*
 * A friend's infinity rank entry: identity, level, hired soldier, rank and registration date.
 */
using System;

public class InfinityRankInfo
{
	public long friend_idx;
	public string friend_nick;
	public int lord_level;
	public HiredInfo hired_soldier;
	public int rank;
	public DateTime reg_date;
}
