/*
 * Plays the animation type given as the first parameter and exits when its end frame is reached.
 * For the Appeal type, it first switches the owner back to a looping idle.
 */
using UnityEngine;
using Ghost.ServiceProvider;

public class DirectingAniState : GameStateWithAsset
{
	#region game state

    AnimationType _animationType;

	protected override AnimationType animationType
	{
		get { return this._animationType; }
	}
	
	protected override WrapMode wrapMode
	{
		// Even with Loop, the base Update ends the state after one clip length, because endFrame
		// comes from the clip's length.
		get { return WrapMode.Loop; }
	}

	public override bool IsEndable()
	{
		return true;
	}

    #endregion

    #region member variables

    private float startTime;
    private float durationTime;
    #endregion

    private bool IsCompletedAnistate;
    #region mono methods

    public override void Awake(params object[] parameters)
    {
        // The type is stored before base.Awake because the base chooses its clip from
        // animationType; parameters[1] must be a boxed float.
        this._animationType = (AnimationType)parameters[0];
        this.durationTime   = (float)       parameters[1];

        base.Awake(parameters);
    }
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
        base.Update();                
	}	

    protected override void OnEndFrame()
	{
		base.OnEndFrame();

        if (this._animationType == AnimationType.Appeal)
        {
            this.PlayAnimation(AnimationType.Idle, WrapMode.Loop);
        }

        this.Exit();        
    }
    
    #endregion
}
