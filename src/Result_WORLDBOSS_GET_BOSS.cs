/// <summary>
/// Result holding one world boss BossInfo structure, null by default.
/// </summary>
public class Result_WORLDBOSS_GET_BOSS: ResultPacket
{
	public WorldBossPacketStructure.BossInfo boss_info = null;

}
