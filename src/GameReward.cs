/*
 * A reward record made of public fields; the rewards list and event_coin stay null until they are
 * assigned.
 */
using System.Collections.Generic;

public class GameReward
{
	public int gold;
	public int lord_exp;
	public int crs_exp;
	public EventCoin event_coin;
	public List<RewardObject> rewards;
	public string dg_code;
	public bool has_daily_reward;
}
