/*
 * Keeps a character in a looping idle while it takes part in a cooperative skill. Awake reads the
 * partner and the caster from the parameters, and exits at once if either is missing or has
 * dropped out. Start attaches the partner's assets to this owner and plays Skill0 once. A delayed
 * call after endFrame detaches them, returns to the looping idle and runs the end-frame handling.
 * The state never reports itself as endable, so it leaves only through Exit.
 */
using UnityEngine;
using Ghost.ServiceProvider;

public class CoopDefenseState : GameStateWithAsset
{
    #region member variables

    Character coopMember;
    Character caster;

    GameMapTile orgTile;
    Vector3 orgLocalPosition;
    Quaternion orgLocalRotation;
    
    #endregion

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

    #region mono methods

    public override void Awake(params object[] parameters)
    {
        base.Awake(parameters);

        // Parameters are read in order, with the partner at index 0 and the caster at index 1.
        if (parameters != null && parameters.Length == 2)
        {
            this.coopMember = parameters[0] as Character;
            this.caster = parameters[1] as Character;

            if (this.coopMember == null
                || this.caster == null
                || this.coopMember.DropOut
                || this.caster.DropOut)
            {
                Exit();
                return;
            }            
        }
    } 
    
    public override void Start()
    {
        base.Start();   
        
        this.StartCooperativePlay();
    }

    void StartCooperativePlay()
    {
        // The attachment made here lasts until FinishCooperativePlay passes false for the same
        // owner.
        this.coopMember.assets.AttachCharacter(this.owner, true);

        // 애니메이션이 먼지 끝날지 모르니까 일단은 공격자에게 붙여

        // 애니메이션의 마지막 프레임이 중요하므로 ONCE로 플레이
        this.PlayAnimation(AnimationType.Skill0, WrapMode.Once);

        // 애니메이션 끝난 후 원상복구
        UtilFunc.DelayedCall(this.endFrame, FinishCooperativePlay);
    }

    void FinishCooperativePlay(Holoville.HOTween.TweenEvent tweenEvent)
    {
        this.coopMember.assets.AttachCharacter(this.owner, false);

        // 애니메이션이 먼지 끝날지 모르니까 일단은 공격자에게 붙여놨던 내 애니메이션을 원상복구 하자
        this.PlayAnimation(this.animationType, this.wrapMode);

        // Setting endFrame to the completion marker here stops the base Update from counting
        // frames for the restored idle loop.
        this.OnEndFrame();
    }

    protected override void OnEndFrame()
    {
        base.OnEndFrame();
    }  

    #endregion
}
