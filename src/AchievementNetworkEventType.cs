/// <summary>
/// Achievement answers sent through EventGenerator.
/// </summary>
public enum AchievementNetworkEventType
{
	GetAchievementsSucceeded,
	GetAchievementsFailed,
	UpdateDailyAchievementsSucceeded,
}
