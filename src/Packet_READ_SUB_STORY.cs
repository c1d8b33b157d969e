/// <summary>
/// Packet tagged READ_SUB_STORY whose only payload is an integer ss_code.
/// </summary>
public class Packet_READ_SUB_STORY : PacketAuth
{
	public int ss_code;

	public Packet_READ_SUB_STORY()
	{
		CMD = PACKET_CMD.READ_SUB_STORY;
	}
}
