/// <summary>
/// The opponent team of a dimension break stage: a matched lord's team, as in PvP, with the
/// opponent's battle state the battle snapshot keeps beside it.
/// </summary>
public class DimensionMonsterManager : PVPMonsterManager
{
	/// <summary>
	/// The opponent's battle state beyond its team; every stage starts the opponent fresh, so a
	/// new match carries none.
	/// </summary>
	public class StatData
	{
	}

	private StatData _internalStatData = new StatData();

	public StatData internalStatData { get { return _internalStatData; } }

	/// <summary>A new opponent: its team, with no battle stats yet.</summary>
	public void SetMatchedLord(MatchingLordInfo lordInfo)
	{
		SetData(PVPManager.MakeOppTeamData(lordInfo));
		_internalStatData = new StatData();
	}
}
