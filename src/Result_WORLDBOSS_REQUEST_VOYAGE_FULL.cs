/// <summary>
/// A server result packet whose only payload is the world boss battle info.
/// </summary>
public class Result_WORLDBOSS_REQUEST_VOYAGE_FULL : ResultPacket
{
	public WorldBossPacketStructure.BattleInfo battle_info;
}
