/// <summary>
/// Marks that the member's turn data is ready for its action; ends at once.
/// </summary>
public class ReadyActionState : GameState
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
