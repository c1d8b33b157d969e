/// <summary>
/// The player's arena standing in a season: rank among all entrants, honour points, battle counts,
/// grade and whether the last season's reward waits. Data is the raw form snapshots keep.
/// </summary>
public class PVPRankInfo
{
	public class Data
	{
		public int season;
		public int rank;
		public int totalRankUser;
		public int honourPoint;
		public int totalBattleCount;
		public int winBattleCount;
		public int offenseBattleCount;
		public int grade;
		public bool hasSeasonReward;
	}

	Data _internalData = new Data();

	public Data internalData		{ get { return _internalData; } }
	public int season				{ get { return _internalData.season; } }
	public int rank					{ get { return _internalData.rank; } }
	public int honourPoint			{ get { return _internalData.honourPoint; } }
	public int totalBattleCount		{ get { return _internalData.totalBattleCount; } }
	public int winBattleCount		{ get { return _internalData.winBattleCount; } }
	public int grade				{ get { return _internalData.grade; } }
	public bool hasSeasonReward		{ get { return _internalData.hasSeasonReward; } }

	/// <summary>The Data object is kept by reference.</summary>
	public void SetData(Data data)
	{
		_internalData = data;
	}

	/// <summary>A finished battle's reply: the new rank, honour points and offense count.</summary>
	public void UpdateResult(int rank, int honourPoint, int offenseBattleCount)
	{
		_internalData.rank = rank;
		_internalData.honourPoint = honourPoint;
		_internalData.offenseBattleCount = offenseBattleCount;
	}

	/// <summary>-1 marks the season as unknown (the server's check time).</summary>
	public void UpdateSeasonData(int season)
	{
		_internalData.season = season;
	}

	public void UpdateHasSeasonReward(bool hasSeasonReward)
	{
		_internalData.hasSeasonReward = hasSeasonReward;
	}
}
