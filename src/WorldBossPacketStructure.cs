/// <summary>
/// The world boss replies' sub-structures, grouped under one name as the replies name them.
/// </summary>
public class WorldBossPacketStructure
{
	public class BattleInfo
	{
	}

	public class BossInfo
	{
	}

	public class EventInfo
	{
	}

	public class JobInfo
	{
	}

	public class RankInfo
	{
	}

	public class ScoreInfo
	{
	}

	public class ShipInfo
	{
	}
}
