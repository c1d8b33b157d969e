/*
 * Holds the owner in a looping idle for the number of seconds given as the single parameter, then
 * exits. A missing or non-positive delay makes Start exit at once.
 */
using UnityEngine;

public class DelayState : GameStateWithAsset
{
    #region game state

	protected override AnimationType animationType
	{
		get { return AnimationType.Idle; }
	}

	protected override WrapMode wrapMode
	{
		get { return WrapMode.Loop; }
	}

    public override bool IsEndable()
    {
        return false;
    }

    #endregion

    #region member variables

    private float delay { get; set; } 

    #endregion

    #region mono methods

	public override void Awake(params object[] parameters)
	{
		base.Awake(parameters);

        this.delay = 0f;
        if (parameters != null && parameters.Length == 1)
        {
            // The parameter must be a boxed float, because a boxed int or double makes this
            // unboxing cast throw.
            this.delay = (float)parameters[0];
        }
	}
	
    public override void Start()
    {
        base.Start();

        if (this.delay <= 0f)
        {
            this.Exit();
        }
        else
        {
            // The tween library calls OnCompleteDelay after the delay, and that handler only exits
            // the state.
            UtilFunc.DelayedCall(this.delay, OnCompleteDelay);
        }
    }

    private void OnCompleteDelay(Holoville.HOTween.TweenEvent tweenEvent)
    {
        this.Exit();
    }

    #endregion    
}
