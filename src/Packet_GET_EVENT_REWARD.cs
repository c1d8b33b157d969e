/// <summary>
/// Carries no fields; its constructor only sets CMD to GET_EVENT_REWARD.
/// </summary>
public class Packet_GET_EVENT_REWARD : PacketAuth
{
	public Packet_GET_EVENT_REWARD()
	{
		CMD = PACKET_CMD.GET_EVENT_REWARD;
	}
}
