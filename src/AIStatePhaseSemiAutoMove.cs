/// <summary>
/// Semi-auto: the player picked the tile; walk there.
/// </summary>
public class AIStatePhaseSemiAutoMove : AIStatePhase
{
	private readonly GameMapTile appointedTile;

	public AIStatePhaseSemiAutoMove(GameMapTile appointedTile)
	{
		this.appointedTile = appointedTile;
	}

	public override bool Execute(CharactersAI ai)
	{
		ai.SetMoveTileSkillAIState(appointedTile);
		return ai.AIPhaseAction == AIActionPhase.EnableMove;
	}
}
