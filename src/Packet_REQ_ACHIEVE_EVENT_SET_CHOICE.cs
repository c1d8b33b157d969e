/// <summary>
/// Carries event_id and reward_choice; the constructor sets CMD to REQ_ACHIEVE_EVENT_SET_CHOICE.
/// </summary>
public class Packet_REQ_ACHIEVE_EVENT_SET_CHOICE : PacketAuth
{
	public int event_id;
	public int reward_choice;

	public Packet_REQ_ACHIEVE_EVENT_SET_CHOICE()
	{
		CMD = PACKET_CMD.REQ_ACHIEVE_EVENT_SET_CHOICE;
	}
}
