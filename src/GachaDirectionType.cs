/// <summary>
/// Gacha draw directions.
/// </summary>
public enum GachaDirectionType
{
	/// <summary>
	/// Members number from zero in this order, so inserting one shifts every later member's value.
	/// </summary>
	FriendshipOnce,
	FriendshipTenth,
	GoldOnce,
	GoldTenth,
	NoblesseBlackOnce,
	NoblesseBlackTen,
	NoblesseGoldOnce,
	NoblesseGoldTen,
	RainbowMultipleCapsule,
	RainbowOnce,
	RainbowTenth,
}
