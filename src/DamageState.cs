/*
 * Plays a hit reaction once, using Hit1 for a critical and Hit0 otherwise, and starts the owner's
 * texture swap for the damage type. When the clip ends, the state exits and queues an idle state
 * next.
 */
using UnityEngine;

public class DamageState : GameStateWithAsset
{
    #region member variables

    bool isCritical;

    #endregion 

    #region game state

	protected override AnimationType animationType
	{
		get { return this.isCritical ? AnimationType.Hit1 : AnimationType.Hit0; }
	}
	
	protected override WrapMode wrapMode
	{
		get { return WrapMode.Once; }
	}

	public override bool IsEndable()
	{
		return true;
	}

    #endregion 

    #region mono methods

    public override void Awake(params object[] parameters)
    {
        DamageType type = DamageType.Normal;
        // Both values are read before base.Awake, because the base picks its clip from
        // animationType, which depends on isCritical.
        if (parameters != null && parameters.Length == 2)
        {
            isCritical = (bool)parameters[0];
            type = (DamageType)parameters[1];
        }

        base.Awake(parameters);

        this.owner.assets.StartTextureSwapAnimation(type);
    }

	protected override void OnEndFrame()
    {
        base.OnEndFrame();
        this.Exit();

        this.owner.states.PushAsNext<IdleState>();
    }

    #endregion
}
