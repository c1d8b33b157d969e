using System.Collections.Generic;


public class Result_ARENA_WEEK_REWARD : ResultPacket
{
	/// <summary>
	/// Check this and has_reward before using the reward fields. Both default to false.
	/// </summary>
	public bool was_receive = false;											// 보상을 받았는지 여부(동시에 요청해서 경합이 일어나는 경우 false)
	public bool has_reward = false;												// 보상을 줄 만큼 경기를 했는지 여부(false인 경우는 긴 시간동안 홈으로 안돌아온 경우)
	public ArenaInfo last_week_info = null;										// 지난 주 결과 알림 위한 정보(주간 경기 0회라도 할 만큼 했으면)
	public ArenaInfo arena_info = null;											// 경험치/티켓 보급 푸쉬를 위한 등반 장 정보
	public List<ArenaRewardInfo> arena_reward_list = null;						// 지난 주간 보상 정보
}
