/// <summary>
/// Carries crs_code; the constructor sets CMD to TAKE_CREATURE.
/// </summary>
public class Packet_TAKE_CREATURE : PacketAuth
{
	public string crs_code;

	public Packet_TAKE_CREATURE()
	{
		CMD = PACKET_CMD.TAKE_CREATURE;
	}
}
