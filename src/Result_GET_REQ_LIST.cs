/*
 * Result holding req_list, a list of GuildMember entries.
 */
using System.Collections.Generic;

public class Result_GET_REQ_LIST : ResultPacket
{
	public List<GuildMember> req_list;
}
