/// <summary>
/// AllTurnEnd is 3, which equals PlyaerTurnEnd and OpponentTurnEnd combined bitwise (1|2).
/// </summary>
public enum CampOccurStateTurn : byte
{
	None = 0,
	PlyaerTurnEnd = 1,
	OpponentTurnEnd = 2,
	AllTurnEnd = 3,
}
