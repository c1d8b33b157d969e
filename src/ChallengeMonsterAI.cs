using UnityEngine;
/// <summary>
/// 챌린지모드 소환몬스터 AI 클래
/// </summary>
public class ChallengeMonsterAI : CharactersAI
{
	public ChallengeMonsterAI(Character owner, AIStateTypeData aistatetype) : base(owner) {
		aiStateType = aistatetype;
	}

	public AIStateTypeData aiStateType { get; private set; }
	public Character targetCharacter { get; private set; } 

	public override void StartGame()
	{
		base.StartGame(); //선제공격 시도

		FixSkillIndexStartGameByAction();
	}

	/// <summary>
	/// Sets the skill index range the base turn logic walks, from skillFirstIndex down to
	/// skillLastIndex. None and SkillAll start at the last entry of activeSkillIndexList and end at
	/// 0, so every slot may be tried.
	/// </summary>
	private void FixSkillIndexStartGameByAction()
	{
		SpawnSkillSeqType skilltype = aiStateType.skillseqType;
		switch (skilltype)
		{
		case SpawnSkillSeqType.None:
		case SpawnSkillSeqType.SkillAll:
			if(owner.activeSkillCount > 0)
				skillFirstIndex = owner.activeSkillIndexList[owner.activeSkillCount-1];
			else
				skillFirstIndex = -1;
			skillLastIndex = 0;
			break;
		case SpawnSkillSeqType.Skill0:
			// Fixed sequence types pin first and last to the same slot, so only that one skill
			// index is ever tried.
			skillLastIndex = skillFirstIndex = 0;
			break;
		case SpawnSkillSeqType.Skill1:
			skillLastIndex = skillFirstIndex = 1;
			break;
		case SpawnSkillSeqType.Skill2:
			skillLastIndex = skillFirstIndex = 2;
			break;
		case SpawnSkillSeqType.AwakeningSkill: //각성기
			skillLastIndex = skillFirstIndex = 4;
			break;
		}
	}

	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		return base.NormalStateFindTakeSkillTarget(useportal);
	}

	protected override bool EnableUseSkillToTarget(int skillIdx, bool useportal)
	{
		// 지원 기술이면 요고
		if(aiStateType.skillseqType != SpawnSkillSeqType.SkillAll)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupportChallMonster(skillIdx, useportal));
			aiStatePhaseCtrl.Execute(this);
			
			if(aiStatePhaseCtrl.IsExecuted()) return true;
		}
		else
		{
			// 지원형 기술 타격
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupport(skillIdx, useportal));
			aiStatePhaseCtrl.Execute(this);
			
			if(aiStatePhaseCtrl.IsExecuted()) return true;
		}
		
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttack(skillIdx, randagrorate, owner.opponentCamp, useportal));
		aiStatePhaseCtrl.Execute(this);
		
		if(aiStatePhaseCtrl.IsExecuted()) return true;
		
		return false;
	}

	protected override void MoveEnableToTile()
	{
		// Every move type bails out here when the AI type forbids moving.
		if(!IsMoveableByAIType()) return;

		SpawnMoveType movetype = aiStateType.moveType;
		switch(movetype)
		{
		case SpawnMoveType.IgnoreSkillTile:
			MoveToItemTile();
			break;

		case SpawnMoveType.IgnoreItem:
			MoveToOccupyTile();
			break;

		case SpawnMoveType.OnlyTarget:
			MoveToTargetTile();
			break;

		case SpawnMoveType.OnlyHasHealSkill:
			MoveToTargetToUseHealSkill();
			break;

		case SpawnMoveType.None:
			MoveToOccupyTile();
			MoveToItemTile();
			// MoveToItemTile returns early once a phase action is set, so in this case an
			// occupy-tile move found first takes priority over an item tile.
			break;
		}

		// Leaving MoveToOccupyTile mode after any move attempt means the next turn starts from
		// battle logic again.
		if(aistatemode == AIStateMode.MoveToOccupyTile)
			aistatemode = AIStateMode.Battle;
	}

	private void MoveToOccupyTile()
	{
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindOccupyTile());
		aiStatePhaseCtrl.Execute(this);

		aiStatePhaseCtrl.IsExecuted();
	}

	private void MoveToItemTile()
	{
		if(AIPhaseAction != AIActionPhase.None) return;

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindItemTile());
		aiStatePhaseCtrl.Execute(this);

		aiStatePhaseCtrl.IsExecuted();
	}

	/// <summary>
	/// 특정 타겟 태그를 가진 챌에 캐릭터를 쫒아
	/// </summary>
	private void MoveToTargetTile()
	{
		// 이미 한번 목표를 찾았다면 무시
		if(targetCharacter == null)
		{
			Camp camp = GameStage.instance.opponentCamp;
			foreach(Character user in camp)
			{
				// 이미 죽어 있으면 패쓰~
				if(user.DropOut || user.stats.IsDead())
					continue;
				
				// 특정 태그 타켓팅
				if(user.gametag.IsEqualTagName(aiStateType.moveToTargetTag)) 
					targetCharacter = user;
			}
		}

		// Walks toward the target, up to the free tile nearest it within reach.
		if(targetCharacter != null && !targetCharacter.stats.IsDead())
		{
			FindNearestTileNoMoreMoveTile(targetCharacter.assets.tile, targetCharacter.assets.tile, true);
			MovetoNearTarget();
		}
	}

	/// <summary>
	/// 힐기술을 사용하는 타겟캐릭터를 쫒아
	/// </summary>
	private void MoveToTargetToUseHealSkill()
	{
		Camp camp = GameStage.instance.opponentCamp;
		// Nearest living ally (the stage's opponent camp is the monster's own) by tile distance
		// measured to its orgPositionTile. Ties keep the earlier ally, because the comparison is
		// strict.
		int distanceMin = int.MaxValue;

		GameMapTile ownerTile = owner.assets.tile;
		foreach(Character user in camp)
		{
			if(user == null) continue;
			if(user.stats.IsDead()) continue;
			if(user.DropOut) continue;
			if(user == owner) continue;

			int dist = ownerTile.GetDistance(user.orgPositionTile, false);

			if(distanceMin > dist)
			{
				distanceMin = dist;
				targetCharacter = user;
			}
		}

		// Walks toward the target, up to the free tile nearest it within reach.
		if(targetCharacter != null && !targetCharacter.stats.IsDead())
		{
			FindNearestTileNoMoreMoveTile(targetCharacter.assets.tile, targetCharacter.assets.tile, true);
			MovetoNearTarget();
		}
	}

	// Virtual
	protected override bool ChageAIModeToFindOcuupyTile(Character finder)
	{
		// IgnoreSkillTile monsters never switch into the occupy-tile search.
		if(aiStateType.moveType == SpawnMoveType.IgnoreSkillTile)
			return false;

		return base.ChageAIModeToFindOcuupyTile(finder);
	}
}
