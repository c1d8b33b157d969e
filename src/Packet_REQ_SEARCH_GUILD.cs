/// <summary>
/// Carries look_for_guild; the constructor sets CMD to REQ_SEARCH_GUILD.
/// </summary>
public class Packet_REQ_SEARCH_GUILD : PacketAuth
{
	public string look_for_guild;

	public Packet_REQ_SEARCH_GUILD()
	{
		CMD = PACKET_CMD.REQ_SEARCH_GUILD;
	}
}
