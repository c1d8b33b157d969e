using UnityEngine;

/// <summary>
/// The resting state: loops the idle clip (or the clip and wrap mode passed in) and gives way as
/// soon as another state is queued behind it.
/// </summary>
public class IdleState : GameStateWithAsset
{
	private AnimationType _animationType = AnimationType.Idle;
	private WrapMode _wrapMode = WrapMode.Loop;

	protected override AnimationType animationType
	{
		get { return _animationType; }
	}

	protected override WrapMode wrapMode
	{
		get { return _wrapMode; }
	}

	public override bool IsEndable()
	{
		return true;
	}

	public override void Awake(params object[] parameters)
	{
		if (parameters != null && parameters.Length == 2)
		{
			_animationType = (AnimationType)parameters[0];
			_wrapMode = (WrapMode)parameters[1];
		}

		base.Awake(parameters);
	}

	public override void Update()
	{
		base.Update();

		if (this.owner.states.count > 1)
		{
			this.Exit();
		}
	}
}
