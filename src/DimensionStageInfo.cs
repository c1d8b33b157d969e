/// <summary>
/// The dimension break stage matched for the player: the stage, its dungeon, the matched
/// opponent lord and that lord's team.
/// </summary>
public class DimensionStageInfo
{
	public class Data
	{
		public int stage;
		public int dungeonId;
		public long matchedLordId;
		public string nickName;
		public int lordLevel;
	}

	private Data _internalData = new Data();
	private readonly DimensionMonsterManager _oppDimensionTeam = new DimensionMonsterManager();

	public Data internalData { get { return _internalData; } }
	public DimensionMonsterManager oppDimensionTeam { get { return _oppDimensionTeam; } }

	/// <summary>A new match: the stage data and the opponent's team.</summary>
	public void SetData(Data data, MatchingLordInfo oppLordInfo)
	{
		_internalData = data;
		_oppDimensionTeam.SetMatchedLord(oppLordInfo);
	}
}
