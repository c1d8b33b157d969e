/// <summary>
/// The phases of an AI action, from None through CompletedAction.
/// </summary>
public enum AIActionPhase
{
	None,
	EnableMove,
	EnableMoveTakeSkill,
	EnableToMoveWithAttack,
	EnablePortalMove,
	InplaceTakeSkill,
	RefindTileWithTarget,
	CompletedMoveEnableAttack,
	CompletedAction
}
