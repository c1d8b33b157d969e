/*
 * Acts as a pre-event for a skill declaration. Awake stores the cooperative target from the first
 * parameter and lets the base start the idle loop, and Start exits straight away, so the state
 * ends within its first Start.
 */
using UnityEngine;
using Ghost.ServiceProvider;

public class CoopPreparationState : GameStateWithAsset
{
    #region member variables

    Character coopTarget;
    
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

        this.coopTarget = parameters[0] as Character;
    }

    public override void Start()
    {
        base.Start();

        // @ 이 스테이트는 Skill 선언에 대한 Pre-Event로 동작을 수행
        // 여기서는 Exit()만 처리함.
        this.Exit();
    }

    public override void Update()
    {
        base.Update();
    }

    #endregion
}
