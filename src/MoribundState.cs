using UnityEngine;

/// <summary>
/// A member struck a deadly blow (critical, damage type): it plays its hit clip and is handed to
/// the battle as a moribund castee, which starts its dying once the fight is over. Reset replays
/// the hit when another blow lands.
/// </summary>
public class MoribundState : GameStateWithAsset
{
	private bool isCritical;

	protected override AnimationType animationType
	{
		get { return isCritical ? AnimationType.Hit1 : AnimationType.Hit0; }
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
		DamageType type = DamageType.Normal;
		if (parameters != null && parameters.Length == 2)
		{
			isCritical = (bool)parameters[0];
			type = (DamageType)parameters[1];
		}

		base.Awake(parameters);

		if (CheckNullException())
			this.owner.assets.StartTextureSwapAnimation(type);
	}

	protected override void OnEndFrame()
	{
		base.OnEndFrame();

		this.Exit();
		BattleManager.instance.RegisterMoribundCastee(this.owner);
	}
}
