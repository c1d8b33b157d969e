/// <summary>
/// Five reward kinds valued 0 to 4, with Max equal to 5.
/// </summary>
public enum PVPRewardType
{
	RankConst,
	RankRate,
	Join,
	Straight,
	Grade,
	Max
}
