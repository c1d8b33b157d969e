/// <summary>
/// A creature's kind in the creature table, by number.
/// </summary>
public enum EnumCreatureType
{
	rock = 1,
	scissors = 2,
	paper = 3
}
