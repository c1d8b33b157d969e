/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_HIRED_GUILD_DECK.
/// </summary>
public class Packet_GET_HIRED_GUILD_DECK : PacketAuth
{
	public Packet_GET_HIRED_GUILD_DECK()
	{
		CMD = PACKET_CMD.GET_HIRED_GUILD_DECK;
	}
}
