/*
 * Result with one GuildInfo and its member list, both null by default.
 */
using System.Collections.Generic;

public class Result_GET_VISIT_GUILD : ResultPacket
{
	public GuildInfo guild_info = null;
	public List<GuildMember> guild_member = null; // 길드 멤버
}
