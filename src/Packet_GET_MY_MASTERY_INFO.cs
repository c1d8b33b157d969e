/// <summary>
/// Packet tagged GET_MY_MASTERY_INFO whose only payload is a long mastery_idx.
/// </summary>
public class Packet_GET_MY_MASTERY_INFO : PacketAuth
{
	public long mastery_idx;

	public Packet_GET_MY_MASTERY_INFO()
	{
		CMD = PACKET_CMD.GET_MY_MASTERY_INFO;
	}
}
