/// <summary>
/// Values start at 1 and run to 6, so 0, what a zeroed field holds, names no choice.
/// </summary>
public enum SoulGearChoiceType
{
	EnableSummon = 1,
	Tutorial,
	ReservedUpdate,
	Purchase,
	NotPurchase,
	EnableSummonMark
}
