/// <summary>
/// The phases of an action: none, move, target on and cast.
/// </summary>
public enum ActionPhase
{
	None,
	Move,
	TargetOn,
	Cast
}
