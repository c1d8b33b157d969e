/*
 * Drives an infinity-mode monster by the changeAiType in its AIStateTypeData.
 * NormalStateFindTakeSkillTarget picks an AI state phase for that mode. It tries skills from
 * skillFirstIndex down to skillLastIndex, then a move toward a target, and for some modes the base
 * targeting. MoveEnableToTile looks for occupy tiles and then item tiles unless the spawn move
 * conditions say to ignore them. ChangeAIBeheavior writes the new mode into the owner's spawn data
 * and re-reads that record, so the AI and the spawn data share one state object.
 */
using UnityEngine;

public class InfinityMonsterAI : CharactersAI
{
	public InfinityMonsterAI(Character owner, AIStateTypeData aistatetype)
		: base(owner)
	{
		// Set by the caller here; ChangeAIBeheavior later replaces it with the spawn's own record.
		this.aiStateType = aistatetype;
	}

	//===========================================================================================================//

	public AIStateTypeData aiStateType { get; private set; }
	public Character targetCharacter { get; private set; }

	public override void StartGame()
	{
		base.StartGame();
	}

	protected override bool PossibleCognitionRange(bool IsAllSkillAlly)
	{
		if (base.PossibleCognitionRange(IsAllSkillAlly) == true)
			return true;

		// Only MapObjectAttackPriority widens cognition: the unit is aware when any map object
		// exists (empty tag) or when one has a gametag equal to the tag.
		if (aiStateType.changeAiType == ChangeAIType.MapObjectAttackPriority)
		{
			Camp mapobjCamp = GameStage.instance.mapobjCamp;

			if (mapobjCamp != null && mapobjCamp.Count > 0)
			{
				if (string.IsNullOrEmpty(aiStateType.moveToTargetTag))
					return true;
				else
				{
					foreach (MapObject mapObject in mapobjCamp)
					{
						if (aiStateType.moveToTargetTag.Equals(mapObject.gametag))
							return true;
					}
				}
			}
		}

		return false;
	}

	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		switch (aiStateType.changeAiType)
		{
			case ChangeAIType.SideXaxisAttack:
				// Skills are tried from highest index to lowest, and unusable ones are skipped.
				// For example, first 3 and last 0 tries 3, 2, 1, 0 and stops at the first phase
				// that executes.
				for (int i = skillFirstIndex; i >= skillLastIndex; i--)
				{
					if (IsEnableUsingSkill(i) == false)
						continue;

					aiStatePhaseCtrl.SetState(new AIStatePhaseFindSideAttackNormal(i, randagrorate,
						aiStateType.changeAiType, owner.opponentCamp, useportal));
					aiStatePhaseCtrl.Execute(this);

					if (aiStatePhaseCtrl.IsExecuted() == true)
						return true;
				}

				if (MovetoNearTarget() == true)
					return true;

				// SideXaxisAttack and StandingAttack return false on failure without trying base
				// targeting.
				return false;
			case ChangeAIType.StandingAttack:
				// StandingAttack hands the whole skill range to one phase, with no per-skill loop
				// and no move.
				aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackInPlace(skillFirstIndex, skillLastIndex,
					randagrorate, owner.opponentCamp));
				aiStatePhaseCtrl.Execute(this);

				if (aiStatePhaseCtrl.IsExecuted() == true)
					return true;

				return false;
			case ChangeAIType.MapObjectAttack:
				for (int i = skillFirstIndex; i >= skillLastIndex; i--)
				{
					if (IsEnableUsingSkill(i) == false)
						continue;

					aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackTagMapObject(i, randagrorate,
						GameStage.instance.mapobjCamp, useportal));
					aiStatePhaseCtrl.Execute(this);

					if (aiStatePhaseCtrl.IsExecuted() == true)
						return true;
				}

				if (MovetoNearTarget() == true)
					return true;

				// The break lets base targeting run when neither a map object attack nor a move
				// succeeded.
				break;
			case ChangeAIType.MapObjectAttackPriority:
				for (int i = skillFirstIndex; i >= skillLastIndex; i--)
				{
					if (IsEnableUsingSkill(i) == false)
						continue;

					aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackDefenseMonster(i, randagrorate, owner.opponentCamp,
						GameStage.instance.mapobjCamp, useportal, aiStateType.moveToTargetTag));
					aiStatePhaseCtrl.Execute(this);

					if (aiStatePhaseCtrl.IsExecuted() == true)
						return true;
				}

				if (MovetoNearTarget() == true)
					return true;

				// Same fallback to base targeting as MapObjectAttack.
				break;
		}

		return base.NormalStateFindTakeSkillTarget(useportal);
	}

	protected override bool EnableUseSkillToTarget(int skillIdx, bool useportal)
	{
		return base.EnableUseSkillToTarget(skillIdx, useportal);
	}

	/// <summary>
	/// IgnoreSkillItemTile stops all tile seeking. IgnoreSkillTile skips only the occupy-tile
	/// phase, so item tiles are still sought.
	/// </summary>
	protected override void MoveEnableToTile()
	{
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
		// Without spawn data the call does nothing and the current mode stays.
		if (owner.specialspawn == null)
			return;

		// The spawn record is changed in place and then taken as the AI's state.
		owner.specialspawn.aIStateDataType.changeAiType = aitype;
		aiStateType = owner.specialspawn.aIStateDataType;
	}
}
