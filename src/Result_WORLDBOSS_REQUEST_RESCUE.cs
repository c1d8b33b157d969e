/// <summary>
/// Result returning updated world boss battle info after a rescue request.
/// </summary>
public class Result_WORLDBOSS_REQUEST_RESCUE : ResultPacket
{
	public WorldBossPacketStructure.BattleInfo battle_info = null;
}
