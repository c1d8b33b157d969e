/// <summary>
/// Guild happenings told over the chat server and shown in the guild channel.
/// </summary>
public enum GuildEvent
{
	None,
	Create,
	Built,
	GuildJoinning,
	GuildJoined,
	GuildMasterAccept,
	GuildOut,
	GuildMemberEliminating,
	GuildEliminated,
	GuildMasterTakeover,
	Disband,
}
