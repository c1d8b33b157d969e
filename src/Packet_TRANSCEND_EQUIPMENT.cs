/// <summary>
/// Carries base_idx, stuff_idx, material_type and item_code under CMD TRANSCEND_EQUIPMENT.
/// </summary>
public class Packet_TRANSCEND_EQUIPMENT : PacketAuth
{
	public long base_idx;
	public long stuff_idx;
	public int material_type;
	public string item_code;

	public Packet_TRANSCEND_EQUIPMENT()
	{
		CMD = PACKET_CMD.TRANSCEND_EQUIPMENT;
	}
}
