/// <summary>
/// Byte-backed combat roles from Defense 1; Max (6) follows the five roles.
/// </summary>
public enum CombatType : byte
{
	None,
	Defense,
	Offense,
	Balance,
	Scope,
	Support,
	Max
}
