/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_MAIN_RAID_GUILD.
/// </summary>
public class Packet_GET_MAIN_RAID_GUILD : PacketAuth
{
	public Packet_GET_MAIN_RAID_GUILD()
	{
		CMD = PACKET_CMD.GET_MAIN_RAID_GUILD;
	}
}
