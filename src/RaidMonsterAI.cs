/*
 * AI for raid monsters that follows a scripted list of GuildRaidActionAI entries. progressTurn
 * counts the owner's ended turns through the end-turn event. Each skill search first checks
 * whether the next entry's turnValue equals that count, runs that entry's phase and moves
 * nextAIIndex on. Both handlers unsubscribe when the owner dies. Movement tries occupation tiles,
 * then item tiles, subject to the infinity conditions.
 */
using UnityEngine;


public class RaidMonsterAI : CharactersAI
{
	#region Member Variable
	private int							progressTurn			= 0;
	private int							nextAIIndex				= 0;
	#endregion
	#region Initializing
	public RaidMonsterAI (Character owner, GuildRaidActionAI[] aiStatetypeData) : base (owner)
	{
		aiStateType = aiStatetypeData;
		// These subscriptions tie the counters to the owner's turns; OnDeadEvent removes both.
		owner.OnEndTurnEvent += OnEndTurnEvent;
		owner.OnDeadEvent += OnDeadEvent;
	}
	#endregion
	#region Properties
	public GuildRaidActionAI[] aiStateType { get; private set; }

	/// <summary>
	/// Both counters can be read and set from outside.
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

	public override void StartGame()
	{
		base.StartGame();
	}
	
	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		if (IsFindRaidAITarget(useportal))
			return true;

		return base.NormalStateFindTakeSkillTarget(useportal);
	}

	protected override bool EnableUseSkillToTarget (int skillIdx, bool useportal)
	{
		return base.EnableUseSkillToTarget(skillIdx, useportal);
	}

	protected override void MoveEnableToTile()
	{
		if (IsMoveableByAIType() == false)
			return;

		// IgnoreSkillItemTile turns off both the occupy-tile and item-tile searches.
		if (IsInifinityCondition(SpawnMoveType.IgnoreSkillItemTile))
			return;

 		if (IsInifinityCondition(SpawnMoveType.IgnoreSkillTile) == false)
 		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindOccupyTile());
			aiStatePhaseCtrl.Execute(this);
			if (aiStatePhaseCtrl.IsExecuted())
				return;
 		}

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindItemTile());
		aiStatePhaseCtrl.Execute(this);
		if (aiStatePhaseCtrl.IsExecuted())
			return;
	}

	

	#endregion
	#region Extension Member Method

    /// <summary>
    /// 레이드 AI에게만 특수하게 적용됨
    /// </summary>
	bool IsFindRaidAITarget(bool useportal)
	{
		// Entries are used in array order; once the index passes the end, no scripted action runs.
		if (nextAIIndex >= aiStateType.Length)
			return false;

		// Only the next entry is compared, and only for equality: an entry with turnValue 2 fires
		// only when progressTurn is exactly 2.
		if (aiStateType[nextAIIndex].turnValue != progressTurn)
			return false;

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackTargetType(aiStateType[nextAIIndex], owner.opponentCamp, useportal));
		aiStatePhaseCtrl.Execute(this);
		// The index advances even if the phase did not execute, so a failed entry is not retried.
		++nextAIIndex;

		if (aiStatePhaseCtrl.IsExecuted())
			return true;

		return false;
	}

	protected override bool ChageAIModeToFindOcuupyTile(Character finder)
	{
		// IgnoreSkillTile takes priority over OccupySkillTilesForInfinity.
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
