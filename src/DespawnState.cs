/*
 * Removes a character with a gather effect. Start plays the monster or player effect on the owner
 * and fades its alpha to zero. When the end frame is reached, the die handler and then the dead
 * handler are called before the state exits.
 */
using UnityEngine;

public class DespawnState : GameStateWithAsset
{
    #region game state

    protected override AnimationType animationType
    {
        get { return AnimationType.Idle; }
    }

    protected override WrapMode wrapMode
    {
        get { return WrapMode.Once; }
    }

    public override void Awake(params object[] parameters)
    {
        base.Awake();

        if (parameters == null)
        {
            return;
        }
    }

    public override bool IsEndable()
    {
        return true;
    }

	public override void Start()
	{
		base.Start();

        EffectId effId = (this.owner is Monster) ? EffectId.Unit_gather_M_01 : EffectId.Unit_gather_P_01;
        EffectManager.PlayEffect(effId, this.ownerGo, true, true);

        // 알파값 인위적으로 변경, 이펙트가 재생되는 시간이랑 비슷하게 0으로
        EffectManager.SetAlpha(ownerGo, 0f, this.animationTime);
	}
	
	public override void Update()
	{
		base.Update();
	}

    protected override void OnEndFrame()
    {
        base.OnEndFrame();

        this.owner.CallDieHandler();
        this.owner.CallDeadHandler();
        this.Exit();
    }

    #endregion
}
