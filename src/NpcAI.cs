/// <summary>
/// The AI used by Npc characters; StartGame and Execute only call the DefaultAI versions.
/// </summary>
public class NpcAI : DefaultAI
{
	public NpcAI(Character owner) : base(owner) { }

	public override void StartGame()
	{
		base.StartGame();
	}

	public override void Execute()
	{
		base.Execute();
	}

	private void OnExitState(GameState exitedState)
	{
		if (exitedState is AttackState && owner.stats.IsDead())
		{
			owner.states.PushToBack<DeathState>();
			return;
		}

		owner.OnExitState(exitedState);
	}
}
