/// <summary>
/// Result with battle info, reward id, position and count, plus trophy updates.
/// </summary>
public class Result_WORLDBOSS_RESULT_CONTRIBUTION : ResultPacket
{
	public WorldBossPacketStructure.BattleInfo battle_info = null;
	public int reward_id = 0;
	public int reward_pos = 0;
	public int reward_count = 0;
	public int[] trophy_update_arr = null;

}
