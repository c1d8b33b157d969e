/// <summary>
/// Carries gene_code and skill_code under CMD SKILL_LEVELUP_CREATURE.
/// </summary>
public class Packet_SKILL_LEVELUP_CREATURE : PacketAuth
{
	public string gene_code;
	public string skill_code;

	public Packet_SKILL_LEVELUP_CREATURE()
	{
		CMD = PACKET_CMD.SKILL_LEVELUP_CREATURE;
	}
}
