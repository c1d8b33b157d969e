/// <summary>
/// Packet tagged EQUIPMENT_LOCK pairing one equip_idx with its is_lock flag.
/// </summary>
public class Packet_EQUIPMENT_LOCK : PacketAuth
{
	public long equip_idx;
	public bool is_lock;

	public Packet_EQUIPMENT_LOCK()
	{
		CMD = PACKET_CMD.EQUIPMENT_LOCK;
	}
}
