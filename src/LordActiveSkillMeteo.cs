//===============================================
// LordActiveSkillMeteo
// 로드 스킬 : 유성
//===============================================
using UnityEngine;

/// <summary>
/// Damages every unit of the opponent camp: Action fixes each target's total, and TakeLordSkill
/// deals it split over the hits unless the target ignores it.
/// </summary>
public class LordActiveSkillMeteo : LordActiveSkill
{
    public LordActiveSkillMeteo(ActiveData activeData, ActiveSkillValue activeSkillValue) 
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

        ReadyEnemyMultiTargets();
        foreach (MultiTarget multiTarget in _multiTargets)
        {
            multiTarget.excuteSkillValue = GetSkillPower( multiTarget.target );

			// Special-spawn units with activation damage switch to battle AI when the skill is
			// cast, before any hit lands.
			if ( multiTarget.target.specialspawn != null && multiTarget.target.specialspawn.HasActivationDamage == true )
			{
				multiTarget.target.ai.aistatemode = AIStateMode.Battle;
			}

        }

        return true;
    }

    /// <summary>
    /// base d1 d2 d3
    /// 데미지량 계산
    /// (해당 목표의 최대체력 * d1 + d2) * k 내림
    /// d3은 사용안함
    /// </summary>

   public override float GetSkillPower(Character target)
    {
        // Same formula as healing: maxHp 1000, skillValue1 0.25, skillValue2 50 and
        // resultSkillValue 1.5 give 450 damage, split over the hits.
        float power = (target.stats.maxHp * activeSkillValue.skillValue1 + activeSkillValue.skillValue2) * resultSkillValue;
        power = Mathf.Floor(power);

        return power;
    }

    public override void TakeLordSkill( int hitCount, int totalHitCount )
    {
        base.TakeLordSkill(hitCount, totalHitCount);

		CalcMultiTargetHit( hitCount, totalHitCount );

		foreach ( MultiTarget multiTarget in _multiTargets )
		{
			if ( multiTarget.target == null )
			{
				continue;
			}

			if( multiTarget.target.DropOut )
			{
				continue;
			}

			bool isIgnoreDamage = false;

			// A target matching either check takes nothing on this hit, yet its share still
			// counted toward accruedValue.
			if ( multiTarget.target.effects.HasTakableEffect( (SkillEffectType)((byte)1 << 7), StatusEffectContainerType.All ) ||
			     multiTarget.target.HasImmuneEffect( SkillEffectType.IgnoreHellfireDamage ) == true )
			{
				isIgnoreDamage = true;

				// 멀티 히트 스킬인 경우 한방만 걸리게
				if ( hitCount == totalHitCount - 1 )
				{
					// Granted only on the final hit, so the earlier hits of this cast depend only
					// on what the target already had.
					multiTarget.target.stats.Immune( SkillEffectType.IgnoreHellfireDamage );
				}
			}

			if ( isIgnoreDamage == false )
			{
				multiTarget.target.stats.DamagedByLord( activeSkillValue.lordskillId, multiTarget.hitValue,
                                                        StringTableManager.GetStringByLord( EffectStringVFXType.DotDamage ) );
			}
		}

        ProcessEndLordSkill(hitCount, totalHitCount);
    }
}
