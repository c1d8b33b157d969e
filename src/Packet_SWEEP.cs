/// <summary>
/// Holds the sweep fields but sets no CMD itself; Packet_TOG_SWEEP_GAME inherits them and sets its
/// own.
/// </summary>
public class Packet_SWEEP : PacketAuth
{
	public string dg_code;
	public short active_slot;
	public long[] attack_team;
	public int sweep_count;
}
