//	로드 스킬 : 공격력 증가
using UnityEngine;
using static GameSnapShotSystem;

/// <summary>
/// Attack-bonus buff: TakeLordSkill sets lordBonusAP and registers a lasting effect that ends once
/// IsFinishRemainTurnInflunce reports the duration is over.
/// </summary>
public class LordActiveSkillRaiseMorale : LordActiveSkill
{
    public LordActiveSkillRaiseMorale(ActiveData activeData, ActiveSkillValue activeSkillValue) : base(activeData, activeSkillValue, 0)
    {
		
	}

	//================================================
	//
	// Ready & Apply
	//
	//================================================

	public override void ReadyToActive()
	{
		base.ReadyToActive();
		// Zeroing the bonus here is how the manager's removal of the effect takes the attack bonus
		// away.
		lordData.lordMasteryPower.lordBonusAP = 0f;
	}

    public override float GetSkillPower( Character target )
	{
		// skillValue1 plus resultSkillValue; the target is ignored, hence the null arguments
		// below.
		return activeSkillValue.skillValue1 + resultSkillValue;
	}

	//================================================
	//
	//	Action
	//
	//================================================

    public override void TakeLordSkill(int hitCount, int totalHitCount)
    {
        base.TakeLordSkill(hitCount, totalHitCount);
        isRemainTurnInfluence = true;

		lordData.lordMasteryPower.lordBonusAP = GetSkillPower( null );

        LordActiveSkillManager.instance.PushLordSkillEffect(this);
        foreach (var camp in GameStage.instance.playerCamp)
        {
            camp.assets.hud.UpdateStatusEffect();
        }

        ProcessEndLordSkill(hitCount, totalHitCount);
    }

    public override void OnEndTurnCamp(GameCampType campType, int turnNo)
    {
        base.OnEndTurnCamp(campType, turnNo);
        // 내턴의 딱 한번만 들어오게 끔

        if (!isRemainTurnInfluence)
            return;

		if ( IsFinishRemainTurnInflunce( campType, turnNo ) == false )
		{
			return;
		}

		// The flag is already cleared here, so the manager's turn-end loop removes this skill from
		// the active effects in the same call.
		lordData.lordMasteryPower.lordBonusAP = 0f;
    }

    public override void RestoreInfluence(InGameSnapInfo.LordSkillInfluenceSnapInfo lordSkillInfluenceSnapInfo)
    {
        isRemainTurnInfluence = true;
        affectTurnCount = lordSkillInfluenceSnapInfo.affectTurnCount;
        remainTurn = lordSkillInfluenceSnapInfo.remainTurnCount;
        startTurnNo = lordSkillInfluenceSnapInfo.startTurnNo;

		// Restores the bonus and the active-effect entry from a snapshot, with no HUD refresh and
		// no end-of-skill revive check.
		lordData.lordMasteryPower.lordBonusAP = GetSkillPower( null );

        LordActiveSkillManager.instance.PushLordSkillEffect(this);
    }
}
