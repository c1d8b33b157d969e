/// <summary>
/// A hero stat shown in stat lists and stat rise directions, and the combat power figure.
/// </summary>
public enum HeroStatType
{
	HP,
	MP,
	AP,
	Mastery,
	CR,
	DR,
	DGR,
	HR,
	CAR,
	CADR,
	CombatPower,
}
