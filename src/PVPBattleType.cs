/// <summary>
/// Four battle categories, with Max equal to 4, the number of members before it.
/// </summary>
public enum PVPBattleType
{
	AllOffense,
	AllDefense,
	OnlyRevengeOffense,
	OnlyRevengeDefense,
	Max
}
