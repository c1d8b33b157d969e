/// <summary>
/// Result returning battle and ship info plus trophy update values.
/// </summary>
public class Result_WORLDBOSS_RESULT_REPAIR : ResultPacket
{
	public WorldBossPacketStructure.BattleInfo battle_info = null;
	public WorldBossPacketStructure.ShipInfo ship_info = null;
	public int[] trophy_update_arr = null;

}
