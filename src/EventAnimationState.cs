/*
 * Plays an event animation described by an AnimationChangeData passed as the single parameter,
 * either once or looping according to its flag. At each end frame, the clip restarts until the
 * repeat count runs out, and then the state exits. The state never reports itself as endable.
 */
using UnityEngine;
using Ghost.ServiceProvider;

public class EventAnimationState : GameStateWithVFX
{
    #region game state

    AnimationType _animationType;

	protected override AnimationType animationType
	{
		get { return this._animationType; }
	}
	
	protected override WrapMode wrapMode
	{
        get { return this.isOnceKeep ? WrapMode.Once : WrapMode.Loop; }
	}

	public override bool IsEndable()
	{
		return false;
	}

    #endregion 

    #region member variables

    /// <summary>
    /// Repeats still to play; 255 repeats without end, because OnEndFrame never decrements that
    /// value.
    /// </summary>
    byte aniRepeatCount
    {
        get;
        set;
    }

    bool isOnceKeep;

    #endregion

    #region mono methods

    public override void Awake(params object[] parameters)
    {
        if (parameters != null && parameters.Length <= 1)
        {
            AnimationChangeData obj  = (AnimationChangeData)parameters[0];            
            
            this._animationType     = obj.animationType;            
            this.aniRepeatCount     = obj.repeatCount;
            this.isOnceKeep         = obj.isAnimationOnce;
            // The base receives the owner's tile and the effect flag rather than the raw
            // parameters.
            base.Awake(this.owner.assets.tile, obj.IsShowEffect);
        }
        else
        {
            return;
        }
    }

	protected override void OnEndFrame()
	{
		base.OnEndFrame();

        if (this.aniRepeatCount != 255 && this.aniRepeatCount > 0)
        {
            // A count that starts at 0 stays at 0, so the animation exits.
            this.aniRepeatCount--;
        }
		
        // Example: a count of 3 drops to 2 and then 1 with a replay each time, and reaches 0 at
        // the third end frame, so the clip plays three times; a count of 0 or 1 plays once.
        if (this.aniRepeatCount > 0)
        {
            // Both frame counters are cleared so that the replay's PlayAnimation sets a fresh
            // endFrame and counting starts from 0.
            this.ResetAnimationFrame();
            this.PlayAnimation(this.animationType, this.wrapMode);            
        }
        else
        {
            this.Exit();
        }
	}

    #endregion
}
