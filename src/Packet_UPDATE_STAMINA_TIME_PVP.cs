/// <summary>
/// Has no payload; the constructor sets CMD to UPDATE_STAMINA_TIME_PVP.
/// </summary>
public class Packet_UPDATE_STAMINA_TIME_PVP : PacketAuth
{
	public Packet_UPDATE_STAMINA_TIME_PVP()
	{
		CMD = PACKET_CMD.UPDATE_STAMINA_TIME_PVP;
	}
}
