/*
 * Decides a player-side character's actions, adding a semi-automatic mode on top of the base
 * CharactersAI search. The appointed skill, tile and character fields are the state shared by
 * every semi-auto step. Execute reloads the skill from BattleManager before the initial action,
 * and SetSkillWithMapTile can replace all three fields. NormalStateFindTakeSkillTarget works
 * through the appointed choices in a fixed order, then falls back to an ordinary descending skill
 * scan and a move toward the nearest target. Each step sets one phase on aiStatePhaseCtrl, runs
 * it, and stops at the first phase that reports it executed.
 */
using UnityEngine;




public class PlayerAI : CharactersAI
{
	#region Member Variables


	/// <summary>
	/// Character chosen for semi-auto targeting; null means none is appointed, and the
	/// character-based searches then return false at once.
	/// </summary>
	Character	appointedCharacter				= null;
	GameMapTile	appointedTile					= null;
	/// <summary>
	/// A value of -1 means no skill is appointed; IsSemiAutoEnable and most semi-auto steps test
	/// for this value.
	/// </summary>
	int			appointedSkillIdx				= -1;
	#endregion
	public PlayerAI (Character owner, bool isPvpType) : base (owner)
	{
		IsPvpPlayer = isPvpType;
	}
	#region Inherited Member Methods
	public bool IsPvpPlayer { get; private set; }

	public override void StartGame ()
	{
		base.StartGame();
	}

	public override void Execute ()
	{
		// Runs before base.Execute so the appointed fields are set before the inherited turn logic
		// starts.
		InitSemiAutoPlay();
		base.Execute();
	}

	protected override void MoveEnableToTile()
	{
		// While a skill or tile is appointed, the inherited tile-seeking move is skipped.
		if (IsSemiAutoEnable())
			return;

		base.MoveEnableToTile();
	}

	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		if (SemiAutoFindTargetInPlace())
			return true;

		if (SemiAutoFindTakenSkillAppointedTarget(true))
			return true;

		if (SemiAutoMoveToTile())
			return true;

		if (SemiAutoSelectedSkillIdTakeSkill(true))
			return true;

		// Scans skills from skillFirstIndex down to skillLastIndex and skips the one used last,
		// which is retried below only after every other skill fails. Example: first 2, last 0,
		// preUsedSkillIndex 2 gives the order 1, 0, then 2.
		for (int idx = skillFirstIndex; idx >= skillLastIndex; --idx)
		{
			if (preUsedSkillIndex == idx)
				continue;

			if (IsEnableUsingSkill(idx) == false)
				continue;

			if (EnableUseSkillToTarget(idx, useportal) == true)
				return true;
		}

		if (preUsedSkillIndex != -1)
		{
			if (IsEnableUsingSkill(preUsedSkillIndex) && EnableUseSkillToTarget(preUsedSkillIndex, useportal) == true)
				return true;
		}

		if (MovetoNearTarget())
			return true;

