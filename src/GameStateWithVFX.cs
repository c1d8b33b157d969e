/// <summary>
/// A state with an animation whose template names a cast effect and sound: Awake (tile, show
/// effect) plays them on the owner when the flag is set.
/// </summary>
public abstract class GameStateWithVFX : GameStateWithAsset
{
	protected VfxInfo vfx;

	public override void Awake(params object[] parameters)
	{
		base.Awake(parameters);

		if (!CheckNullException() || this.template == null)
			return;

		bool isShowEffect = parameters != null && parameters.Length >= 2 && (bool)parameters[1];
		vfx = this.template.GetVfxInfoWithAnimation(animationType);
		if (isShowEffect && vfx != null)
		{
			EffectManager.PlayEffect(vfx.castPrefebName, this.ownerGo);
			SoundManager.PlayEffect(vfx.castSound, this.ownerGo);
		}
	}
}
