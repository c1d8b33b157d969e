/// <summary>
/// Carries crs_idx, equip_idx, use_jewelry and shop_code under CMD SET_EQUIPMENT.
/// </summary>
public class Packet_SET_EQUIPMENT : PacketAuth
{
	public long crs_idx;
	public long equip_idx;
	public bool use_jewelry;
	public string shop_code;

	public Packet_SET_EQUIPMENT()
	{
		CMD = PACKET_CMD.SET_EQUIPMENT;
	}
}
