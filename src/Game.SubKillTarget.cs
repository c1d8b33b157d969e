/*
 * Tracks kill sub-missions over monsters that spawn in the stage. Setup hooks spawn registration
 * and game end, and also end of turn for the three WITHIN_TURN types. Each spawned Monster that
 * passes IsConditionRegister has its death sent to OnDestroyObject and is counted in regCount.
 * Each death lowers regCount and raises amenableCount; the outcome then depends on type: whether
 * all registered monsters are dead, a kill quota, and the current turn against maxLimitTurn.
 * Outcomes reach the mission manager through ClearSubMission, and in InfinityDungeon stages a
 * success is reported as main mission completion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;


public class SubKillTargets : GameMissionEvent
{
    /// <summary>
    /// This tag value makes every monster count, whatever its own tag.
    /// </summary>
    readonly string TagAllKill = "AllKill";

    /// <summary>
    /// This is the kill quota for the COUNT variant, loaded from the fifth data field.
    /// </summary>
    private int maxKill = -1;

    public SubKillTargets() : base() { }

    public bool isMonsterAllKill
    {
        get { return amenableTagName.Equals(TagAllKill); }
    }
    public bool isBossKill
    {
        get { return amenableTagName.Equals("Boss"); }
    }
    /// <summary>
    /// This is the same limit, read as the turn that must be passed for KILL_ALLMOB_AFTER_TURN.
    /// </summary>
    public int afterLimitTurn
    {
        get { return maxLimitTurn; }
    }


    public override void Setup()
    {
        base.Setup();

        if (_missionStatus != MissionStatus.Handling) return;

        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
        GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;

        GameStage.instance.OnEndGameEvent -= OnEndGame;
        GameStage.instance.OnEndGameEvent += OnEndGame;

        switch (_subMissionType)
        {
            case MISSIONTYPE.KILL_EPICMONSTER_WITHIN_TURN://특정 몬스터를 몇 턴 이내에 처치 #%1 @F 
            case MISSIONTYPE.KILL_ALLMOB_WITHIN_TURN://몹잡기 Tag @F 턴이내에
            case MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN://특정 몬스터 몇마리를 몇 턴 이내에 처치 #%1 @ #%2F
                GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
                GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;

                break;
        }


        // In InfinityDungeon stages the main mission's kill tracking is dropped here, and
        // ClearSubMission reports success in its place.
        GameStageType stagetype = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curRegionId);
        if (stagetype == GameStageType.InfinityDungeon)
        {
            missionMgr.RemoveMainMissionKillEvent();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnEndGame()
    {
        base.OnEndGame();
    }


    public override void StartGame()
    {
    }


    protected override void SuccessfulMission()
    {
        if (missionStatus != MissionStatus.Handling) return;

        _missionStatus = MissionStatus.Succeeded;
        ClearSubMission(true);
        RemoveEvent();
    }

    protected override void UnSuccessfulMission()
    {
        if (missionStatus != MissionStatus.Handling) return;

        _missionStatus = MissionStatus.Failed;
        ClearSubMission(false);
        RemoveEvent();
    }
    #region KillEvent
    void OnRegOfMember(StageObjectType objetype, Character chr)
    {
        if (chr == null) return;
        if (chr.DropOut) return; // 퇴장한 캐릭터는 계산하지 않는다.

        Monster objMonster = chr as Monster;
        if (objMonster == null) return; // 몬스터만 확인 힌다.

        // regCount holds how many qualifying monsters are still alive; it grows here and falls in
        // OnDestroyObject.
        if (IsConditionRegister(objMonster))
        {
            chr.OnDieEvent -= OnDestroyObject;
            chr.OnDieEvent += OnDestroyObject;

            regCount++;

            if (regChrList == null) regChrList = new List<Character>();
            regChrList.Add(chr);
        }
    }

    /// <summary>
    /// 내가 원하는 미션 타입에 요구하는 조건으로 분류되는 조건 확인. 
    /// </summary>
    bool IsConditionRegister(Monster mob)
    {
        // AFTER_TURN takes every monster. The WITHIN_TURN types take monsters with the mission
        // tag, or all of them under AllKill. LAST_BOSS takes monsters whose boss value is 100, and
        // any other type registers none.
        switch (_subMissionType)
        {
            case MISSIONTYPE.KILL_ALLMOB_AFTER_TURN:
                return true;
            case MISSIONTYPE.KILL_EPICMONSTER_WITHIN_TURN:
            case MISSIONTYPE.KILL_ALLMOB_WITHIN_TURN:
            case MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN:
                if (mob.gametag.IsEqualTagName(amenableTagName)) return true;
                if (amenableTagName.Equals(TagAllKill)) return true;
                break;

            case MISSIONTYPE.KILL_LAST_BOSS_MONSTER:
                if (mob.mdata.boss == 100) return true;
                break;
        }
        return false;
    }
    #endregion

    protected override void RemoveEvent()
    {
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;

        if (regChrList != null)
        {
            for (int i = regChrList.Count - 1; i >= 0; i--)
            {
                if (regChrList[i] != null)
                {
                    regChrList[i].OnDieEvent -= OnDestroyObject;
                }
                regChrList.RemoveAt(i);
            }
        }

        base.RemoveEvent();
    }



    void OnDestroyObject(Character chr)
    {
        // Deaths of monsters not in regChrList are ignored.
        if (regChrList.IndexOf(chr) < 0) return;//등록되어있지않은거라 스킵.

        // A turn number of 255 is treated as 0 before the comparisons below.
        byte turnNo = GameStage.instance.currentTurnNo;
        if (turnNo >= byte.MaxValue) turnNo = 0;


        switch (_subMissionType)
        {//마지막 보스몹 처치 및 모두 클리어 했는가?
            case MISSIONTYPE.KILL_LAST_BOSS_MONSTER:// 플레이어 캠프 혼자임을 확인
                // When the last registered boss dies, success needs at most one member left in the
                // opponent camp.
                if (regCount > 0)
                {
                    regCount--;
                    amenableCount = amenableCount + 1;
                    chr.OnDieEvent -= OnDestroyObject;

                    if (regCount <= 0)
                    {
                        if (GameStage.instance.opponentCamp.Count <= 1)
                        {
                            SuccessfulMission();
                        }
                        else
                        {
                            UnSuccessfulMission();
                        }
                    }
                }
                break;

            case MISSIONTYPE.KILL_ALLMOB_AFTER_TURN:
                if (regCount > 0)
                {
                    regCount--;
                    amenableCount = amenableCount + 1;
                    chr.OnDieEvent -= OnDestroyObject;

                    if (regCount <= 0)
                    {
                        // The last kill must come after the limit: with limit 5, finishing on turn
                        // 6 succeeds and finishing on turn 5 fails.
                        if (turnNo > afterLimitTurn)
                        {
                            SuccessfulMission();
                        }
                        else
                        {
                            UnSuccessfulMission();
                        }
                    }
                }
                break;

            case MISSIONTYPE.KILL_EPICMONSTER_WITHIN_TURN:
            case MISSIONTYPE.KILL_ALLMOB_WITHIN_TURN:
                if (regCount > 0)
                {
                    regCount--;
                    amenableCount = amenableCount + 1;
                    chr.OnDieEvent -= OnDestroyObject;

                    // With limit 5 and three targets, a kill on turn 6 fails at once. Clearing the
                    // last target on turn 4 succeeds, while clearing it on turn 5 passes this test
                    // but fails the strict check below.
                    if (turnNo > maxLimitTurn)
                    {
                        UnSuccessfulMission();
                    }
                    else if (regCount <= 0)
                    {
                        if (turnNo < maxLimitTurn)
                        {
                            SuccessfulMission();
                        }
                        else
                        {
                            UnSuccessfulMission();
                        }
                    }
                }
                break;

            case MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN:

                if (regCount > 0)
                {
                    regCount--;
                    amenableCount = amenableCount + 1;
                    chr.OnDieEvent -= OnDestroyObject;

                    // A kill after the limit fails; otherwise reaching maxKill succeeds, so with
                    // maxKill 3 the third kill by the limit turn completes it.
                    if (turnNo > maxLimitTurn)
                    {
                        UnSuccessfulMission();
                    }
                    else if (amenableCount >= maxKill)
                    {
                        SuccessfulMission();
                    }
                }
                break;


            default:
                // Types with no case return without changing the state.
                return;
        }
    }

    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        // This is subscribed for the WITHIN_TURN types, and its handling is left to the base
        // class.
        base.OnCampEndTurn(campType, turnNo);
    }
    /// <summary>
    /// 미션 데이터를 만드는 함수. 
    /// </summary>
    public override void OnSaveData(ref string savedata)
    {
        // The layout is index/type/tag/limit/kill quota; SerializeAsCsv appends the status.
        savedata = string.Format("{0}/{1}/{2}/{3}/{4}", subContentsIdx, _subMissionType
            , amenableTagName, maxLimitTurn
            , maxKill);
    }


    /// <summary>
    /// 미션 데이터로 변환하는 함수. 
    /// </summary>
    /// <returns>루프에 필요한 하위 미션의 갯수.</returns>
    public override int OnLoadSubData(string[] splitedDatas, int slotIndex ,bool isShort = false)
    {
        int read = base.OnLoadSubData(splitedDatas, slotIndex ,isShort);

        // Fields are read in the order OnSaveData writes them, starting at the index the base
        // parser returns.
        subContentsIdx = int.Parse(splitedDatas[read++]);
        _subMissionType = GetMissionTypeOfString(splitedDatas[read++]);

        amenableTagName = splitedDatas[read++];
        maxLimitTurn = GetChangedMaxTurn(int.Parse(splitedDatas[read++]));
        maxKill = int.Parse(splitedDatas[read++]);

        InitSubContents();

        return read;
    }



    protected override void InitSubContents()
    {
        base.InitSubContents();

        // The mission text gets the turn limit in place of "@" and the tag name in place of "Tag".
        missonName = missonName.Replace("@", maxLimitTurn.ToString());
        missonName = missonName.Replace("Tag", amenableTagName);

        switch (_subMissionType)
        {
            case MISSIONTYPE.KILL_ALLMOB_AFTER_TURN: //객관식 무시
                break;

            case MISSIONTYPE.KILL_EPICMONSTER_WITHIN_TURN://객관식 무시
                break;

            case MISSIONTYPE.KILL_LAST_BOSS_MONSTER: //도전, 모든 몬스터를 제한 시간 이내에 처치하기. 
                break;

            case MISSIONTYPE.KILL_ALLMOB_WITHIN_TURN://도전, Tag 몬스터 모두 처치하여라. @ 턴이내에
                break;

            case MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN: // 객관식 1 특수 몬스터 # 마리를 $턴 이내에 처치. #@F
                // This variant is rebuilt from subMissionName with "$" replaced by the kill quota,
                // not from the text substituted above.
                missonName = subMissionName.Replace("$", maxKill.ToString());
                break;
        }
    }

    public override int GetSubMissionLimitTurn()
    {
        return base.GetSubMissionLimitTurn();
    }


    protected override void ClearSubMission(bool isSuccess)
    {
        if (isSuccess)
        {
            // The COUNT variant reports its success under the main type with subMissionName,
            // whatever the stage type.
            if (_subMissionType == MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN)
            {
                missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN, true, subMissionName);
                return;
            }

            GameStageType stagetype = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curRegionId);

            // Other successes are reported only in InfinityDungeon stages, as completion with
            // MISSIONTYPE.NONE; in other stage types nothing is reported from here.
            if (stagetype == GameStageType.InfinityDungeon)
            {
                if (_subMissionType == MISSIONTYPE.KILL_LAST_BOSS_MONSTER)
                {
                    missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, isSuccess, missonName);
                }
                else
                {
                    missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, isSuccess, missonName);
                }
            }
        }
        else
        {
            // Every failure is reported straight to the mission manager.
            switch (_subMissionType)
            {
                case MISSIONTYPE.KILL_EPICMONSTER_COUNT_WITHIN_TURN: // 객관식 1 특수 몬스터 # 마리를 $턴 이내에 처치.
                    missionMgr.CheckInstantlyFailSubMission(mainSubType, subMissionType, isSuccess, missonName);
                    break;
                default:
                    missionMgr.CheckInstantlyFailSubMission(mainSubType, subMissionType, isSuccess, missonName);
                    break;
            }
        }
    }


    public override string SerializeAsCsv()
    {
        string savedata = string.Empty;

        OnSaveData(ref savedata);
        // The status follows the data record, so DeserializeAsCsv finds it at the index
        // OnLoadSubData returns.
        savedata += string.Format("/{0}", _missionStatus);

        return savedata;
    }

    public override void DeserializeAsCsv(string[] serializedDatas, int slotIndex)
    {

        int read = OnLoadSubData(serializedDatas, slotIndex, false);

        // Enum.Parse ignores case here and throws if the text names no MissionStatus value.
        _missionStatus = (MissionStatus)Enum.Parse(typeof(MissionStatus), serializedDatas[read++], true);
    }

}
