/// <summary>
/// Carries one GuildRaidHiredSoldierInfo, null until it is assigned, under CMD SET_HIRED_GUILD.
/// </summary>
public class Packet_SET_HIRED_GUILD : PacketAuth
{
	public GuildRaidHiredSoldierInfo guild_hired_soldier_info;

	public Packet_SET_HIRED_GUILD()
	{
		CMD = PACKET_CMD.SET_HIRED_GUILD;
	}
}
