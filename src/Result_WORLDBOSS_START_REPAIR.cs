/// <summary>
/// Result returning ship info and trophy update values when a repair starts.
/// </summary>
public class Result_WORLDBOSS_START_REPAIR : ResultPacket
{
	public WorldBossPacketStructure.ShipInfo ship_info = null;
	public int[] trophy_update_arr = null;

}
