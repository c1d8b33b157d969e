using System;

/// <summary>
/// The world boss replies' sub-structures, grouped under one name as the replies name them.
/// </summary>
public class WorldBossPacketStructure
{
	/// <summary>The player's voyage in the current cycle.</summary>
	public class BattleInfo
	{
		public int cycle_no;
		public int world_type;
		public int cycle_state;			// WorldBossCycleState
		public int my_state;			// WorldBossMyState
		public int ending_state;		// WorldBossEndingState
		public string dg_code;			// the cycle's dungeon, hex
		public int voyage_count;
		public int savior_ex_level;		// expedition level of the ship that rescued the player
		public long total_score;
		public int rowing_distance;
		public DateTime rowing_update_date;
		public DateTime start_date;
		public DateTime end_date;
		public DateTime play_date;		// last battle
	}

	public class BossInfo
	{
		public int boss_index;
	}

	/// <summary>An event met on the voyage.</summary>
	public class EventInfo
	{
		public int cycle_no;
		public int event_no;
		public int event_id;			// WorldBossEventData
		public int event_state;			// WorldBossLobbyEventState
	}

	public class JobInfo
	{
	}

	public class RankInfo
	{
		public string nick_name;
		public int rank;
		public long score;
	}

	public class ScoreInfo
	{
	}

	/// <summary>The flying ship.</summary>
	public class ShipInfo
	{
		public int ship_hp;
		public int max_ship_hp;
		public int[] part_level;
		public bool is_repairing;
		public DateTime repair_start_date;
		public DateTime repair_end_date;
	}
}
