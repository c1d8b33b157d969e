/// <summary>
/// Carries preset_no; the constructor sets CMD to WORLDBOSS_PRESET_INFO_APPLY.
/// </summary>
public class Packet_WORLDBOSS_PRESET_INFO_APPLY : PacketAuth
{
	public short preset_no;

	public Packet_WORLDBOSS_PRESET_INFO_APPLY()
	{
		CMD = PACKET_CMD.WORLDBOSS_PRESET_INFO_APPLY;
	}
}
