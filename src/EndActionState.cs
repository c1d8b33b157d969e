/// <summary>
/// Closes the member's action once the states queued before it (a move, an attack) have played;
/// an AI-run member then acts again.
/// </summary>
public class EndActionState : GameState
{
	public override bool IsEndable()
	{
		return true;
	}

	public override void Start()
	{
		base.Start();

		this.Exit();

		if (!CheckNullException())
			return;

		this.owner.EndAction();
		// A member run by its AI goes on with the AI's next phase (a cast after the walk, or the end of its turn).
		if (this.owner.isRunningAI)
			this.owner.states.PushToBack<StartActionState>();
	}
}
