/// <summary>
/// Packet tagged GET_RANK_LIST_GUILD carrying an integer rank_page and an integer req_type.
/// </summary>
public class Packet_GET_RANK_LIST_GUILD : PacketAuth
{
	public int rank_page;
	public int req_type;

	public Packet_GET_RANK_LIST_GUILD()
	{
		CMD = PACKET_CMD.GET_RANK_LIST_GUILD;
	}
}
