/// <summary>
/// Limit break stat kinds, numbered HP 0 through Mastery 9.
/// </summary>
public enum LimitBreakType
{
	HP,
	MP,
	AP,
	DR,
	DGR,
	HR,
	CR,
	CAR,
	CADR,
	Mastery
}
