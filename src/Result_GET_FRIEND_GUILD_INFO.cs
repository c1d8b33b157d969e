/// <summary>
/// Result wrapping one GuildInfo object, null when not assigned.
/// </summary>
public class Result_GET_FRIEND_GUILD_INFO : ResultPacket
{
	public GuildInfo guild_info = null;
}
