/*
 * Adds a fixed five-slot skill pattern to boss targeting. SkillPatternInit fills the slots from
 * PowerMon's skillCast1–5, clamping each to the highest active skill index and keeping 255 as an
 * end marker. Each StartTurn loads the slot at reserveNextUsingSkillIndex into
 * patternExcuteSkillIdx, selects that skill and fixes the search direction.
 * FindUsingSkillNextPattern steps to neighbouring indexes, and CompletedSetNextSkill advances the
 * slot, wrapping to 0 after the fifth slot or at 255. With no slot other than 255, targeting
 * defers to the base class.
 */
using UnityEngine;

public class MonsterBossAI : CharactersAI
{
	private byte[] skillpattern;
	private int reserveNextUsingSkillIndex;						// 다음 스킬 사용 단위 인덱스. AIState 클래스에서 변경할수 있다.
	private FindPatternSkill orderPatternSkill;
	protected bool IsHasSkillUsingPattern;

	public MonsterBossAI(Character owner, PowerMon powerMonData)
		: base(owner)
	{
		Monster monsterOwner = owner as Monster;
        // Because SkillPatternInit is virtual and called from the constructor, a derived override
        // runs before the derived constructor body.
        SkillPatternInit(powerMonData);
	}

	public int restoreReserveNextUsingSkillIndex
	{
		get { return reserveNextUsingSkillIndex; }
		set { reserveNextUsingSkillIndex = value; }
	}

	public byte patternExcuteSkillIdx { get; protected set; }			// 실제 실행되는 스킬 인덱스.

	protected virtual void SkillPatternInit(PowerMon powerMonData)
	{
		reserveNextUsingSkillIndex = 0;
		// For example, 3 active skills give a maximum of 2, so a cast value of 4 is stored as 2.
		int maxSkillIndex = owner.activeSkillCount - 1;

		skillpattern = new byte[5];

		if (powerMonData != null)
		{
			
			// 255 is kept as the end marker; any other value above maxSkillIndex is clamped down
			// to it.
			skillpattern[0] = powerMonData.skillCast1 == 255 ? (byte)255 : (powerMonData.skillCast1 > maxSkillIndex ? (byte)maxSkillIndex : powerMonData.skillCast1);
			skillpattern[1] = powerMonData.skillCast2 == 255 ? (byte)255 : (powerMonData.skillCast2 > maxSkillIndex ? (byte)maxSkillIndex : powerMonData.skillCast2);
			skillpattern[2] = powerMonData.skillCast3 == 255 ? (byte)255 : (powerMonData.skillCast3 > maxSkillIndex ? (byte)maxSkillIndex : powerMonData.skillCast3);
			skillpattern[3] = powerMonData.skillCast4 == 255 ? (byte)255 : (powerMonData.skillCast4 > maxSkillIndex ? (byte)maxSkillIndex : powerMonData.skillCast4);
			skillpattern[4] = powerMonData.skillCast5 == 255 ? (byte)255 : (powerMonData.skillCast5 > maxSkillIndex ? (byte)maxSkillIndex : powerMonData.skillCast5);

			IsHasSkillUsingPattern = false;
			// The flag becomes true as soon as any slot holds something other than 255.
			for (int i = 0; i < skillpattern.Length; i++)
			{
				if (skillpattern[i] != 255)
				{
					IsHasSkillUsingPattern = true;
					break;
				}

				IsHasSkillUsingPattern = false;
			}
		}
		else
		{
			// Without data every slot is 0 and the pattern flag is false, so base targeting is
			// used.
			for (int i = 0; i < skillpattern.Length; i++)
				skillpattern[i] = 0;

			IsHasSkillUsingPattern = false;
		}
	}

	public override void StartTurn()
	{
		base.StartTurn();
		SetSkillIndexPattern();
		DecisionUsingSkillFromPattern();


		// Starting from index 0 the search can only go upward; from any other index it goes
		// downward.
		orderPatternSkill = patternExcuteSkillIdx == 0 ? FindPatternSkill.Ascend : FindPatternSkill.Descend;
	}

	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		if (IsHasSkillUsingPattern == false)
			return base.NormalStateFindTakeSkillTarget(useportal);
        
