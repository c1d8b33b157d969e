/// <summary>
/// Result with the week number plus attack and defence team arrays.
/// </summary>
public class Result_ARENA_GET_ATTACK_TEAM : ResultPacket
{
	public int week_no = 0;														// 이번 주차 정보

	public long[]		attack_teams = null;
	public long[]		defence_teams = null;
}
