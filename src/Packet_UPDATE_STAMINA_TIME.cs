/// <summary>
/// Has no payload; the constructor sets CMD to UPDATE_STAMINA_TIME.
/// </summary>
public class Packet_UPDATE_STAMINA_TIME : PacketAuth
{
	public Packet_UPDATE_STAMINA_TIME()
	{
		CMD = PACKET_CMD.UPDATE_STAMINA_TIME;
	}
}
