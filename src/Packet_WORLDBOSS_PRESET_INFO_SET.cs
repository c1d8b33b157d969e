/// <summary>
/// Carries preset_no and the preset_team array under CMD WORLDBOSS_PRESET_INFO_SET.
/// </summary>
public class Packet_WORLDBOSS_PRESET_INFO_SET : PacketAuth
{
	public short preset_no;
	public long[] preset_team;

	public Packet_WORLDBOSS_PRESET_INFO_SET()
	{
		CMD = PACKET_CMD.WORLDBOSS_PRESET_INFO_SET;
	}
}
