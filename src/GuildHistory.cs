/*
 * A guild history entry that holds only the time of its action.
 */
using System;

public class GuildHistory
{
	public DateTime action_time;
}
