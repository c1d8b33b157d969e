using UnityEngine;

/// <summary>
/// Ends the member's turn: plays the clip passed in (idle by default), clears the tile marks when
/// asked, and hands the turn on through the member's EndTurn.
/// </summary>
public class EndTurnState : GameStateWithAsset
{
	private AnimationType _animationType = AnimationType.Idle;
	private WrapMode _wrapMode = WrapMode.Loop;
	private bool unSetMark = true;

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
		return false;
	}

	public override void Awake(params object[] parameters)
	{
		if (parameters != null && parameters.Length == 3)
		{
			_animationType = (AnimationType)parameters[0];
			_wrapMode = (WrapMode)parameters[1];
			unSetMark = (bool)parameters[2];
		}

		base.Awake(parameters);
	}

	public override void Start()
	{
		base.Start();

		if (!CheckNullException())
		{
			this.Exit();
			return;
		}

		if (unSetMark)
			this.owner.UnsetGameObjectMarks(false);

		this.Exit();
		this.owner.EndTurn();
	}
}
