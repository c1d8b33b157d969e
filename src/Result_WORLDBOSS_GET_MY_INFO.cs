/// <summary>
/// World boss state. event_info and score_info are arrays, and every object field starts null.
/// </summary>
public class Result_WORLDBOSS_GET_MY_INFO : ResultPacket
{	
	//내 함선 정보
	public WorldBossPacketStructure.JobInfo worldboss_job_info = null;	
	public WorldBossPacketStructure.ShipInfo ship_info = null;
	public WorldBossPacketStructure.BattleInfo battle_info = null;
	public WorldBossPacketStructure.EventInfo[] event_info = null;				//검둥배 이벤트정보
	public WorldBossPacketStructure.BossInfo boss_info = null;					//보스 정보
	public WorldBossPacketStructure.ScoreInfo[]	score_info = null;				//점수정보

	/// <summary>
	/// Defaults to 0. A nonzero count is what leads the client to request the reward.
	/// </summary>
	public int has_cycle_reward = 0;										// 보상 횟수 (넘어오면 클라에서 보상 요청)
	public WorldBossPacketStructure.RankInfo my_rank_info = null;				//내 랭킹
	public int total_count = 0;													//총 참가자
	public int[] trophy_update_arr = null;
}
