/// <summary>
/// Creature grades; the number is the grade passed to the sprite lookups.
/// </summary>
public enum GradeType
{
	None,
	Normal,
}
