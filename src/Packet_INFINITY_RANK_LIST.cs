/// <summary>
/// Packet tagged INFINITY_RANK_LIST carrying a short req_type plus integer rank_start and
/// rank_count.
/// </summary>
public class Packet_INFINITY_RANK_LIST : PacketAuth
{
	public short req_type;
	public int rank_start;
	public int rank_count;

	public Packet_INFINITY_RANK_LIST()
	{
		CMD = PACKET_CMD.INFINITY_RANK_LIST;
	}
}
