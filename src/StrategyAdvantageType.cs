/// <summary>
/// The values 1, 4, 8 and 16 are each a single bit, but the enum carries no Flags attribute and 2
/// names nothing.
/// </summary>
public enum StrategyAdvantageType
{
	Jop = 1,
	Tile = 4,
	Direction = 8,
	CoopPlay = 16
}
