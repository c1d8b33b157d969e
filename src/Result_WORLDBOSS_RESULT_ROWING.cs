/// <summary>
/// Result returning battle info and trophy update values after rowing.
/// </summary>
public class Result_WORLDBOSS_RESULT_ROWING : ResultPacket
{
	public WorldBossPacketStructure.BattleInfo battle_info = null;
	public int[] trophy_update_arr = null;

}
