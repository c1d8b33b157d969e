/// <summary>
/// The first step of a member's turn; it marks the start in the queue and ends at once.
/// </summary>
public class StartTurnState : GameState
{
	public override bool IsEndable()
	{
		return true;
	}

	public override void Start()
	{
		base.Start();

		this.Exit();
	}
}
