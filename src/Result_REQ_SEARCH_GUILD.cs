/*
 * Result holding a list of GuildInfo entries matched by a search.
 */
using System.Collections.Generic;

public class Result_REQ_SEARCH_GUILD : ResultPacket
{
	public List<GuildInfo> guild_lists = null;
}
