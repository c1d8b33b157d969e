/// <summary>
/// A player's standing in the arena (arcade) this week: the score and the league it places them in.
/// </summary>
public class ArenaInfo
{
	public int score;
	public int league;
}
