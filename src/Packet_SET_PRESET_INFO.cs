/// <summary>
/// Carries preset_no and the preset_team array under CMD SET_PRESET_INFO.
/// </summary>
public class Packet_SET_PRESET_INFO : PacketAuth
{
	public short preset_no;
	public long[] preset_team;

	public Packet_SET_PRESET_INFO()
	{
		CMD = PACKET_CMD.SET_PRESET_INFO;
	}
}
