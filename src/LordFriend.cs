using System;

/// <summary>
/// A friend (or recommended lord) as the server lists it: who, level, greeting, last play and
/// the creature lent as mercenary.
/// </summary>
public class LordFriend
{
	public long list_idx;
	public long friend_idx;
	public string friend_nick;
	public int lord_level;
	public string line;
	public DateTime last_play_date;
	public CreatureInfo hired_soldier;
	public bool is_send_point;	// friendship points went to this friend today
}
