/// <summary>
/// Carries req_condition; the constructor sets CMD to REQ_ONLINE_EVENT_REWARD.
/// </summary>
public class Packet_REQ_ONLINE_EVENT_REWARD : PacketAuth
{
	public int req_condition;

	public Packet_REQ_ONLINE_EVENT_REWARD()
	{
		CMD = PACKET_CMD.REQ_ONLINE_EVENT_REWARD;
	}
}
