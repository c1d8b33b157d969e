using System.Collections.Generic;

/// <summary>
/// Adds arena info and arena rewards to the common game result.
/// </summary>
public class Result_ARENA_RESULT_GAME : Result_GAME_RESULT
{
	public ArenaInfo arena_info;												// 경험치 푸쉬를 위한 아레나 정보
	public List<ArenaRewardInfo> arena_reward_list = null;						// 아레나 보상 정보
}
