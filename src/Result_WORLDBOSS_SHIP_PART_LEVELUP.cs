/// <summary>
/// Part level-up result with lord info, ship info and trophy updates.
/// </summary>
public class Result_WORLDBOSS_SHIP_PART_LEVELUP: ResultPacket
{
	public LordInfo lord_info = null;
	public WorldBossPacketStructure.ShipInfo ship_info = null;	
	public int[] trophy_update_arr = null;
}
