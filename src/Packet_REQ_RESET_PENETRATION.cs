/// <summary>
/// Has no payload; the constructor sets CMD to REQ_RESET_PENETRATION.
/// </summary>
public class Packet_REQ_RESET_PENETRATION : PacketAuth
{
	public Packet_REQ_RESET_PENETRATION()
	{
		CMD = PACKET_CMD.REQ_RESET_PENETRATION;
	}
}
