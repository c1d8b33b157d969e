/// <summary>
/// Has no payload; the constructor sets CMD to UPDATE_RESET_COUNT.
/// </summary>
public class Packet_UPDATE_RESET_COUNT : PacketAuth
{
	public Packet_UPDATE_RESET_COUNT()
	{
		CMD = PACKET_CMD.UPDATE_RESET_COUNT;
	}
}
