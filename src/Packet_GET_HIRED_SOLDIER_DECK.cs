/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_HIRED_SOLDIER_DECK.
/// </summary>
public class Packet_GET_HIRED_SOLDIER_DECK : PacketAuth
{
	public Packet_GET_HIRED_SOLDIER_DECK()
	{
		CMD = PACKET_CMD.GET_HIRED_SOLDIER_DECK;
	}
}
