using UnityEngine;

/// <summary>
/// A member's arrival on the map: it stands idle until the spawn has settled, then goes on.
/// </summary>
public class SpawnState : GameStateWithAsset
{
	protected override AnimationType animationType
	{
		get { return AnimationType.Idle; }
	}

	protected override WrapMode wrapMode
	{
		get { return WrapMode.Once; }
	}

	public override bool IsEndable()
	{
		return false;
	}

	protected override void OnEndFrame()
	{
		base.OnEndFrame();

		this.Exit();
	}
}
