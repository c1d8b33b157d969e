/// <summary>
/// Has no payload; the constructor sets CMD to UPDATE_DAILY_DATA.
/// </summary>
public class Packet_UPDATE_DAILY_DATA : PacketAuth
{
	public Packet_UPDATE_DAILY_DATA()
	{
		CMD = PACKET_CMD.UPDATE_DAILY_DATA;
	}
}
