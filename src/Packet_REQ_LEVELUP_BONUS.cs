/// <summary>
/// Carries lord_level; the constructor sets CMD to REQ_LEVELUP_BONUS.
/// </summary>
public class Packet_REQ_LEVELUP_BONUS : PacketAuth
{
	public int lord_level;

	public Packet_REQ_LEVELUP_BONUS()
	{
		CMD = PACKET_CMD.REQ_LEVELUP_BONUS;
	}
}
