/// <summary>
/// Returns attend_count and reward_count together, and both default to 0.
/// </summary>
public class Result_GET_REWARD_GUILD : ResultPacket
{
	public int attend_count = 0; // 출석 회수
	public int reward_count = 0; // 출석 보상 회수
}
