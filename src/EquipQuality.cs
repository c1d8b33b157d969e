/// <summary>
/// Quality tiers Normal 1 through Legend 5, bounded by None at 0 and Max at 6.
/// </summary>
public enum EquipQuality
{
	None,
	Normal,
	Rare,
	Epic,
	Unique,
	Legend,
	Max
}
