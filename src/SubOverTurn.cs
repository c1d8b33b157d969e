/*
 * Runs turn-limited and survival sub-missions. Setup hooks spawn registration and camp end-turn
 * events, and OnRegOfMember subscribes to the deaths of the spawned characters that matter for the
 * mission type. OnDieEvent, OnCampEndTurn and OnEndGame turn those counts and turn numbers into
 * success or failure. SuccessfulMission and UnSuccessfulMission act only while the status is
 * Standby, so the first outcome wins; both report through ClearSubMission before RemoveEvent
 * detaches the handlers. Settings and status are saved as a slash-separated string and read back
 * in the same order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
public class SubOverTurn : GameMissionEvent
{
    /// <summary>
    /// Minimum number of living players required by OFFENSIVE_SURVIVE, and the value written in
    /// place of "$" in its mission name.
    /// </summary>
    [SerializeField]
    int specificCnt = 0;
    /// <summary>
    /// When set, OFFENSIVE_SURVIVE also succeeds once the number of defeated non-players reaches
    /// killCnt.
    /// </summary>
    [SerializeField]
    bool EnemyAllKill = false;
    [SerializeField]
    int killCnt = 0;

    List<Character> regPlayerlist = new List<Character>();

    public override void Setup()
    {
        base.Setup();

        // A mission that is already resolved, such as one restored by DeserializeAsCsv, subscribes
        // to nothing.
        if (_missionStatus != MissionStatus.Standby) return;

        switch (_subMissionType)
        {
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL:
            case MISSIONTYPE.OFFENSIVE_SURVIVE:
                // Removing before adding keeps a repeated Setup from registering the handler
                // twice.
                GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
                GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;
                break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE:
                GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
                GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;
                break;
        }

        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
        GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;

        if(_subMissionType == MISSIONTYPE.OFFENSIVE_SURVIVE)
        {
            missionMgr.RemoveMainMissionKillEvent();
            // The kill target is the stage's opponent count at setup time, and it is used only
            // when EnemyAllKill is set.
            killCnt = GameStage.instance.stageOpponentCount;
        }

        GameStageType gameType = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curRegionId);
        if(gameType == GameStageType.InfinityDungeon)
            missionMgr.RemoveMainMissionKillEvent();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        // Only the end of the first opponent camp's turn is checked. When IsLimitTurn accepts
        // turnNo against maxLimitTurn, the turn controller waits for the event and the mission
        // succeeds. Every type other than OVER_TURN_ALIVE_ALL gets the one-alive message.
        if (campType == GameCampType.Opponent0 && IsLimitTurn(turnNo, (int)maxLimitTurn))
        {
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
            if (_subMissionType == MISSIONTYPE.OVER_TURN_ALIVE_ALL)
            {
                missionMgr.SetMissionMessage(StringTableManager.GetString(BattleString.TurnOverMissionAllAlive));
            }
            else
            {
                missionMgr.SetMissionMessage(StringTableManager.GetString(BattleString.TurnOverMissionOneAlive));
            }
            SuccessfulMission();
        }
    }

    protected override void OnEndGame()
    {
        base.OnEndGame();

        switch (_subMissionType)
        {
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL:
                SuccessfulMission();
                break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE:
                SuccessfulMission();
                break;
            case MISSIONTYPE.OFFENSIVE_SURVIVE:
                // At game end OFFENSIVE_SURVIVE compares the registered players still counted with
                // specificCnt; the two turn-limit types simply succeed if still Standby.
                if(regCount < specificCnt)
                {
                    UnSuccessfulMission();
                }
                else
                {
                    SuccessfulMission();
                }
                break;
        }
    }

    public override void StartGame()
    {
    }

    protected override void SuccessfulMission()
    {
        if (missionStatus != MissionStatus.Standby)
            return;

        if(_subMissionType == MISSIONTYPE.OFFENSIVE_SURVIVE)
        {
            ScoreManager.instance.SetIgnoreTurn();
        }        

        // The status changes before ClearSubMission, so the report and any later outcome see the
        // mission as resolved.
        _missionStatus = MissionStatus.Succeeded;

        ClearSubMission(true);
        RemoveEvent();
    }

    protected override void UnSuccessfulMission()
    {
        if (missionStatus != MissionStatus.Standby)
            return;

        this._missionStatus = MissionStatus.Failed;

        ClearSubMission(false);
        RemoveEvent();
    }

    void OnRegOfMember(StageObjectType objetype, Character chr)
    {
        // Null and dropped-out characters are never tracked.
        if (chr == null)
            return;

        if (chr.DropOut)
            return;

        switch (_subMissionType)
        {
            // Monsters are counted in regCount and kept in regChrList; players are only watched
            // for death, so a player's death fails the mission.
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL:
                if (chr as Monster != null)
                {
                    chr.OnDieEvent -= OnDieEvent;
                    chr.OnDieEvent += OnDieEvent;
                    regCount++;

                    if (regChrList == null)
                        regChrList = new List<Character>();
                    regChrList.Add(chr);
                }

                else if (chr as Player != null)
                {
                    chr.OnDieEvent -= OnDieEvent;
                    chr.OnDieEvent += OnDieEvent;
                }

                break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE:
                // Only monsters are tracked for this type.
                if (chr as Monster == null)
                    return;

                chr.OnDieEvent -= OnDieEvent;
                chr.OnDieEvent += OnDieEvent;
                regCount++;

                if (regChrList == null)
                    regChrList = new List<Character>();
                regChrList.Add(chr);

                break;
            case MISSIONTYPE.OFFENSIVE_SURVIVE:
                // For OFFENSIVE_SURVIVE, regCount counts players, while both players and monsters
                // go into regChrList so RemoveEvent can detach them.
                bool isfliter = false;

                if(chr as Player != null)
                {
                    chr.OnDieEvent -= OnDieEvent;
                    chr.OnDieEvent += OnDieEvent;
                    isfliter = true;
                    regCount++;
                }
                else if(chr as Monster != null)
                {
                    chr.OnDieEvent -= OnDieEvent;
                    chr.OnDieEvent += OnDieEvent;
                    isfliter = true;
                }

                if(isfliter)
                {
                    if (regChrList == null)
                        regChrList = new List<Character>();
                    regChrList.Add(chr);
                }

                break;
        }
    }

    void OnDieEvent(Character chr)
    {
        switch (_subMissionType)
        {
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL:
                // A player death in OVER_TURN_ALIVE_ALL detaches the handler from every
                // player-camp member and fails the mission.
                if(chr.characterType == CharacterType.Player)
                {
                    Camp playerCamp = GameStage.instance.playerCamp;
                    foreach (Character obj in playerCamp)
                    {
                        if (obj != null)
                            obj.OnDieEvent -= OnDieEvent;
                    }

                    UnSuccessfulMission();
                    return;
                }
                else if (regCount > 0)
                {
                    // Each monster death moves one from regCount to amenableCount; for example,
                    // three registered monsters succeed on the third death, when regCount reaches
                    // 0.
                    regCount--;
                    amenableCount++;
                    chr.OnDieEvent -= OnDieEvent;
                    if (regCount <= 0)
                        SuccessfulMission();
                }
                break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE:
                if (regCount > 0)
                {
                    regCount--;
                    amenableCount++;
                    chr.OnDieEvent -= OnDieEvent;
                    if (regCount <= 0)
                        SuccessfulMission();
                }
                break;

            case MISSIONTYPE.OFFENSIVE_SURVIVE:
                if(chr.characterType == CharacterType.Player)
                {
                    // Example: specificCnt 2 and three players give regCount 3; the first death
                    // leaves 2 and play continues, the second leaves 1 and the mission fails.
                    regCount--;
                    if(regCount < specificCnt)
                    {
                        Camp playerCamp = GameStage.instance.playerCamp;
                        foreach (Character obj in playerCamp)
                        {
                            if (obj != null)
                                obj.OnDieEvent -= OnDieEvent;
                        }
                        UnSuccessfulMission();
                        return;
                    }
                }
                else
                {
                    // Any non-player death counts toward killCnt; with killCnt 4 the fourth such
                    // death succeeds when EnemyAllKill is set.
                    amenableCount++;
                    chr.OnDieEvent -= OnDieEvent;
                    if (EnemyAllKill && amenableCount >= killCnt)
                        SuccessfulMission();
                }

                break;
        }
    }

    protected override void RemoveEvent()
    {
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;

        // Every tracked character loses the death handler before the list is cleared; players
        // registered under OVER_TURN_ALIVE_ALL are not in this list.
        if (regChrList != null)
        {
            for (int i = 0; i < regChrList.Count; ++i)
            {
                if (regChrList[i] != null)
                {
                    regChrList[i].OnDieEvent -= OnDieEvent;
                }
            }
            regChrList.Clear();
        }

        base.RemoveEvent();
    }

    public override void OnSaveData(ref string savedata)
    {
        // Fields are written in the order OnLoadSubData reads them: index, type, tag, limit turn,
        // survivor count and the kill-all flag.
        savedata = string.Format("{0}/{1}/{2}/{3}/{4}/{5}"
          , subContentsIdx
          , _subMissionType
          , amenableTagName
          , (int)maxLimitTurn
          , specificCnt
          , EnemyAllKill);
    }

    public override int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false)
    {
        // Reading starts at the index returned by the base class; a missing or non-numeric field
        // makes the indexing or parse calls throw.
        int nCnt = base.OnLoadSubData(splitedDatas, slotIndex, isShort);

        subContentsIdx = int.Parse(splitedDatas[nCnt++]);
        _subMissionType = GetMissionTypeOfString(splitedDatas[nCnt++]);
        amenableTagName = splitedDatas[nCnt++];
        maxLimitTurn = (ObscuredInt)int.Parse(splitedDatas[nCnt++]);
        specificCnt = int.Parse(splitedDatas[nCnt++]);
        EnemyAllKill = bool.Parse(splitedDatas[nCnt++]);

        // The mission name depends on the loaded type and counts, so it is rebuilt after all
        // fields are set.
        InitSubContents();

        return nCnt;
    }

    protected override void InitSubContents()
    {
        base.InitSubContents();

        switch (_subMissionType)
        {
            case MISSIONTYPE.OVER_TURN_ALIVE_ALL:
                missonName = StringTableManager.GetString(BattleString.TurnOverMissionAllAlive);
                break;
            case MISSIONTYPE.OVER_TURN_ALIVE_OVER_ONE:
                missonName = StringTableManager.GetString(BattleString.TurnOverMissionOneAlive);
                break;
            case MISSIONTYPE.OFFENSIVE_SURVIVE:
                // Example: a name "Survive @ turns with $ allies", with limit 5 and specificCnt 2,
                // becomes "Survive 5 turns with 2 allies".
                missonName = subMissionName.Replace("@", maxLimitTurn.ToString());
                missonName = missonName.Replace("$", specificCnt.ToString());
                break;
        }
    }

    public override int GetSubMissionLimitTurn()
    {
        return maxLimitTurn;
    }


    protected override void ClearSubMission(bool isSuccess)
    {
        // Success is reported to the mission manager only for OFFENSIVE_SURVIVE or inside an
        // infinity dungeon; failures are always reported as instant sub-mission failures.
        if(isSuccess)
        {
            if(_subMissionType == MISSIONTYPE.OFFENSIVE_SURVIVE)
            {
                missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.OFFENSIVE_SURVIVE, true, subMissionName);
            }
            else
            {
                GameStageType gameType = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curRegionId);
                if (gameType == GameStageType.InfinityDungeon)
                {
                    missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, isSuccess, missonName);
                }                
            }
        }
        else
        {
            missionMgr.CheckInstantlyFailSubMission(mainSubType, subMissionType, isSuccess, missonName);
        }
    }

    public override string SerializeAsCsv()
    {
        string serializedData = string.Empty;
        // The status becomes the seventh field, after the six that OnSaveData writes.
        OnSaveData(ref serializedData);

        // Append a state.
        serializedData += string.Format("/{0}", _missionStatus.ToString());

        return serializedData;
    }

    public override void DeserializeAsCsv(string[] serializedDatas, int slotIndex)
    {
        // OnLoadSubData returns the index just past the saved fields, which is where
        // SerializeAsCsv put the status; parsing it ignores case.
        int splitIndex = OnLoadSubData(serializedDatas, slotIndex);

        // Deserialize a state.
        _missionStatus = (MissionStatus)System.Enum.Parse(typeof(MissionStatus), serializedDatas[splitIndex++], true);
    }
}
