/// <summary>
/// Moves the battle camera to the acting member's tile before its action starts.
/// </summary>
public class CameraMoveState : GameState
{
	private const float moveTime = 0.25f;

	public override bool IsEndable()
	{
		return true;
	}

	public override void Start()
	{
		base.Start();

		if (CheckNullException() && this.owner.assets.tile != null)
		{
			GameCamera.MoveTo(this.owner.assets.tile, moveTime);
		}

		this.Exit();
	}
}
