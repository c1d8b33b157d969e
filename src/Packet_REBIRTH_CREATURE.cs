/// <summary>
/// Packet tagged REBIRTH_CREATURE whose only payload is a long crs_idx.
/// </summary>
public class Packet_REBIRTH_CREATURE : PacketAuth
{
	public long crs_idx;

	public Packet_REBIRTH_CREATURE()
	{
		CMD = PACKET_CMD.REBIRTH_CREATURE;
	}
}
