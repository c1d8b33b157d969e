/// <summary>
/// Gift states, reward kinds with None at -1, and dungeon kinds counting three.
/// </summary>
public enum CoocooGiftState
{
	None,
	Subscribed,
	Renewable
}
public enum CoocooGiftRewardType
{
	None = -1,
	Bonus,
	Daily,
	RENEW_REWARD
}
public enum CoocooDungeonType
{
	Rock,
	Scissor,
	Paper,
	Count
}
