/// <summary>
/// Packet tagged CHANGE_COUNTRY whose only payload is an integer zone_offset.
/// </summary>
public class Packet_CHANGE_COUNTRY : PacketAuth
{
	public int zone_offset;

	public Packet_CHANGE_COUNTRY()
	{
		CMD = PACKET_CMD.CHANGE_COUNTRY;
	}
}
