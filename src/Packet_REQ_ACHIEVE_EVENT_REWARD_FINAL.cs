/// <summary>
/// PacketAuth request that carries event_id and reward_choice; its constructor sets CMD to
/// REQ_ACHIEVE_EVENT_REWARD_FINAL.
/// </summary>
public class Packet_REQ_ACHIEVE_EVENT_REWARD_FINAL : PacketAuth
{
	public int event_id;
	public int reward_choice;

	public Packet_REQ_ACHIEVE_EVENT_REWARD_FINAL()
	{
		CMD = PACKET_CMD.REQ_ACHIEVE_EVENT_REWARD_FINAL;
	}
}
