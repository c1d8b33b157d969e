/*
 * Player AI whose behaviour follows up to three sub-mission types, read from the stage's mission
 * manager when the game starts. The playerAiType array is the shared state, and IsProgressQuest
 * checks it in movement, skill choice, opponent and tile skipping, and turn skipping.
 * SetCompletedAIType clears entries as missions complete, which switches the matching behaviour
 * off.
 */
using UnityEngine;


public class PlayerQuestAI : PlayerAI
{
	#region Member Variables
	/// <summary>
	/// Holds three slots once set; it stays null when the stage has no sub-missions, and every
	/// quest check then returns false.
	/// </summary>
	PLAYERAITYPE[] playerAiType;

	bool IgnoreItemTile									= false;
	bool IgnoreSkillTile								= false;
	int afterLimitTurn									= 0;
	bool IsProtectAllMapObj								= false;
	public string specialMapObjectTag { get; private set; }

	#endregion
	public PlayerQuestAI (Character owner) : base(owner, false)
	{
	}
	#region Inherited Member Methods
	public override void StartGame()
	{
		base.StartGame();
		SetAITypeForChallenge();
	}

	public override void StartTurn()
	{
		base.StartTurn();
	}

	public override void Execute ()
	{
		base.Execute();
	}
	
	protected override void MoveEnableToTile()
	{
		// When the AI is not running the character, the plain inherited move is used.
		if(owner.isRunningAI == false)
		{
			base.MoveEnableToTile();
			return;
		}

		if (IsProgressQuest(PLAYERAITYPE.TARGET_ALLMAPOBJECT_DESTROY) || IsProgressQuest(PLAYERAITYPE.TARGET_EPICMAPOBJECT_DESTROY))
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseQuestFindMapObjectTile());
			aiStatePhaseCtrl.Execute(this);
			// Returns only if the map-object phase ran; otherwise the item quest is checked next.
			if (AIStateExecuteWithTielSetMove())
				return;
		}
		
		if (IsProgressQuest(PLAYERAITYPE.COLLECTED_ITEM))
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseQuestFindItemTile());
			aiStatePhaseCtrl.Execute(this);
			if (AIStateExecuteWithTielSetMove())
				return;
			
		}

		// These flags are read later by IsSkipTile. If an earlier return skips this point, they
		// keep their previous values.
		IgnoreItemTile = IsProgressQuest(PLAYERAITYPE.NO_COLLECTED_ITEM);
		IgnoreSkillTile = IsProgressQuest(PLAYERAITYPE.NO_OCCUPY_SKILLTILE);
		
		// If either ignore flag is set, no inherited tile move happens at all.
		if (IgnoreItemTile == false && IgnoreSkillTile == false)
			base.MoveEnableToTile();
	}

	private bool AIStateExecuteWithTielSetMove()
	{
		if (aiStatePhaseCtrl.IsExecuted())
			return true;

		return false;
	}

	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		// With the default-skill quest the scan starts at index 0 and the last-used skill is not
		// skipped. Example: first 2, last 0 tries only skill 0.
		bool bOnlyUseDefaultSkil = IsProgressQuest(PLAYERAITYPE.ATTACK_DEFAULT_SKILL);
		int startIdx = skillFirstIndex;
		if (bOnlyUseDefaultSkil)
			startIdx = 0;

		for (int idx = startIdx; idx >= skillLastIndex; --idx)
		{
			if (preUsedSkillIndex == idx && bOnlyUseDefaultSkil == false)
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

	#endregion
	#region Extension Member Methods
	public bool HasQuest(PLAYERAITYPE questType)
	{
		if (playerAiType == null)
			return false;

		// Relies on the three-slot array built by SetAITypeForChallenge.
		for (int i=0;i < 3; ++i)
		{
			if (playerAiType[i] == questType)
				return true;
		}

		return false;
	}

	bool IsProgressQuest(PLAYERAITYPE QuestAiType)
	{
		if (playerAiType == null)
			return false;

		for (int i = 0; i < 3; ++i)
		{
			if (playerAiType[i] == QuestAiType)
				return true;
		}

		return false;
	}

	void SetAITypeForChallenge()
	{
		if (GameStage.instance.missionMgr.subMissionList == null || GameStage.instance.missionMgr.subMissionList.size <= 0)
			return;

		int i = 0;
		// Only sub-missions whose integer type is a defined PLAYERAITYPE take a slot, and slots
		// are filled in list order.
		playerAiType = new PLAYERAITYPE[3];
		foreach (GameMissionEvent e in GameStage.instance.missionMgr.subMissionList)
		{
			int temp = (int)e.subMissionType;
			if (System.Enum.IsDefined(typeof(PLAYERAITYPE), temp))
			{
				PLAYERAITYPE type = (PLAYERAITYPE)e.subMissionType;
				playerAiType[i++] = type;
				if (type == PLAYERAITYPE.KILL_MOB_AFTER_TURN)
					afterLimitTurn = ((SubKillTargets)e).afterLimitTurn;

				if (type == PLAYERAITYPE.TARGET_ALLMAPOBJECT_PROTECT)
				{
					IsProtectAllMapObj = true;
				}

				if (type == PLAYERAITYPE.TARGET_EPICMAPOBJECT_PROTECT)
				{
					specialMapObjectTag = e.getAmenableTagName;
				}
			}
		}
		// Unfilled slots become NONE. Example: two missions with one defined type gives one set
		// slot and two NONE slots.
		for (int j = i; j < 3; ++j)
		{
			playerAiType[j] = PLAYERAITYPE.NONE;
		}
	}

	public void SetCompletedAIType(MISSIONTYPE missionType)
	{
		if (playerAiType == null)
			return;

        for (int i = 0; i < 3; ++i)
        {
            // Compares by integer value, so a completed mission clears every slot holding the same
            // number.
            if ((int)missionType == (int)playerAiType[i])
                playerAiType[i] = PLAYERAITYPE.NONE;
        }
	}
	#endregion
	#region AI Member Methods
	public override bool IsSkipTile(GameMapTile tempTile)
	{
		if (IgnoreItemTile && tempTile.mapItem)
			return true;

		if (IgnoreSkillTile && tempTile.forOccupation)
			return true;

		return false;
	}

	public override bool IsSkipOpponent(Character target)
	{
		if (owner.isRunningAI == false)
			return false;

		bool isExcludeBoss = false;
		Camp opponentCamp = owner.opponentCamp;
		// Bosses are excluded only while more than one opponent remains, so a lone boss stays
		// targetable.
		if (opponentCamp.Count > 1)
			isExcludeBoss = IsProgressQuest(PLAYERAITYPE.KILL_LAST_BOSS);

		if (isExcludeBoss == false)
			return false;

		if (target.gametag.IsEqualTagName("Boss"))
			return true;

		return false;
	}

	public override bool IsExecuteSkill()
	{
		if (owner.isRunningAI == false)
			return false;

		// 누적 턴 횟수 이하일 경우
		if (IsProgressQuest(PLAYERAITYPE.KILL_MOB_AFTER_TURN) && GameStage.instance.currentTurnNo < afterLimitTurn)
		{
			owner.SkipTurn(true, true);
			return false;
		}
		return true;
	}
	#endregion
}
