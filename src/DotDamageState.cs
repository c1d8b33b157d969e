/*
 * Plays Hit0 once for damage over time and starts the owner's texture swap for the given damage
 * type, using Dot unless a single parameter is passed. At the end of the clip, it queues an idle
 * state next and exits.
 */
using UnityEngine;

public class DotDamageState : GameStateWithAsset
{
    #region game state

	protected override AnimationType animationType
	{
		get { return AnimationType.Hit0; }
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
        base.Awake(parameters);
        DamageType type = DamageType.Dot;
        if (parameters != null && parameters.Length == 1)
        {
            type = (DamageType)parameters[0];
        }

        this.owner.assets.StartTextureSwapAnimation(type);
    }	

    protected override void OnEndFrame()
    {
        base.OnEndFrame();

        this.owner.states.PushAsNext<IdleState>();
        this.Exit();
    }

    #endregion
}
