/// <summary>
/// Packet tagged GET_PREVIOUS_RANKING_PVP whose only payload is an integer rank_page.
/// </summary>
public class Packet_GET_PREVIOUS_RANKING_PVP : PacketAuth
{
	public int rank_page;

	public Packet_GET_PREVIOUS_RANKING_PVP()
	{
		CMD = PACKET_CMD.GET_PREVIOUS_RANKING_PVP;
	}
}
