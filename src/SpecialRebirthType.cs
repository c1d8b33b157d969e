/// <summary>
/// None is -1, so Rebirth takes 0 and is what a zeroed field holds.
/// </summary>
public enum SpecialRebirthType
{
	None = -1,
	Rebirth,
	Awakening
}
