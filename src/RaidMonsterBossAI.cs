/*
 * Boss version of the raid script, built on MonsterBossAI with PowerMon data. It keeps its own
 * progressTurn, raised by the owner's end-turn event, and nextAIIndex into the GuildRaidActionAI
 * list. Before the inherited boss skill search, the next entry runs when its turnValue equals
 * progressTurn. Movement and occupation-mode rules follow the infinity conditions: occupation
 * tiles first, then item tiles.
 */
using UnityEngine;


public class RaidMonsterBossAI : MonsterBossAI
{
	#region Member Variable
	private int							progressTurn			= 0;
	private int							nextAIIndex				= 0;
	#endregion

	#region Initializing
	public RaidMonsterBossAI (Character owner, PowerMon powerMonData, GuildRaidActionAI[] aiStatetypeData) : base (owner, powerMonData)
	{
		aiStateType = aiStatetypeData;
		// Turn counting depends on this subscription; OnDeadEvent removes both handlers.
		owner.OnEndTurnEvent += OnEndTurnEvent;
		owner.OnDeadEvent += OnDeadEvent;
	}
	#endregion

	#region Properties
	public GuildRaidActionAI[] aiStateType { get; private set; }

	/// <summary>
	/// Lets the turn counter and the schedule position be saved and restored.
	/// </summary>
	public int restoreProgressTurn
	{
		get { return progressTurn; }
		set { progressTurn = value; }
	}
	public int restoreNextAIIndex
	{
		get { return nextAIIndex; }
		set { nextAIIndex = value; }
	}
	#endregion

	#region Inherited Member Method
	protected override void SkillPatternInit(PowerMon powerMonData)
	{
		base.SkillPatternInit(powerMonData);
	}
	
	public override void StartTurn ()
	{
		base.StartTurn();
	}

	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		if (IsFindRaidAITarget(useportal))
			return true;

		return base.NormalStateFindTakeSkillTarget(useportal);
	}

	protected override bool CompletedMoveFindAttackTarget()
	{
		return base.CompletedMoveFindAttackTarget();
	}

	protected override void MoveEnableToTile ()
	{
		if (IsMoveableByAIType() == false)
			return;

		// With IgnoreSkillItemTile set, the boss makes no tile-seeking move at all.
		if (IsInifinityCondition(SpawnMoveType.IgnoreSkillItemTile))
			return;

		// The occupation search is skipped under IgnoreSkillTile; the item-tile search still runs.
		if (IsInifinityCondition(SpawnMoveType.IgnoreSkillTile) == false)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindOccupyTile());
			aiStatePhaseCtrl.Execute(this);
			if (aiStatePhaseCtrl.IsExecuted())
				return ;
		}

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindItemTile());
		aiStatePhaseCtrl.Execute(this);
		if (aiStatePhaseCtrl.IsExecuted())
			return ;
	}
	#endregion

	#region Extension Member Method

    /// <summary>
    /// 레이드 AI에게만 특수하게 적용됨
    /// </summary>
	bool IsFindRaidAITarget(bool useportal)
	{
		// Nothing scripted runs after the last entry; the inherited boss search then handles every
		// turn.
		if (nextAIIndex >= aiStateType.Length)
			return false;

		// Only exact equality fires an entry. Example: turnValue 3 fires on the fourth ended-turn
		// count starting from 0, and not on any later count.
		if (aiStateType[nextAIIndex].turnValue != progressTurn)
			return false;

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackTargetType(aiStateType[nextAIIndex], owner.opponentCamp, useportal));
		aiStatePhaseCtrl.Execute(this);
		// Advanced whether or not the phase executed, so each entry gets exactly one attempt.
		++nextAIIndex;

		if (aiStatePhaseCtrl.IsExecuted())
			return true;

		return false;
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
		// Ignoring skill tiles wins over forcing occupation for infinity; otherwise the inherited
		// decision applies.
		if (IsInifinityCondition(SpawnMoveType.IgnoreSkillTile))
			return false;

		if (IsInifinityCondition(SpawnMoveType.OccupySkillTilesForInfinity))
			return true;

		return base.ChageAIModeToFindOcuupyTile(finder);
	}

	void OnEndTurnEvent()
	{
		++progressTurn;
	}

	void OnDeadEvent(Character mine)
	{
		owner.OnEndTurnEvent -= OnEndTurnEvent;
		owner.OnDeadEvent -= OnDeadEvent;
	}
	#endregion
}
