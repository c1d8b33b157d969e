/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_MY_HEROES.
/// </summary>
public class Packet_GET_MY_HEROES : PacketAuth
{
	public Packet_GET_MY_HEROES()
	{
		CMD = PACKET_CMD.GET_MY_HEROES;
	}
}
