/// <summary>
/// Result holding the world boss attack team as a long array.
/// </summary>
public class Result_WORLDBOSS_GET_ATTACK_TEAM : ResultPacket
{
	public long[]		worldboss_attack_team = null;
}
