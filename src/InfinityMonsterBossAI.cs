/*
 * Boss counterpart of the infinity monster AI. It keeps MonsterBossAI's skill pattern but switches
 * on the same changeAiType. Its boss phases start once from skillFirstIndex instead of looping
 * over each skill. Tile movement, the occupy-tile rule and ChangeAIBeheavior mirror the non-boss
 * infinity AI. Several overrides only forward to the base class.
 */
using UnityEngine;

public class InfinityMonsterBossAI : MonsterBossAI 
{
	public InfinityMonsterBossAI(Character owner, PowerMon powerMonData, AIStateTypeData aiStatetypeData) 
		: base(owner, powerMonData)
	{
		// Assigned after the base constructor, which has already run the virtual SkillPatternInit;
		// the override here does not read aiStateType.
		this.aiStateType = aiStatetypeData;
	}

	public AIStateTypeData aiStateType { get; private set; }

	protected override void SkillPatternInit(PowerMon powerMonData)
	{
		base.SkillPatternInit(powerMonData);
	}

	public override void StartTurn()
	{
		base.StartTurn();
	}

	/// <summary>
	/// There is no MapObjectAttackPriority case; that mode and any other go to MonsterBossAI's
	/// pattern-driven targeting.
	/// </summary>
	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		switch (aiStateType.changeAiType)
		{
			case ChangeAIType.SideXaxisAttack:
				aiStatePhaseCtrl.SetState(new AIStatePhaseFindSideAttackBoss(skillFirstIndex, randagrorate,
					aiStateType.changeAiType, owner.opponentCamp, useportal));
				aiStatePhaseCtrl.Execute(this);

				if (aiStatePhaseCtrl.IsExecuted() == true)
					return true;

				if (MovetoNearTarget() == true)
					return true;

				// On failure, side attack returns false without trying base targeting.
				return false;
			case ChangeAIType.StandingAttack:
				// IsHasSkillUsingPattern is passed so that the in-place phase can follow the skill
				// pattern.
				aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackInPlaceBoss(skillFirstIndex, skillLastIndex,
					randagrorate, IsHasSkillUsingPattern, owner.opponentCamp));
				aiStatePhaseCtrl.Execute(this);

				if (aiStatePhaseCtrl.IsExecuted() == true)
					return true;

				return false;
			case ChangeAIType.MapObjectAttack:
				aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackBossTagMapObject(skillFirstIndex, randagrorate,
					GameStage.instance.mapobjCamp, useportal));
				aiStatePhaseCtrl.Execute(this);

				if (aiStatePhaseCtrl.IsExecuted() == true)
					return true;

				if (MovetoNearTarget() == true)
					return true;

				// The break sends a failed map object attack on to base pattern targeting.
				break;
		}

		return base.NormalStateFindTakeSkillTarget(useportal);
	}

	protected override bool CompletedMoveFindAttackTarget()
	{
		return base.CompletedMoveFindAttackTarget();
	}

	protected override void MoveEnableToTile()
	{
		// Same tile rules as the non-boss infinity AI: IgnoreSkillItemTile stops all seeking, and
		// IgnoreSkillTile skips only occupy tiles.
		if (IsMoveableByAIType() == false)
			return;
		else if (IsInifinityCondition(SpawnMoveType.IgnoreSkillItemTile))
			return;

		if (IsInifinityCondition(SpawnMoveType.IgnoreSkillTile) == false)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindOccupyTile());
			aiStatePhaseCtrl.Execute(this);

			if (aiStatePhaseCtrl.IsExecuted() == true)
				return;
		}

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindItemTile());
		aiStatePhaseCtrl.Execute(this);

		if (aiStatePhaseCtrl.IsExecuted() == true)
			return;
	}

	public override bool FindUsingSkillNextPattern(int firstSkillIdx, int lastSkillIdx)
	{
		return base.FindUsingSkillNextPattern(firstSkillIdx, lastSkillIdx);
	}

	public override void CompletedSetNextSkill()
	{
		base.CompletedSetNextSkill();
	}

	protected override bool ChageAIModeToFindOcuupyTile(Character finder)
	{
		// IgnoreSkillTile is checked first, so it wins when both conditions hold.
		if (IsInifinityCondition(SpawnMoveType.IgnoreSkillTile) == true)
		{
			return false;
		}
		else if (IsInifinityCondition(SpawnMoveType.OccupySkillTilesForInfinity))
		{
			return true;
		}

		return base.ChageAIModeToFindOcuupyTile(finder);
	}

	public override void ChangeAIBeheavior(ChangeAIType aitype)
	{
		// Without spawn data the mode is left unchanged.
		if (owner.specialspawn == null)
			return;

		owner.specialspawn.aIStateDataType.changeAiType = aitype;
		aiStateType = owner.specialspawn.aIStateDataType;
	}
}
