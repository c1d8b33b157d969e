/// <summary>
/// Two modes: Normal at 0, what a zeroed field holds, and EachMeterial at 1.
/// </summary>
public enum SoulGearTemplateMode
{
	Normal,
	EachMeterial
}
