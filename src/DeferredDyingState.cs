/// <summary>
/// A death from instant damage or a lord skill: once the states before it have played, the
/// member is handed to the battle as a moribund castee.
/// </summary>
public class DeferredDyingState : GameState
{
	public override bool IsEndable()
	{
		return false;
	}

	public override void Start()
	{
		base.Start();

		this.Exit();

		if (CheckNullException())
			BattleManager.instance.RegisterMoribundCastee(this.owner);
	}
}
