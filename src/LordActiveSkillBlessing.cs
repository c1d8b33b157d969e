//	LordActiveSkillBlessing

using UnityEngine;
using static GameSnapShotSystem;

/// <summary>
/// Damage-reduction buff: TakeLordSkill sets lordBonusDR on the lord's mastery power and registers
/// the skill as a lasting effect until IsFinishRemainTurnInflunce reports its turns are over.
/// </summary>
public class LordActiveSkillBlessing : LordActiveSkill
{
	public LordActiveSkillBlessing( ActiveData activeData, ActiveSkillValue activeSkillValue ) 
		: base( activeData, activeSkillValue, 0 )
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
		// Zeroing the bonus here is what makes the manager's removal of the effect also remove the
		// reduction.
		lordData.lordMasteryPower.lordBonusDR = 0f;
    }

	public override float GetSkillPower( Character target )
	{
		// The target is ignored, so callers pass null.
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

        // The same value is set on every hit, so a multi-hit cast leaves the same bonus as a
        // single hit.
        lordData.lordMasteryPower.lordBonusDR = GetSkillPower( target: null );

        LordActiveSkillManager.instance.PushLordSkillEffect(this);
		foreach ( var camp in GameStage.instance.playerCamp )
		{
			camp.assets.hud.UpdateStatusEffect();
		}

        ProcessEndLordSkill(hitCount, totalHitCount);
    }

    public override void OnEndTurnCamp(GameCampType campType, int turnNo)
    {
        base.OnEndTurnCamp(campType, turnNo);
        // 내턴의 딱 한번만 들어오게 끔

		if ( isRemainTurnInfluence == false )
        {
            return;
        }

		if ( IsFinishRemainTurnInflunce( campType, turnNo ) == false )
		{
			return;
		}

		// The flag is already cleared here, so the manager's turn-end loop removes this skill from
		// the active effects in the same call.
		lordData.lordMasteryPower.lordBonusDR = 0;
    }

    public override void RestoreInfluence(InGameSnapInfo.LordSkillInfluenceSnapInfo lordSkillInfluenceSnapInfo)
    {
        isRemainTurnInfluence = true;
        affectTurnCount = lordSkillInfluenceSnapInfo.affectTurnCount;
        remainTurn = lordSkillInfluenceSnapInfo.remainTurnCount;
        startTurnNo = lordSkillInfluenceSnapInfo.startTurnNo;

        // Restores the bonus and the active-effect entry from a snapshot without a HUD refresh or
        // the end-of-skill revive check.
        lordData.lordMasteryPower.lordBonusDR = GetSkillPower( target: null );

        LordActiveSkillManager.instance.PushLordSkillEffect(this);
    }
}
