/// <summary>
/// Starts the member's action: a member the user controls waits for input, any other (or one
/// running its AI) lets its AI act.
/// </summary>
public class StartActionState : GameState
{
	public override bool IsEndable()
	{
		return true;
	}

	public override void Start()
	{
		base.Start();

		if (!CheckNullException())
		{
			this.Exit();
			return;
		}

		this.owner.StartAction();
		this.Exit();

		// The hidden System0 Ruler has no HP (it counts as dead): its AI ends its turn in DeathState.
		if ((this.owner.stats.IsDead() && this.owner.characterType != CharacterType.Ruler) || !GameStage.instance.isStartGame)
			return;

		if (this.owner.IsControllable() && !this.owner.isRunningAI)
		{
			this.owner.states.PushAsNext<HandleInputState>();
		}
		else
		{
			DefaultAI ai = this.owner.ai as DefaultAI;
			if (ai != null)
				ai.Execute();
		}
	}
}
