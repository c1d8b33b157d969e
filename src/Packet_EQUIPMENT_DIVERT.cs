/// <summary>
/// Packet tagged EQUIPMENT_DIVERT carrying base_idx plus divert_equip_code and use_item_code
/// strings.
/// </summary>
public class Packet_EQUIPMENT_DIVERT : PacketAuth
{
	public long base_idx;
	public string divert_equip_code;
	public string use_item_code;

	public Packet_EQUIPMENT_DIVERT()
	{
		CMD = PACKET_CMD.EQUIPMENT_DIVERT;
	}
}
