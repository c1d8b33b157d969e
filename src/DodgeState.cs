/*
 * Makes the owner sidestep an attack. Awake saves the owner's local position and tweens it 40
 * units along the caster's facing in 0.07 seconds. After the caster's remaining animation time, a
 * second tween moves it back, and that tween's completion runs OnEndFrame. OnEndFrame kills the
 * tween, snaps the owner to the saved position and exits. Update cuts the dodge short the same way
 * once the owner's state collection holds more than one entry.
 */
using UnityEngine;
using Holoville.HOTween;

public class DodgeState : GameStateWithAsset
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
        return true;
    }

    #endregion

    #region member variables

    Vector3 orgLocalPosition;

    float delayTime;
    Tweener tweener;

    #endregion

    #region mono methods

    public override void Awake(params object[] parameters)
    {
        base.Awake(parameters);

        Character caster = null;

        if (parameters != null && parameters.Length == 1)
        {
            caster = parameters[0] as Character;
        }

        this.StartDodgeAnimation(caster);        
    }  		

    public override void Update()
    {
        base.Update();

        // A second entry in the owner's states ends the dodge early; OnEndFrame's position reset
        // keeps the owner from being left at the offset spot.
        if (this.owner.states.count > 1)
        {
            this.OnEndFrame();
        }
	}

    #endregion

    #region private method

    void StartDodgeAnimation(Character caster)
    {
        this.orgLocalPosition = this.owner.transform.localPosition;
        // Without a caster, the owner dodges backwards along its own facing and waits 0.5 seconds
        // before returning.
        this.delayTime = caster ? caster.skills.remainTimeOfCurrentAnimation : 0.5f;

        Vector3 castDirection = caster ? caster.transform.forward : -this.owner.transform.forward;
        // Only x and y of the direction are scaled and z is dropped; for example, a facing of (0,
        // 1, 0.5) gives an offset of (0, 40, 0).
        Vector3 dodgeOffset = new Vector3(castDirection.x * 40, castDirection.y * 40, 0);
        Vector3 dodgeLocation = this.orgLocalPosition + dodgeOffset;

        this.tweener = HOTween.To(this.ownerGo.transform, 0.07f, new TweenParms()
            .Prop("localPosition", dodgeLocation)
            .Ease(EaseType.Linear)
            .OnComplete(OnCompleteDodge));        
    }

    void OnCompleteDodge()
    {
        this.tweener = HOTween.To(this.ownerGo.transform, 0.07f, new TweenParms()
            .Delay(this.delayTime)
            .Prop("localPosition", this.orgLocalPosition)
            .Ease(EaseType.Linear)
            .OnComplete(OnEndFrame));
    }

    protected override void OnEndFrame()
    {
        base.OnEndFrame();

        // The active tween is killed before the reset, so a pending return tween cannot move the
        // owner afterwards.
        HOTween.Kill(this.tweener);

        this.owner.transform.localPosition = this.orgLocalPosition;

        this.Exit();
    }
    #endregion
}
