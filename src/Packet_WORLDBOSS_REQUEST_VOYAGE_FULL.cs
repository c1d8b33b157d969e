/// <summary>
/// Carries cycle_no; the constructor sets CMD to WORLDBOSS_REQUEST_VOYAGE_FULL.
/// </summary>
public class Packet_WORLDBOSS_REQUEST_VOYAGE_FULL : PacketAuth
{
	public int cycle_no;

	public Packet_WORLDBOSS_REQUEST_VOYAGE_FULL()
	{
		CMD = PACKET_CMD.WORLDBOSS_REQUEST_VOYAGE_FULL;
	}
}
