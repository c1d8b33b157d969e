/// <summary>
/// Walks (or teleports through a portal) to the chosen tile; after the walk the AI looks for a
/// cast from there (when it meant to cast) or ends its action.
/// </summary>
public class AIStatePhaseMove : AIStatePhase
{
	public override bool Execute(CharactersAI ai)
	{
		if (ai.moveableTile == null)
		{
			return false;
		}

		AIActionPhase phase = ai.AIPhaseAction;
		ai.MoveToTargetTile(phase == AIActionPhase.EnablePortalMove);
		switch (phase)
		{
			case AIActionPhase.EnablePortalMove:
				ai.SetActionPhase(AIActionPhase.RefindTileWithTarget);
				break;
			case AIActionPhase.EnableMoveTakeSkill:
			case AIActionPhase.EnableToMoveWithAttack:
				ai.SetActionPhase(AIActionPhase.CompletedMoveEnableAttack);
				break;
			default:
				ai.SetActionPhase(AIActionPhase.CompletedAction);
				break;
		}
		return true;
	}
}