		// 지원형 스킬 확인.
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupport(patternExcuteSkillIdx, useportal));
		aiStatePhaseCtrl.Execute(this);

		if (aiStatePhaseCtrl.IsExecuted() == true)
			return true;

		// 공격형 스킬 확인.
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackBoss(skillFirstIndex, randagrorate, owner.opponentCamp, useportal));
		aiStatePhaseCtrl.Execute(this);

		if (aiStatePhaseCtrl.IsExecuted() == true)
			return true;

		// If neither phase executes, the boss moves toward the nearest target.
		if (MovetoNearTarget() == true)
			return true;

		return false;
	}

	protected override bool CompletedMoveFindAttackTarget()
	{
		if (IsHasSkillUsingPattern == false)
			return base.CompletedMoveFindAttackTarget();

		// In place, support on the boss's own camp is tried before attacks on the opposing camp.
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupportInPlaceBoss(skillFirstIndex, skillLastIndex, IsHasSkillUsingPattern, owner.camp));
		aiStatePhaseCtrl.Execute(this);

		if (aiStatePhaseCtrl.IsExecuted() == true)
			return true;

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackInPlaceBoss(skillFirstIndex, skillLastIndex, 
			randagrorate, IsHasSkillUsingPattern, owner.opponentCamp));
		aiStatePhaseCtrl.Execute(this);

		if (aiStatePhaseCtrl.IsExecuted() == true)
			return true;

        return false;
    }

    public virtual bool FindUsingSkillNextPattern(int firstSkillIdx, int lastSkillIdx)
	{
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackInPlaceBoss(skillFirstIndex, skillLastIndex, 
			randagrorate, IsHasSkillUsingPattern, owner.opponentCamp));

		// The phase is built once and re-executed after each one-step change of
		// patternExcuteSkillIdx. The loop runs at most firstSkillIdx - lastSkillIdx + 1 times, and
		// on leaving the valid range it reloads the slot's index and stops.
		for (int i = firstSkillIdx; i >= lastSkillIdx; i--)
		{
			aiStatePhaseCtrl.Execute(this);

			if (aiStatePhaseCtrl.IsExecuted() == true)
				return true;

			NextPhaseSetSkillIdx();

			if (IsEnableNextPhaseSkillIndex() == false)
			{
				SetSkillIndexPattern();
				break;
			}
		}

		return false;
	}

	public override void CompletedSetNextSkill()
	{
		// Slot values 0 and 1 always advance. Higher values advance only when the executed index
		// is 2. For example, a pattern of 0, 1, 255 goes from slot 0 to slot 1, then reaches 255
		// and resets to 0.
		if (skillpattern[reserveNextUsingSkillIndex] < 2)					// 공격 또는 지원에 대한 스킬.
			++reserveNextUsingSkillIndex;
		else
		{																	// 몬스터 보스에 대한 스킬.
			if (patternExcuteSkillIdx == 2)									// 2 는 맵상에 간섭하는 스킬이며 이는 인덱스로만 구분 되는 스킬이므로 이를 체크.
				++reserveNextUsingSkillIndex;
		}

		if (reserveNextUsingSkillIndex >= 5)
		{
			reserveNextUsingSkillIndex = 0;
			return;
		}

		if (skillpattern[reserveNextUsingSkillIndex] == 255)
		{
			reserveNextUsingSkillIndex = 0;
			return;
		}
	}

	public bool IsEnableSkillIdx(byte skillIdx)
	{
		// True unless Global.IsInvalidValue reports the index as invalid.
		if (Global.IsInvalidValue(skillIdx) == true)
			return false;

		return true;
	}

	public void SetSkillIndexPattern()
	{
		patternExcuteSkillIdx = skillpattern[reserveNextUsingSkillIndex];
	}

	public void NextPhaseSetSkillIdx()
	{
		switch (orderPatternSkill)
		{
			case FindPatternSkill.Ascend:
				++patternExcuteSkillIdx;
				break;
			case FindPatternSkill.Descend:
				// Byte arithmetic makes a descent from 0 wrap to 255, which
				// IsEnableNextPhaseSkillIndex rejects.
				--patternExcuteSkillIdx;
				break;
		}
	}

	public void DecisionUsingSkillFromPattern()
	{
		// 255, or any index above skillFirstIndex, falls back to 0. If the skill is not
		// selectable, takeSkill is left unchanged.
		if (patternExcuteSkillIdx >= 255 || patternExcuteSkillIdx > skillFirstIndex)
			patternExcuteSkillIdx = 0;

		if (owner.skills.IsSkillSelectable(patternExcuteSkillIdx) == false)
			return;

		owner.skills.SelectSkill(patternExcuteSkillIdx);
		takeSkill = owner.skills.currentSkill;
	}

	public bool IsEnableNextPhaseSkillIndex()
	{
		// Any index above skillFirstIndex stops the search, including 255 after a wrap.
		if (patternExcuteSkillIdx > skillFirstIndex)
			return false;

		switch (orderPatternSkill)
		{
			case FindPatternSkill.Ascend:
				// Ascending allows only one step above the slot's value. For example, slot 0
				// stepped to 1 is accepted, but stepped to 2 is rejected.
				if (patternExcuteSkillIdx - skillpattern[reserveNextUsingSkillIndex] == 1)
					return true;
				break;
			case FindPatternSkill.Descend:
				// For a byte, >= 0 always holds, so descending accepts every index until it wraps
				// to 255.
				if (patternExcuteSkillIdx >= 0 && patternExcuteSkillIdx != 255)
					return true;

				break;
			default:
				break;
		}

		return false;
	}
}
