/// <summary>
/// Extends the shared game result with world boss battle, ship, boss, event and ranking state, plus
/// the participant total and trophy update values.
/// </summary>
public class Result_WORLDBOSS_RESULT_GAME : Result_GAME_RESULT
{
	public WorldBossPacketStructure.BattleInfo battle_info = null;
	public WorldBossPacketStructure.ShipInfo ship_info = null;
	public WorldBossPacketStructure.BossInfo boss_info = null;						//보스 정보
	public WorldBossPacketStructure.EventInfo[]	event_info = null;					//이벤트 정보
	public WorldBossPacketStructure.RankInfo my_rank_info = null;								//내 랭킹
	public int total_count = 0;														//총 참가자
	public int[] trophy_update_arr = null;
}
