/// <summary>
/// Closes the member's action once the states queued before it (a move, an attack) have played;
/// an AI-run member then acts again after a move (a cast ends its turn when its battle ends).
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
		// A member run by its AI goes on with the AI's next phase after a walk (a cast from there, or the end of
		// its turn); after its cast BattleManager ends its turn once the battle (a counter, a death) has ended.
		if (this.owner.isRunningAI && this.owner.currentAction != ActionPhase.Cast)
			this.owner.states.PushToBack<StartActionState>();
	}
}
