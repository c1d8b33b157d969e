/// <summary>
/// Packet tagged RECV_REWARD_SUB_STORY whose only payload is an integer ss_code.
/// </summary>
public class Packet_RECV_REWARD_SUB_STORY : PacketAuth
{
	public int ss_code;

	public Packet_RECV_REWARD_SUB_STORY()
	{
		CMD = PACKET_CMD.RECV_REWARD_SUB_STORY;
	}
}
