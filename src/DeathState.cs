/*
 * Plays the Hit0 clip as a death animation that freezes near its start. When the end frame is
 * reached, the state restores the clip speed, reports the death to the battle manager, calls the
 * owner's dead handler and exits. Awake runs the kill precondition check and then, unless its
 * single parameter is true, calls the die handler and triggers the speech reactions to the death.
 */
using UnityEngine;
using System;

public class DeathState : GameStateWithAsset
{
    #region class type member

    /// <summary>
    /// Clip time in seconds after which OnUpdateFrame sets the clip speed to zero, which holds the
    /// pose until endFrame.
    /// </summary>
    private const float AnimationStopTime = 0.2f;

    #endregion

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

    #region member variables

    private bool IsDeadState;

    /// <summary>
    /// Holds -1 until Start saves the clip's real speed for OnEndFrame to restore.
    /// </summary>
    private float orgAnimationSpeed = -1f;
    
    #endregion

    #region mono methods
    public override void Awake(params object[] parameters)
    {
        base.Awake(parameters);

        if (this.owner == null)
        {
            return;
        }

        if (this.owner.DropOut)
        {
            return;
        }

        GameRule.CheckKillPrecondition(this.owner);

        // A single parameter that converts to true skips the die handler and the speech checks;
        // the kill precondition has already run by this point.
        if (parameters != null && parameters.Length == 1 && Convert.ToBoolean(parameters[0]))
            return;

        this.owner.CallDieHandler();

        if (owner.characterType == CharacterType.Player)
        {
            SpeakMonsterManager.instance.CheckSpeakWhenDieOhterPlayer(owner);
        }

        // 나 자신이 몬스터 죽었을 때 내가 몬스터면
        if (owner.characterType == CharacterType.Monster)
        {
            SpeakMonsterManager.instance.CheckSpeakWhenDieOtherMonster(owner);
        }
        // 다른 몬스터가 내가 죽었을 때
        SpeakMonsterManager.instance.CheckSpeakWhenDieSelf(owner);

    }

	public override void Start()
	{
		base.Start();

        if (this.animationState != null)
        {
            this.orgAnimationSpeed = this.animationState.speed;
        }        
	}

    protected override void OnUpdateFrame()
    {
        base.OnUpdateFrame();

        // 애니메이션 일시 정지 타임에 도달할 경우 애니메이션의 진행을 정지
        if (this.animationState != null && this.animationState.time >= DeathState.AnimationStopTime)
        {
            // A frozen clip does not stall the state: the base Update keeps adding Time.deltaTime
            // to currentFrame, so OnEndFrame still fires once endFrame is reached.
            this.animationState.speed = 0f;
        }        
    }

    protected override void OnEndFrame()
    {
        base.OnEndFrame();

        if (this.animationState != null)
        {
            this.animationState.speed = this.orgAnimationSpeed;
        }

        BattleManager.instance.HandleDeadCharacter(this.owner);        
        
        this.owner.CallDeadHandler();

        this.Exit();
    }
   
    #endregion
}
