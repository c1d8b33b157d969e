/// <summary>
/// Creature grades past the ordinary ones; Eternal is the highest grade (6), the end of rebirth.
/// </summary>
public enum LegendType
{
	Eternal = 6,
}
