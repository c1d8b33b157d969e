/*
 * Result holding a list of GuildInfo entries, null when unassigned.
 */
using System.Collections.Generic;

public class Result_GET_INVITED_LIST : ResultPacket
{
	public List<GuildInfo> guild_list = null;
}
