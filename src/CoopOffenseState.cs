/*
 * Runs the owner's first skill as a cooperative attack on a target character. Awake checks whether
 * owner and target share an intimacy relationship, registers the fight with the battle manager and
 * stores the returned battle info. It then hands the target's tile, the first skill and the
 * cooperative attack type to the attack base.
 */
using UnityEngine;
using Ghost.ServiceProvider;

public class CoopOffenseState : AttackState
{
    #region game state

    protected override AnimationType animationType
    {
        get { return AnimationType.Skill0; }
    } 

    #endregion

    #region mono methods

    public override void Awake(params object[] parameters)
    {
        Character target = parameters[0] as Character;

        bool IsIntimacy = IntimacyDataManager.AreTheyIntimacyRelationship(this.owner, target);

        // 배틀 매니저에게 전투 정보 등록
        BattleAttackInfo battleInfo = BattleManager.instance.RegisterBattleInfo(this.owner, target, this, true);

        // 배틀 정보 셋팅
        this.SetCurrentBattleInfo(battleInfo);            

        // '협력' ATTACK 타입의 공격 실행
        base.Awake(target.stats.csi.targetTile, owner.skills[0], SkillAttackType.CoOperative, IsIntimacy);
    }

    public override void Start()
    {
		base.Start();
	}	

    public override void Update()
    {
        base.Update();
    }
    
    protected override void AddLordGauge()
    {
        // 얘네들은 보상게이지 없어
        return;
    }

    #endregion
}
