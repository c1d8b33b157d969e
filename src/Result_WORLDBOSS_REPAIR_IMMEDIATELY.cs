/// <summary>
/// Result of an immediate repair, returning lord info, battle, ship and event state plus trophy
/// update values.
/// </summary>
public class Result_WORLDBOSS_REPAIR_IMMEDIATELY : ResultPacket
{	
	public LordInfo lord_info = null;
	public WorldBossPacketStructure.BattleInfo battle_info = null;
	public WorldBossPacketStructure.ShipInfo ship_info = null;
	public WorldBossPacketStructure.EventInfo[]	event_info = null;
	public int[] trophy_update_arr = null;

}
