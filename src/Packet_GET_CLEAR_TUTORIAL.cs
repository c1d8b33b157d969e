/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_CLEAR_TUTORIAL.
/// </summary>
public class Packet_GET_CLEAR_TUTORIAL : PacketAuth
{
	public Packet_GET_CLEAR_TUTORIAL()
	{
		CMD = PACKET_CMD.GET_CLEAR_TUTORIAL;
	}
}
