/// <summary>
/// Packet tagged GRADEUP_EQUIPMENT carrying base_idx, stuff_idx and a use_event_coin flag.
/// </summary>
public class Packet_GRADEUP_EQUIPMENT : PacketAuth
{
	public long base_idx;
	public long stuff_idx;
	public bool use_event_coin;

	public Packet_GRADEUP_EQUIPMENT()
	{
		CMD = PACKET_CMD.GRADEUP_EQUIPMENT;
	}
}
