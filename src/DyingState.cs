using UnityEngine;

/// <summary>
/// A member's dying: it counts as dead at once (HasDead), the collapse clip plays, then the member
/// dies (DeathState).
/// </summary>
public class DyingState : GameStateWithAsset
{
	protected override AnimationType animationType
	{
		get { return AnimationType.CC; }
	}

	protected override WrapMode wrapMode
	{
		get { return WrapMode.ClampForever; }
	}

	public override bool IsEndable()
	{
		return false;
	}

	public override void Awake(params object[] parameters)
	{
		base.Awake(parameters);

		if (CheckNullException())
			this.owner.SetHasDead(true);
	}

	protected override void OnEndFrame()
	{
		base.OnEndFrame();

		this.Exit();
		// Behind what its die handlers queue as it wakes: a map object's death skill plays before it dies.
		this.owner.states.PushToBack<DeathState>();
	}
}
