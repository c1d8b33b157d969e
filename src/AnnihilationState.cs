using UnityEngine;

/// <summary>
/// A member wiped out with its whole side: it plays its collapse and stays down, so the battle
/// does not start another dying for it.
/// </summary>
public class AnnihilationState : GameStateWithAsset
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
}
