/// <summary>
/// Three ranking kinds valued 0 to 2, with Max equal to 3.
/// </summary>
public enum PVPRankType
{
	WholeRanking,
	FriendRanking,
	PastRanking,
	Max
}
