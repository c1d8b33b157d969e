/// <summary>
/// Adds this week's number, lord info and the opponent's arena data to the start reply.
/// </summary>
public class Result_ARENA_START_GAME : Result_START_GAME
{
	public int week_no = 0;														// 이번 주차 정보
	public LordInfo lord_info = null;											// 경험치 푸쉬를 위한 로드 정보
	public ArenaInfo opp_arena_info = null;										// 상대 아레나 정보(capacity 재계산 등)
	public ArenaDefenceTeam opp_defence_team = null;							// 상대 경비대(일부 경비대원)
}
