/// <summary>
/// Carries battle_info and trophy_update_arr, both set to null by default.
/// </summary>
public class Result_WORLDBOSS_ACT_RESCUE : ResultPacket
{
	public WorldBossPacketStructure.BattleInfo battle_info = null;
	public int[] trophy_update_arr = null;
}
