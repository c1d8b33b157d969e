/*
 * Keeps the client's reward bookkeeping for one dungeon run. DungeonStart clears earlier results
 * and, for stage types that are not excluded, copies gold, EXP, event coin and the preview reward
 * list from the server's GameReward. CreatureReward runs on each character death: it scores each
 * enemy monster once, then plays either a one-time box drop effect or a gene drop icon.
 * FinalReward runs at the end and turns the first preview entries allowed by the score grade into
 * gene totals through OptainGene.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the total count for one gene ID; OptainGene keeps at most one entry per ID.
/// </summary>
public class OptainGeneInfo
{
	public int geneID;
	public int count;
}

public class DungeonClientReward
{
	public bool winner = false;
	public bool giveUp = false;
	public GameLoseType loseType;
	public List<OptainGeneInfo> optainGenes = new List<OptainGeneInfo>();
	public List<ScoreGradeReward> rewardPreviewList = new List<ScoreGradeReward>();
	public List<long> killedMonstersID = new List<long>();
	
	public int dungeonRewardGold = 0;
	public int dungeonRewardLordEXP = 0;
	public int dungeonRewardHeroEXP = 0;
	public int eventCoinCode = 0;
	public int eventCoinCount = 0;
	
	public bool isHaveCoocooBox = false;
	public bool isPlayedCoocooBox = false;
	
	/// <summary>
	/// Sets eventCoinCode to -1, unlike its field default of 0, and leaves loseType unchanged.
	/// </summary>
	public void ClearReward()
	{
		winner = false;
		giveUp = false;

		optainGenes.Clear();
		killedMonstersID.Clear();
		rewardPreviewList.Clear();
		
		dungeonRewardGold = 0;
		dungeonRewardLordEXP = 0;
		dungeonRewardHeroEXP = 0;
		eventCoinCode = -1;
		eventCoinCount = 0;
		isHaveCoocooBox = false;
		isPlayedCoocooBox = false;
	}
	// 던전 프레이 결과에 따른 클라이언트
	public void ReadyInfoOnRewardFail()
	{
		ClearReward();
	}
	public void DungeonStart(GameReward gameReward = null, bool isHaveRewardCoocooBox = false)
	{
		// Clears the client reward, the server reward and the score before checking the input, so
		// a null gameReward still leaves a cleared state.
		ClearReward();
		LordUserManager.instance.dungeonServerReward.ClearReward();
		
		// 진행한 점수 정보 초기화
		ScoreManager.instance.Clear();
		
		// 초기 입력 데이터 체크, 문제가 있을 경우 리턴
		if (gameReward == null) return;
		
		GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curDungeon.regionId);
		
		// PVP, DimensionBreak, ArcadeDungeon, Defense and WorldBoss stages keep the cleared
		// values, so isHaveCoocooBox stays false for them.
		if (gameStageType == GameStageType.PVP ||
			gameStageType == GameStageType.DimensionBreak ||
			gameStageType == GameStageType.ArcadeDungeon)
			return;
		
		if (gameStageType == GameStageType.Defense)
			return;
		if(gameStageType == GameStageType.WorldBoss)
			return;
		
		// 던전 마무리 보상 정보 초기화
		dungeonRewardGold = gameReward.gold;
		dungeonRewardLordEXP = gameReward.lord_exp;
		dungeonRewardHeroEXP = gameReward.crs_exp;
		// The coin is kept only when both its code and its count are positive; otherwise both
		// become -1.
		if (gameReward.event_coin != null &&
		    gameReward.event_coin.ecoin_code > 0 &&
		    gameReward.event_coin.ecoin_count > 0)
		{
			eventCoinCode = gameReward.event_coin.ecoin_code;
			eventCoinCount = gameReward.event_coin.ecoin_count;
		}
		else
		{
			eventCoinCode = -1;
			eventCoinCount = -1;
		}
		
		// 서버에서 날라온 보상정보중 등급(S)에 배치된 보상 프리뷰 정보 클라이언트에 저장
		if (gameReward.rewards != null)
		{
			// Order matters: FinalReward grants entries from the start of this list.
			foreach (var rewardItem in gameReward.rewards)
			{
				ScoreGradeReward inputData = new ScoreGradeReward(rewardItem);
				rewardPreviewList.Add(inputData);
			}
		}
		isHaveCoocooBox = isHaveRewardCoocooBox;
	}
	public void CreatureReward(Camp camp, Character character)
	{
		// PVP
		if (GameStage.instance.stageType == GameStageType.PVP ||
			GameStage.instance.stageType == GameStageType.DimensionBreak ||
			GameStage.instance.stageType == GameStageType.ArcadeDungeon)
			return;
		// A menu exit or a mission failure stops all scoring and drops.
		if (GameStage.instance.currentBattleExitState == BattleReserveExitState.MenuExit ||
			GameStage.instance.currentBattleExitState == BattleReserveExitState.MissionFail)
			return;
		// 우리편이 죽으면 점수에 반영 x
		if (GameStage.instance.playerCamp == camp)
			return;
		// 몬스터가 아니면 점수에 반영 x
		if (character.characterType != CharacterType.Monster)
			return;
		
		// Scanning by localInstanceID means a monster reported dead twice scores only once.
		for (int i = 0; i < killedMonstersID.Count; i++)
		{
			if (killedMonstersID[i] == character.localInstanceID)
				return;
		}
		
		if (character.gametag.IsEqualTagName("NoCount"))
			return;
		
		
		// Adds a kill bonus of 1 under the score type mapped from the damage type that last hit
		// the monster.
		ScoreManager.instance.AddKillBonus(Converter.ToScoreType(character.stats.tdi.latestDamageAmountType), 1);

		// IDs are recorded only after every filter passes, so NoCount monsters are never stored.
		killedMonstersID.Add(character.localInstanceID);

		// When a box is present this branch always returns, so gene drop icons are never shown.
		// The box effect plays at most once, for the first boss or box monster killed.
		if (isHaveCoocooBox)
		{
			if (isPlayedCoocooBox)
				return;

			bool playCoocooBoxEffect = false;

			ICharDataContainer dataContainer = character.data;
			if (dataContainer.characterType == CharacterType.Monster)
			{
				CreatureDataContainer cdc = dataContainer as CreatureDataContainer;
				if (cdc != null && cdc.mdata != null)
				{
					switch ((MonsterType)cdc.mdata.boss)
					{
					case MonsterType.BossMonster:
					case MonsterType.CooBoxMonster:
						playCoocooBoxEffect = true;
						break;
					}
				}
			}
			if (playCoocooBoxEffect)
			{
				GameObject coocooBoxEffect = EffectManager.PlayEffect(EffectId.CoocooDropBox, character.gameObject);
				CoocooBox coocooBox = coocooBoxEffect != null ? coocooBoxEffect.GetComponent<CoocooBox>() : null;
				if (coocooBox != null)
				{
					GameRule.instance.coocooBoxTurnChangingAdditionalTime = coocooBox.cameraTurnAdditionalDelayTime;
				}
				// The flag is set once the effect is requested, even if no CoocooBox component was
				// found.
				isPlayedCoocooBox = true;
			}

			return;
		}
		if (DungeonManager.instance.curDungeonMission == DungeonMissionType.None)
			return;
		
		{
			foreach (var giftInfo in rewardPreviewList)
			{
				// A preview entry matches if its table ID equals either the rank-1 creature ID or
				// the base table ID of the killed creature.
				if (giftInfo.rewardType == RewardType.Gene)
				{
					CreatureDataContainer cdc = character.data as CreatureDataContainer;
					string guideData = cdc.data.creatureId.ToString("X");
					// 유전자 드랍 조건이 타이틀에서 획득한뒤 여부로 설정됨에 따라 1랭크만 비교하여 타이틀에서 획득하는 게 언랭크가면 끊김
					int creatureTableID_Rank1 = GameRule.GetCreatureID(cdc.data.creatureId, 1);
					if (giftInfo.rewardTableID != creatureTableID_Rank1)
					{
						int creatureTableID_RankMin = GameRule.instance.GetOriginalCreatureBaseTableID(cdc.data.creatureId);
						if (giftInfo.rewardTableID != creatureTableID_RankMin)
							continue;
					}
					
					GameObject effectObject = EffectManager.PlayEffect(EffectId.DropCreature, character.gameObject);
					if (effectObject != null)
					{
						Transform iconDummy = effectObject.transform.FindChild("ICONDummy");
						
						LootingIconGUI.CreateLootingIcon(character, iconDummy, RewardType.Gene, giftInfo.rewardCount, giftInfo.rewardTableID);
					}
					// Only the first matching gene entry shows an icon per kill, even when the
					// effect object is null.
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Merges counts by gene ID: gene 10 added with 2 and then with 3 gives one entry with 5.
	/// </summary>
	void OptainGene(int geneID, int geneCount)
	{
		foreach (var inData in optainGenes)
		{
			if (inData.geneID != geneID)
				continue;
			
			inData.count += geneCount;
			return;
		}
		OptainGeneInfo newInfo = new OptainGeneInfo();
		newInfo.geneID = geneID;
		newInfo.count = geneCount;
		optainGenes.Add(newInfo);
	}
	
	public void FinalReward(bool isWin)
	{
		winner = isWin;
		// A loss leaves optainGenes as DungeonStart cleared it.
		if (!winner)
			return;
		
		int optainCount = 0;
		int maxOptainCount = 0;
		// Guild raids grade by raid points; every other stage uses the current score grade.
		if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
		{
			int currPoint = BattleManager.instance.raidScoreManager.currentPoint;
			GuildRaidScoreGradeType gradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(currPoint);
			maxOptainCount = ScoreManager.instance.GetRewardCount(gradeType);
		}
		else
		{
			maxOptainCount = ScoreManager.instance.GetRewardCount(ScoreManager.instance.curGrade);
		}
		foreach (var giftInfo in rewardPreviewList)
		{
			// Every preview entry uses a slot, including non-gene ones: with a maximum of 2 and
			// the list [Gold, Gene A, Gene B], only Gene A is granted.
			optainCount++;
			if (optainCount > maxOptainCount)
				break;
			
			if (giftInfo.rewardType == RewardType.Gene)
			{				
				OptainGene(giftInfo.rewardTableID, giftInfo.rewardCount);
			}
		}
	}
}
