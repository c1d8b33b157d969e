/// <summary>
/// Packet tagged EXPEDITION_RESULT pairing an ex_idx with a use_cash flag.
/// </summary>
public class Packet_EXPEDITION_RESULT : PacketAuth
{
	public long ex_idx;
	public bool use_cash;

	public Packet_EXPEDITION_RESULT()
	{
		CMD = PACKET_CMD.EXPEDITION_RESULT;
	}
}
