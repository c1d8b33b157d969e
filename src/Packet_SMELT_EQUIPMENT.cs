/// <summary>
/// Carries base_idx; the constructor sets CMD to SMELT_EQUIPMENT.
/// </summary>
public class Packet_SMELT_EQUIPMENT : PacketAuth
{
	public long base_idx;

	public Packet_SMELT_EQUIPMENT()
	{
		CMD = PACKET_CMD.SMELT_EQUIPMENT;
	}
}
