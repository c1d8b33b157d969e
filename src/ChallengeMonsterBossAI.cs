using UnityEngine;
/// <summary>
/// 챌린지모드 소환몬스터 AI 클래
/// </summary>
public class ChallengeMonsterBossAI : MonsterBossAI
{
	public ChallengeMonsterBossAI(Character owner, PowerMon powerMonData, AIStateTypeData aistatetype) : base(owner, powerMonData){
		aiStateType = aistatetype;
	}

	public AIStateTypeData aiStateType { get; private set; }

	/// <summary>
	/// 턴 시작 시점에 패턴 기반의 첫타 기술 선정
	/// </summary>
	public override void StartTurn()
	{
		// 각 엑셀 패턴에 기술 정책이 추가 되어 랜덤으로 기술이 선정되는 부분을 제 외
		base.StartTurn(); // 패턴 관련 기술 선정

		SelectSkillForActionOnStartTurn(); // 랜덤 기술 선정
	}

	public override void EndTurn()
	{
		base.EndTurn();
	}

	//CALL From StartTurn
	private void SelectSkillForActionOnStartTurn()
	{
		if(IsHasSkillUsingPattern) return;
		// 턴 시작 시점에 사용스킬을 결정 해준다.
		SpawnSkillSeqType skilltype = aiStateType.skillseqType;
		switch(skilltype)
		{
		case SpawnSkillSeqType.None:
		case SpawnSkillSeqType.SkillAll:
			// The index range works as in ChallengeMonsterAI: it is walked from skillFirstIndex
			// down to skillLastIndex, and -1 with no active skills makes those loops empty.
			if(owner.activeSkillCount > 0)
				skillFirstIndex = owner.activeSkillIndexList[owner.activeSkillCount-1];
			else
				skillFirstIndex = -1;
			skillLastIndex = 0;
			break;
		case SpawnSkillSeqType.Skill0:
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

	/// <summary>
	/// Unlike the non-boss AI there is no OnlyHasHealSkill case here, so that move type makes no
	/// move for bosses.
	/// </summary>
	protected override void MoveEnableToTile()
	{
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

		case SpawnMoveType.None:
			MoveToOccupyTile();
			MoveToItemTile();
			break;
		}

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
	}

	private void MoveToTargetTile()
	{
		// 타겟 정보가 없는다면 이동할 필요가 없다
		if(moveableTile == null)
		{
			Camp camp = GameStage.instance.opponentCamp;
			foreach(Character user in camp)
			{
				// 이미 죽어 있으면 패스~
				if(user.stats.IsDead()) continue;

				// 특정 태그 타켓팅
				if(user.gametag.IsEqualTagName(aiStateType.moveToTargetTag)) 
					SetMoveTileSkillAIState(user.assets.tile, user, -1);
			}
		}
	}

	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		// The default attack setting with no condition skill hands the whole search to the base
		// logic, always with the portal enabled.
		if(aiStateType.whoAttackType == default(SpawnAttackType))
		{
			if(aiStateType.conditionSkillIndexType == SpawnSkillSeqType.None)
				return base.NormalStateFindTakeSkillTarget(true);
		}

		// 서포터 기술
		// 조건 기술 타입이 기본이면서 혹은 모든 기술을 다 쓰겠다면
		if(aiStateType.conditionSkillIndexType == SpawnSkillSeqType.None 
		   || aiStateType.conditionSkillIndexType == SpawnSkillSeqType.SkillAll)
		{
			// Tries each usable skill from the highest index down and stops at the first support
			// action that is executed.
			for(int i=skillFirstIndex;i>=skillLastIndex;i--) 
			{
				if(!IsEnableUsingSkill(i)) continue;
				// 지원형 기술 타격
				aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupport(i, useportal));
				aiStatePhaseCtrl.Execute(this);
				
				if(aiStatePhaseCtrl.IsExecuted()) return true;
			}
			
		}
		// 조건 기술 타입이 설정이되어 있으면
		else
		{
			// A set condition skill type searches support only for the skill the pattern chose.
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupportChallBossMonster(patternExcuteSkillIdx, useportal));
			aiStatePhaseCtrl.Execute(this);
			if(aiStatePhaseCtrl.IsExecuted()) return true;
		}
		
		// 공격기
		// 패턴에 정의되어 있는 기술이면 >> 야토신, 아마테라스, 슈바, 그이외 파괴 왕, 어둠
		if(IsHasSkillUsingPattern)
		{
			// 연사율 판단이 true 공격기
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackChallBoss(skillFirstIndex, randagrorate, true, owner.opponentCamp, useportal));
			aiStatePhaseCtrl.Execute(this);
			if(aiStatePhaseCtrl.IsExecuted()) return true;
		} // 소환 캐릭터 비상 안전장치
		else
		{
			for(int i=skillFirstIndex;i>=skillLastIndex;i--)
			{
				if(!IsEnableUsingSkill(i)) continue;
				aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackChallBoss(i, randagrorate, false, owner.opponentCamp, useportal));
				aiStatePhaseCtrl.Execute(this);
				
				if(aiStatePhaseCtrl.IsExecuted()) return true;
			}
		}

		// 안전장치 : 소환캐릭터라면 타겟을 찾아서 이동하자~!!! 체크
		if(MovetoNearTarget()) return true;

		return false;
	}
}
