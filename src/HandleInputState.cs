/// <summary>
/// Waits for the user's input on the member's turn. A touched tile moves the member there while it
/// is moving, or aims and casts the chosen skill at it while it is targeting; a touched empty tile
/// takes an aim back.
/// </summary>
public class HandleInputState : GameState
{
	public override bool IsEndable()
	{
		return true;
	}

	/// <summary>
	/// Returns whether the touch was taken as a move or a cast.
	/// </summary>
	public bool HandleInput(GameMapTile inputTile)
	{
		if (inputTile == null || !CheckNullException())
			return false;

		switch (this.owner.currentAction)
		{
			case ActionPhase.None:
			case ActionPhase.Move:
				if (!this.owner.IsMovableTo(inputTile))
					return false;

				this.owner.states.ExecuteState<MoveState>(this.owner.OnExitState, inputTile);
				this.owner.states.PushAsNext<HandleInputState>();
				return true;

			case ActionPhase.TargetOn:
				if (inputTile.character == null)
					return false;

				this.owner.ProcessCastAction(inputTile);
				return true;

			case ActionPhase.Cast:
				if (inputTile.character == null)
				{
					this.owner.ReturnTargetOnAction();
					return false;
				}

				Action(inputTile);
				return true;
		}

		return false;
	}

	/// <summary>
	/// Casts the chosen skill at the tile.
	/// </summary>
	public void Action(GameMapTile targetTile)
	{
		if (targetTile == null || !CheckNullException())
			return;

		this.owner.states.ExecuteState<AttackState>(this.owner.OnExitState, targetTile);
	}
}
