/// <summary>
/// Packet tagged READ_MAIL carrying a long read_idx and a select_no string.
/// </summary>
public class Packet_READ_MAIL : PacketAuth
{
	public long read_idx;
	public string select_no;

	public Packet_READ_MAIL()
	{
		CMD = PACKET_CMD.READ_MAIL;
	}
}
