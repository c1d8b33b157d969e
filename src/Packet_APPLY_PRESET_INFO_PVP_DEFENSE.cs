/// <summary>
/// Packet tagged APPLY_PRESET_INFO_PVP_DEFENSE whose only payload is a short preset number.
/// </summary>
public class Packet_APPLY_PRESET_INFO_PVP_DEFENSE : PacketAuth
{
	public short preset_no;

	public Packet_APPLY_PRESET_INFO_PVP_DEFENSE()
	{
		CMD = PACKET_CMD.APPLY_PRESET_INFO_PVP_DEFENSE;
	}
}
