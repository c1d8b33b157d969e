/// <summary>
/// Carries combat_force; the constructor sets CMD to SET_SAVE_FORCE.
/// </summary>
public class Packet_SET_SAVE_FORCE : PacketAuth
{
	public int combat_force;

	public Packet_SET_SAVE_FORCE()
	{
		CMD = PACKET_CMD.SET_SAVE_FORCE;
	}
}
