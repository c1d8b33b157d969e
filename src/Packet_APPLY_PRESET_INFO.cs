/// <summary>
/// Packet tagged APPLY_PRESET_INFO that carries an attack team slot number and a preset number.
/// </summary>
public class Packet_APPLY_PRESET_INFO : PacketAuth
{
	public short attack_team_slot_no;
	public short preset_no;

	public Packet_APPLY_PRESET_INFO()
	{
		CMD = PACKET_CMD.APPLY_PRESET_INFO;
	}
}
