/// <summary>
/// Closes the member's action once the states queued before it (a move, an attack) have played.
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

		if (CheckNullException())
			this.owner.EndAction();
	}
}
