/// <summary>
/// Guild raid score grades in rising order, one per score bar (0 to 11, ss3 on top as GuildRaidRewardManager counts them); None when no score row is reached.
/// </summary>
public enum GuildRaidScoreGradeType
{
	None = -1,
	b1,
	b2,
	b3,
	a1,
	a2,
	a3,
	s1,
	s2,
	s3,
	ss1,
	ss2,
	ss3,
	Max,
}
