/// <summary>
/// Four tab pages valued 0 to 3, with Max equal to 4.
/// </summary>
public enum PVPTabPageType
{
	Matching,
	Ranking,
	Reward,
	BattleHistory,
	Max
}
