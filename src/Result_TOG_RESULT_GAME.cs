/*
 * Carries first_clear_reward_list, which stays null until it is assigned.
 */
using System.Collections.Generic;

public class Result_TOG_RESULT_GAME : ResultPacket
{
	public List<FirstRewardSimple> first_clear_reward_list;
}
