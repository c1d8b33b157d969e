/// <summary>
/// Has no payload; the constructor sets CMD to TEST.
/// </summary>
public class Packet_TEST : PacketAuth
{
	public Packet_TEST()
	{
		CMD = PACKET_CMD.TEST;
	}
}
