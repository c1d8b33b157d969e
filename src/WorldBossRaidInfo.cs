/*
 * Holds the player's state in a world boss cycle. SetData copies a battle-info packet into
 * properties, casting its numeric states to enums and turning the dungeon code through
 * DataFunc.ConvertHexU32 into an id. bossIndex and cycleDungeonId are also set from outside the
 * packet.
 */
using System;

/// <summary>
/// The player's voyage in the current world boss cycle, as the server's battle info gives it.
/// </summary>
public class WorldBossRaidInfo
{
	public int cycleNo { get; private set; }
	public int worldType { get; private set; }
	public WorldBossCycleState cycleState { get; private set; }
	public WorldBossMyState myState { get; private set; }
	public WorldBossEndingState endingState { get; private set; }
	/// <summary>The dungeon the next battle is fought in (the cycle's, or the chosen practice map).</summary>
	public int cycleDungeonId;
	public int voyageCount { get; private set; }
	public int saviorExLevel { get; private set; }
	public long totalScore { get; private set; }
	public int rowingDistance { get; private set; }
	public DateTime rowingUpdateDate { get; private set; }
	public DateTime startDate { get; private set; }
	public DateTime endDate { get; private set; }
	public DateTime playDate { get; private set; }
	public int bossIndex { get; private set; }

	/// <summary>
	/// Before any packet arrives, the cycle counts as Closing with no player or ending state.
	/// </summary>
	public WorldBossRaidInfo()
	{
		cycleState = WorldBossCycleState.Closing;
		myState = WorldBossMyState.None;
		endingState = WorldBossEndingState.EndingNone;
	}

	public void SetData(WorldBossPacketStructure.BattleInfo info)
	{
		cycleNo = info.cycle_no;
		worldType = info.world_type;
		// Enum casts keep numbers the enums don't name, so an unknown state from the server passes
		// through unchanged.
		cycleState = (WorldBossCycleState)info.cycle_state;
		myState = (WorldBossMyState)info.my_state;
		endingState = (WorldBossEndingState)info.ending_state;
		// An empty or null code keeps the current cycleDungeonId instead of resetting it.
		if (!string.IsNullOrEmpty(info.dg_code))
			cycleDungeonId = DataFunc.ConvertHexU32(info.dg_code);
		voyageCount = info.voyage_count;
		saviorExLevel = info.savior_ex_level;
		totalScore = info.total_score;
		rowingDistance = info.rowing_distance;
		rowingUpdateDate = info.rowing_update_date;
		startDate = info.start_date;
		endDate = info.end_date;
		playDate = info.play_date;
	}

	/// <summary>
	/// bossIndex is not part of the packet, so it survives later SetData calls.
	/// </summary>
	public void SetBossIndex(int index)
	{
		bossIndex = index;
	}
}
