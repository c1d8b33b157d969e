/// <summary>
/// Packet tagged GET_BINGO_VIEW whose only payload is an integer event_id.
/// </summary>
public class Packet_GET_BINGO_VIEW : PacketAuth
{
	public int event_id;

	public Packet_GET_BINGO_VIEW()
	{
		CMD = PACKET_CMD.GET_BINGO_VIEW;
	}
}
