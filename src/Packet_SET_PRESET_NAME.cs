/// <summary>
/// Carries preset_no and preset_name; the constructor sets CMD to SET_PRESET_NAME.
/// </summary>
public class Packet_SET_PRESET_NAME : PacketAuth
{
	public short preset_no;
	public string preset_name;

	public Packet_SET_PRESET_NAME()
	{
		CMD = PACKET_CMD.SET_PRESET_NAME;
	}
}
