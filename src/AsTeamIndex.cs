/// <summary>
/// Fixed member slots of teams: the PvP team's leader (first) slot.
/// </summary>
public static class AsTeamIndex
{
	public const int Pvp = 0;
}
