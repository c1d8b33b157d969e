/// <summary>
/// Packet tagged APPLY_PRESET_INFO_PVP carrying a preset number and an integer combat_force value.
/// </summary>
public class Packet_APPLY_PRESET_INFO_PVP : PacketAuth
{
	public short preset_no;
	public int combat_force;

	public Packet_APPLY_PRESET_INFO_PVP()
	{
		CMD = PACKET_CMD.APPLY_PRESET_INFO_PVP;
	}
}
