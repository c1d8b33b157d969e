/// <summary>
/// Runs the AI step its owner sets and keeps whether that step found or did something.
/// </summary>
public class AIStatePhaseController
{
	private AIStatePhase state;
	private bool executed;

	public void SetState(AIStatePhase phase)
	{
		state = phase;
		executed = false;
	}

	public void Execute(CharactersAI ai)
	{
		executed = state != null && state.Execute(ai);
	}

	public bool IsExecuted()
	{
		return executed;
	}

	/// <summary>
	/// A new turn starts with no step and nothing done.
	/// </summary>
	public void StartTurn(CharactersAI ai)
	{
		state = null;
		executed = false;
	}
}
