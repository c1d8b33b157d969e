/// <summary>
/// Carries preset_no and preset_name under CMD WORLDBOSS_PRESET_NAME_SET.
/// </summary>
public class Packet_WORLDBOSS_PRESET_NAME_SET : PacketAuth
{
	public short preset_no;
	public string preset_name;

	public Packet_WORLDBOSS_PRESET_NAME_SET()
	{
		CMD = PACKET_CMD.WORLDBOSS_PRESET_NAME_SET;
	}
}
