/// <summary>
/// Has no payload; the constructor sets CMD to WORLDBOSS_GET_TROPHY.
/// </summary>
public class Packet_WORLDBOSS_GET_TROPHY : PacketAuth
{
	public Packet_WORLDBOSS_GET_TROPHY()
	{
		CMD = PACKET_CMD.WORLDBOSS_GET_TROPHY;
	}
}