		return false;
	}

	protected override bool EnableUseSkillToTarget(int skillIdx, bool useportal)
	{
		// 자동 수동 양쪽 다 찾는 로직.
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupport(skillIdx, useportal));
		aiStatePhaseCtrl.Execute(this);
		if (aiStatePhaseCtrl.IsExecuted())
			return true;

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackPlayer(skillIdx, randagrorate, owner.opponentCamp, useportal));
		aiStatePhaseCtrl.Execute(this);
		if (aiStatePhaseCtrl.IsExecuted())
			return true;

		return false;
	}

	protected override void ExecuteAttack(Character target)
	{
		// In an abnormal state the character only queues an awakening-skill attack and an end
		// action. It returns before the cooperative check and before CompletedSetNextSkill.
		if(owner.effects.IsAbnormalState)
		{
			ExcuteAttackStateWithAwakeningSkill(target);

			owner.states.PushToBack<EndActionState>();
			return;
		}
		
		// The cooperative check uses the character standing on the target's tile, not the target
		// itself.
		if(owner.camp.CooperativeOffensePlay(owner, target.assets.tile.character))
		{
			// Coop preparation is queued at once if the arrival effect has already happened.
			// Otherwise a 0.03 delay state is executed first.
			if(owner.IsArrivalEffected)
			{
				owner.states.PushToBack<CoopPreparationState>(target.assets.tile.character);
			}
			else
			{
				owner.states.ExecuteState<DelayState>(0.03f);
				owner.states.PushToBack<CoopPreparationState>(target.assets.tile.character);
			}

			owner.states.PushToBack<DelayState>(0.0f);

			PushToBackAttackWithAwakeningSkill(target);
            owner.states.PushToBack<EndActionState>();
        }
		else
        {
            Attack(target);
			owner.states.PushToBack<EndActionState>();
        }

		// Both non-abnormal branches reach this call.
		CompletedSetNextSkill();
	}
	#endregion

	private void InitSemiAutoPlay()
	{
		// After the initial action the appointed values are kept across later Execute calls and
		// are not reset.
		if (IsInitAction)
			return;

		appointedCharacter = null;
		appointedTile = null;
		// The skill index is whatever BattleManager currently holds, so -1 there leaves semi-auto
		// skill selection off.
		appointedSkillIdx = BattleManager.instance.assignedSkillIndex;
	}

	/// <summary>
	/// An appointed character alone does not turn semi-auto on; only a skill or a tile does.
	/// </summary>
	protected bool IsSemiAutoEnable()
	{
		if (appointedSkillIdx != -1)
			return true;

		if (appointedTile != null)
			return true;

		return false;
	}

	/// <summary>
	/// Runs whatever phase was set last, so callers must call SetState first.
	/// </summary>
	protected bool IsExecuteAI()
	{
		aiStatePhaseCtrl.Execute(this);
		if (aiStatePhaseCtrl.IsExecuted())
			return true;

		return false;
	}

	/// <summary>
	/// Needs both a chosen skill and a chosen tile. Returns true only when one of the phases ran,
	/// otherwise the rest of NormalStateFindTakeSkillTarget continues.
	/// </summary>
	private bool SemiAutoFindTargetInPlace()
	{
		if (appointedSkillIdx == -1)
			return false;

		if (appointedTile == null)
			return false;

		// 이 타일에서 실행될 스킬을 탐색하자
		aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoSkillSupportInPlace(appointedSkillIdx, appointedTile, owner.camp));
		// Both phases use the appointed tile, with support tried before attack.
		if (IsExecuteAI())
			return true;

		aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoSkillAttackInPlace(appointedSkillIdx, randagrorate, appointedTile, owner.opponentCamp));
		if (IsExecuteAI())
			return true;

		return false;
	}

	private bool SemiAutoFindTakenSkillAppointedTarget(bool useportal)
	{
		if (appointedCharacter == null)
			return false;

		// With a skill appointed, that skill is tried on the character, then skill 0 as a fallback
		// unless the appointed skill is already 0. Example: appointed 2 tries support 2, attack 2,
		// support 0, attack 0.
		if (appointedSkillIdx != -1)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAtTargetSupport(appointedSkillIdx, owner.camp, appointedCharacter, useportal));
			if (IsExecuteAI())
				return true;

			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAttack(appointedSkillIdx, randagrorate, owner.opponentCamp, appointedCharacter, useportal));
			if (IsExecuteAI())
				return true;

			if (appointedSkillIdx != 0)
			{
				aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAtTargetSupport(0, owner.camp, appointedCharacter, useportal));
				if (IsExecuteAI())
					return true;

				aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAttack(0, randagrorate, owner.opponentCamp, appointedCharacter, useportal));
				if (IsExecuteAI())
					return true;
			}

			return false;
		}
		// With no skill appointed, every skill from first to last is tried on the character,
		// support before attack for each index.
		for (int idx = skillFirstIndex; idx >= skillLastIndex; --idx)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAtTargetSupport(idx, owner.camp, appointedCharacter, useportal));
			if (IsExecuteAI())
				return true;

			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAttack(idx, randagrorate, owner.opponentCamp, appointedCharacter, useportal));
			if (IsExecuteAI())
				return true;
		}

		return false;
	}

	/// <summary>
	/// Same search as SemiAutoFindTakenSkillAppointedTarget but with no fallback to skill 0;
	/// NormalStateNearFindTargetWithSkill calls it.
	/// </summary>
	protected virtual bool SemiAutoFindTakenSkillNearTarget(bool useportal)
	{
		if (appointedCharacter == null)
			return false;

		if (appointedSkillIdx != -1)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAtTargetSupport(appointedSkillIdx, owner.camp, appointedCharacter, useportal));
			if (IsExecuteAI())
				return true;

			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAttack(appointedSkillIdx, randagrorate, owner.opponentCamp, appointedCharacter, useportal));
			if (IsExecuteAI())
				return true;

			return false;
		}
		for (int idx = skillFirstIndex; idx >= skillLastIndex; --idx)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAtTargetSupport(idx, owner.camp, appointedCharacter, useportal));
			if (IsExecuteAI())
				return true;

			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoTakeAttack(idx, randagrorate, owner.opponentCamp, appointedCharacter, useportal));			
			if (IsExecuteAI())
				return true;
		}

		return false;
	}

	private bool SemiAutoMoveToTile()
	{
		if (appointedTile == null)
			return false;

		aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoMove(appointedTile));
		if (IsExecuteAI())
			return true;

		return false;
	}

	private bool SemiAutoSelectedSkillIdTakeSkill(bool useportal)
	{
		if (appointedSkillIdx == -1)
			return false;

		for (int idx = skillFirstIndex; idx >= skillLastIndex; --idx)
		{
			// Only the appointed skill and skill 0 pass this filter. With first 2, last 0 and
			// appointed 1 the order is 1, then 0. The previously used skill is not skipped here.
			if (appointedSkillIdx != idx && idx != 0)
				continue;

			if (IsEnableUsingSkill(idx) == false)
				continue;

			if (EnableUseSkillToTarget(idx, useportal) == true)
				return true;
		}

		return false;
	}

	protected override bool CompletedMoveFindAttackTarget()
	{
		// Without an appointed skill the inherited search is used; otherwise the appointed skill
		// and skill 0 are tried from the tile the character now stands on.
		if (appointedSkillIdx == -1)
			return base.CompletedMoveFindAttackTarget();

		for (int idx = skillFirstIndex; idx >= skillLastIndex; --idx)
		{
			if (appointedSkillIdx != idx && idx != 0)
				continue;

			// 이 타일에서 실행될 스킬을 탐색하자
			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoSkillSupportInPlace(idx, owner.assets.tile, owner.camp));
			if (IsExecuteAI())
				return true;

			aiStatePhaseCtrl.SetState(new AIStatePhaseSemiAutoSkillAttackInPlace(idx, randagrorate, owner.assets.tile, owner.opponentCamp));
			if (IsExecuteAI())
				return true;
		}

		return false;
	}

	protected override void SetSkillWithMapTile(int skillid, GameMapTile mapTile, Character targetCreature)
	{
		// Overwrites all three fields together, so passing null or -1 clears that choice.
		appointedSkillIdx = skillid;
		appointedTile = mapTile;
		appointedCharacter = targetCreature;
	}
	

	protected override void NormalStateFindTakeSkillTargetSimulate(bool useportal)
	{
		// Returns before unlocking when a phase action is pending or the appointed skill is
		// unusable, so the unlock and lock calls always come as a pair.
		if (AIPhaseAction != AIActionPhase.None)
			return;

		if (IsEnableUsingSkill(appointedSkillIdx) == false)
			return;

		bool result = false;
		AIManager.instance.UnLockWholeTiles();

		if (EnableUseSkillToTarget(appointedSkillIdx, useportal))
		{
			result = true;
		}

		if (result == false)
		{
			// Falls back to moving toward the nearest target; its result is ignored.
			MovetoNearTarget();
		}

		AIManager.instance.LockWholeTiles();
	}

	protected override void NormalStateFindTakeSkillTargetInPlace()
	{
		if (AIPhaseAction != AIActionPhase.None)
			return;

		if (IsEnableUsingSkill(appointedSkillIdx) == false)
			return;

		AIManager.instance.UnLockWholeTiles();

		// Only the in-place search runs here; its result is ignored, and tiles are locked again
		// afterwards either way.
		SemiAutoFindTargetInPlace();

		AIManager.instance.LockWholeTiles();
	}

	protected  override void NormalStateNearFindTargetWithSkill()
	{
		// Unlike the other two simulate paths, this one has no phase or skill guard. It tries the
		// appointed character first, then moves toward the appointed tile.
		AIManager.instance.UnLockWholeTiles();

		bool result = SemiAutoFindTakenSkillNearTarget(true);

		if (result == false)
			SemiAutoMoveToTile();

		AIManager.instance.LockWholeTiles();
	}

	public override void CompletedSetNextSkill()
	{
		// Routes to CompletedAppointedSkill instead of the inherited CompletedSetNextSkill.
		CompletedAppointedSkill();
	}

	/// <summary>
	/// Empty hook for subclasses to override.
	/// </summary>
	protected virtual void CompletedAppointedSkill()
	{
	}
	#region Extension Member Methods
	#endregion
}
