/// <summary>
/// Packet tagged GET_EVENT_COIN_EVENT_TABLE whose only payload is event_coin_time_idx.
/// </summary>
public class Packet_GET_EVENT_COIN_EVENT_TABLE : PacketAuth
{
	public int event_coin_time_idx;

	public Packet_GET_EVENT_COIN_EVENT_TABLE()
	{
		CMD = PACKET_CMD.GET_EVENT_COIN_EVENT_TABLE;
	}
}
