/// <summary>
/// Packet tagged GET_ACHIEVENT_SCHEDULE whose only payload is an integer achieve_time_idx.
/// </summary>
public class Packet_GET_ACHIEVENT_SCHEDULE : PacketAuth
{
	public int achieve_time_idx;

	public Packet_GET_ACHIEVENT_SCHEDULE()
	{
		CMD = PACKET_CMD.GET_ACHIEVENT_SCHEDULE;
	}
}
