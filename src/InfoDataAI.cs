/// <summary>
/// Holds a found tile, a target character and a skill index together as one AI search result.
/// </summary>
public class InfoDataAI
{
	public GameMapTile findMapTile;
	public Character findTarget;
	public int findSkillIndex;
}
