/// <summary>
/// Revive-repair result with lord info, battle and ship state, and trophy updates.
/// </summary>
public class Result_WORLDBOSS_REVIVE_REPAIR : ResultPacket
{	
	public LordInfo lord_info = null;
	public WorldBossPacketStructure.BattleInfo battle_info = null;
	public WorldBossPacketStructure.ShipInfo ship_info = null;
	public int[] trophy_update_arr = null;
}
