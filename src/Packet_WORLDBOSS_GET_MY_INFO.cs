/// <summary>
/// Has no payload; the constructor sets CMD to WORLDBOSS_GET_MY_INFO.
/// </summary>
public class Packet_WORLDBOSS_GET_MY_INFO : PacketAuth
{
	public Packet_WORLDBOSS_GET_MY_INFO()
	{
		CMD = PACKET_CMD.WORLDBOSS_GET_MY_INFO;
	}
}
