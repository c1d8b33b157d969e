using System;
using System.Collections.Generic;

/// <summary>
/// One arena battle in the player's history as the server lists it, seen from the player's side:
/// when, which season, attack or defense, revenge, won, honour points gained or lost, and both
/// teams.
/// </summary>
public class HistoryInfo
{
	public DateTime battle_date;
	public int week_count;
	public bool is_attack;
	public bool is_revenge;
	public bool is_win;
	public int get_point;
	public long opp_lord_idx;
	public string opp_nick_name;
	public int opp_honour_point;
	public List<CreatureInfo> my_creatures;
	public List<CreatureInfo> opp_creatures;
}
