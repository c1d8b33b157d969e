/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_BUY_PAY_START.
/// </summary>
public class Packet_GET_BUY_PAY_START : PacketAuth
{
	public Packet_GET_BUY_PAY_START()
	{
		CMD = PACKET_CMD.GET_BUY_PAY_START;
	}
}
