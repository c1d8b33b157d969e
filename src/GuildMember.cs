/*
 * One guild member's record; hired_soldier and hired_guild_soldier are CreatureInfo references
 * that stay null unless they are set.
 */
using System;

public class GuildMember
{
	public string guild_member_nick;
	public int lord_level;
	public bool is_attendace;
	public long guild_lord_idx;
	public int member_type;
	public string line;
	public DateTime reg_date;
	public DateTime last_play_date;
	public CreatureInfo hired_soldier;
	public CreatureInfo hired_guild_soldier;
}
