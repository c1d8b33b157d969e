//===============================================
// LordActiveSkillHealing
// 로드 스킬 : 치유
//===============================================
using UnityEngine;

/// <summary>
/// Heals every unit of the player camp: Action fixes each target's total in excuteSkillValue, and
/// TakeLordSkill heals that total split over the hits.
/// </summary>
public class LordActiveSkillHealing : LordActiveSkill
{
	public LordActiveSkillHealing( ActiveData activeData, ActiveSkillValue activeSkillValue ) 
		: base( activeData, activeSkillValue, 0 )
	{

	}

    //================================================
    //
    // Action
    //
    //================================================

    public override bool Action()
    {
        if (!base.Action())
            return false;

        ReadyAllyMultiTargets();

        foreach (MultiTarget multiTarget in _multiTargets)
        {
            multiTarget.excuteSkillValue = GetSkillPower(multiTarget.target);
        }

        return true;
    }

    ///<summary>
    /// base d1 d2 (d3)
    /// 회복량 계산식
    /// (해당 목표 최대체력 * d1 + d2)*k 내림
    /// d3는 사용안함
    ///</summary>
    public override float GetSkillPower(Character target)
    {
        // Example: maxHp 1000, skillValue1 0.25, skillValue2 50, resultSkillValue 1.5 gives (250 +
        // 50) * 1.5 = 450.
        float power = (target.stats.maxHp * activeSkillValue.skillValue1 + activeSkillValue.skillValue2) * resultSkillValue;
        power = Mathf.Floor(power);

        return power;
    }

    public override void TakeLordSkill( int hitCount, int totalHitCount )
    {

        base.TakeLordSkill(hitCount, totalHitCount);

		CalcMultiTargetHit( hitCount, totalHitCount );

        foreach( MultiTarget multiTarget in _multiTargets )
        {
			// Skipped targets still had their share counted by CalcMultiTargetHit; they simply
			// receive nothing.
			if( multiTarget.target == null )
			{
				continue;
			}

			if( multiTarget.target.DropOut )
			{
				continue;
			}

			float calcValue = multiTarget.hitValue;
			// The target's own heal modifiers may change the amount through the ref argument, and
			// the changed value is what gets logged and healed.
			multiTarget.target.SetIncreaseAndDecreasedHealValue( ref calcValue );

			StatChangeSet.Change.Cause cause = StatChangeSet.CreateChangeCause(
				GameStage.instance.currentTurnNo, null, StatChangeCauseKind.TakeLordSkill, Mathf.FloorToInt( calcValue), activeSkillValue.lordskillId );
			multiTarget.target.stats.Healed( calcValue, cause, StringTableManager.GetStringByLord( EffectStringVFXType.RecoveryHp ) );
        }

        ProcessEndLordSkill(hitCount, totalHitCount);
    }
}
