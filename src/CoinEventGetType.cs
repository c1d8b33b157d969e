/// <summary>
/// Value 3 is 1|2, covering both sources; no member is 0.
/// </summary>
public enum CoinEventGetType
{
	CoinRewardInDungeon = 1,
	CoinRewardInExpedition = 2,
	CoinRewardInDungeonAndExpedition = 3,
}
