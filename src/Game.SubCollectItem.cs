/*
 * Tracks a sub-mission about map items carrying amenableTagName. Setup hooks spawn registration
 * and game end, and also player end of turn for the WITHIN_TURN variant. Each registered MapItem
 * sends its death to OnVerifyGetItem, which counts it and checks who stood on its tile.
 * WITHIN_TURN succeeds when a player gathers enough items in time and fails once the turn limit
 * passes. NOITEM fails as soon as a player takes one and succeeds if Player0 wins. The running
 * count lives in amenableCount and is saved and restored through the CSV pair.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 아이템 수집하기 ( 턴 이내에 ), 아이템 획득시 못한다.
/// </summary>
public class SubCollectedItem : GameMissionEvent
{
    private int collectableItemCount;
    private int collectedItemCount;

    public SubCollectedItem() : base() { }


    public override void Setup()
    {
        base.Setup();

        if (_missionStatus != MissionStatus.Handling) return;

        // amenableCount resumes from collectedItemCount, which InitSubContents zeroes and
        // DeserializeAsCsv then sets, so loading must finish before Setup runs.
        amenableCount = collectedItemCount;


        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
        GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;

        GameStage.instance.OnEndGameEvent -= OnEndGame;
        GameStage.instance.OnEndGameEvent += OnEndGame;

        switch (_subMissionType)
        {
            // Only WITHIN_TURN needs the end-of-turn check; NOITEM is decided by pickups and game
            // end.
            case MISSIONTYPE.COLLECTED_ITEM_WITHIN_TURN://수집수 조정 !턴이내에 아이템 N개 수집하기 ! @
                GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
                GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;
                break;
            case MISSIONTYPE.COLLECTED_NOITEM:
                break;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }


    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        // Only the player camp's turn ends count; with maxLimitTurn 5, ending player turn 5 fails
        // the mission, and turn numbers of 255 or more are treated as 0 first.
        if (campType != GameCampType.Player0) return;
        if (turnNo >= byte.MaxValue) turnNo = 0;

        if (turnNo >= maxLimitTurn)
        {
            UnSuccessfulMission();
        }
    }


    protected override void OnEndGame()
    {
        base.OnEndGame();

        switch (_subMissionType)
        {
            // NOITEM succeeds only if Player0 wins; any other result leaves it Handling here.
            case MISSIONTYPE.COLLECTED_NOITEM: // 죽지 않았다면, 돌아갔다면 성공.
                if (GameStage.instance.winCampType == GameCampType.Player0) SuccessfulMission();
                break;

            default:
                // Other types, including WITHIN_TURN, fail here only on an Opponent0 win; a player
                // win without enough items leaves the status unchanged.
                if (GameStage.instance.winCampType == GameCampType.Opponent0) UnSuccessfulMission();
                break;
        }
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
        // The Handling guard makes the first outcome final; later pickups, turn ends or game end
        // do nothing.
        if (missionStatus != MissionStatus.Handling) return;

        _missionStatus = MissionStatus.Failed;
        ClearSubMission(false);
        RemoveEvent();
    }
    #region KillEvent
    void OnRegOfMember(StageObjectType objetype, Character item)
    {
        if (item == null) return;
        if (item.DropOut) return; // 퇴장한 캐릭터는 계산하지 않는다.

        // Only MapItem instances whose tag matches amenableTagName are tracked, and their death is
        // what counts as being taken.
        if (item as MapItem == null) return;

        if (!item.gametag.IsEqualTagName(amenableTagName)) return;

        
        item.OnDieEvent -= OnVerifyGetItem;
        item.OnDieEvent += OnVerifyGetItem;

        if (regChrList == null) regChrList = new List<Character>();
        regChrList.Add(item);
    }
    #endregion

    protected override void RemoveEvent()
    {
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;

        if (_subMissionType == MISSIONTYPE.COLLECTED_ITEM_WITHIN_TURN)
        {
            GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
        }
        if (regChrList != null)
        {
            for (int i = regChrList.Count - 1; i >= 0; i--)
            {
                if (regChrList[i] != null)
                {
                    regChrList[i].OnDieEvent -= OnVerifyGetItem;
                }
                regChrList.RemoveAt(i);
            }
        }

        base.RemoveEvent();
    }

    void OnVerifyGetItem(Character item)
    {
        // The handler detaches itself first, so the same item cannot be counted a second time
        // through this event.
        item.OnDieEvent -= OnVerifyGetItem;
        item.OnTileTriggerEndTurnEvent -= OnVerifyGetItem;

        // Every taken item counts, whoever took it; the tile check below decides whether the taker
        // was a player.
        amenableCount = amenableCount + 1;

        #region 수집 한 것의 소유자 확인

        GameMapTile tile = item.assets.tile;
        // The occupant of the item's tile names the taker: a player, else a monster, else none.
        StageObjectType tileObjType = tile.player != null
            ? StageObjectType.Player
            : tile.monster != null ? StageObjectType.Monster : StageObjectType.None;

        #endregion

        switch (_subMissionType)
        {
            case MISSIONTYPE.COLLECTED_NOITEM:// 습득 못하기.
                if (tileObjType == StageObjectType.Player) UnSuccessfulMission();
                break;

            case MISSIONTYPE.COLLECTED_ITEM_WITHIN_TURN:// 특정한 아이템을 몇 턴 이내에 모으기!
                // Success needs a player pickup on or before the limit turn with the total at the
                // target; e.g. with target 3 and count 2, a player taking the third item on turn 4
                // of 5 succeeds. Any pickup after the limit fails.
                if (GameStage.instance.currentTurnNo <= maxLimitTurn)
                {
                    if (tileObjType == StageObjectType.Player && amenableCount >= collectableItemCount) SuccessfulMission();
                }
                else
                {
                    UnSuccessfulMission();
                }

                break;

            default:
                break;
        }
    }


    /// <summary>
    /// 미션 데이터를 만드는 함수. 
    /// </summary>
    public override void OnSaveData(ref string savedata)
    {
        // The layout is index/type/tag/limit/target count; SerializeAsCsv appends the collected
        // count and the status.
        savedata = string.Format("{0}/{1}/{2}/{3}/{4}", subContentsIdx, _subMissionType
            , amenableTagName, maxLimitTurn
            , collectableItemCount);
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
        collectableItemCount = int.Parse(splitedDatas[read++]);

        InitSubContents();

        return read;
    }



    protected override void InitSubContents()
    {
        base.InitSubContents();

        switch (_subMissionType)
        {
            case MISSIONTYPE.COLLECTED_ITEM_WITHIN_TURN:
                // The mission text gets the turn limit in place of "@" and the tag name in place
                // of "Tag".
                missonName = missonName.Replace("@", maxLimitTurn.ToString());
                missonName = missonName.Replace("Tag", amenableTagName);
                break;

            case MISSIONTYPE.COLLECTED_NOITEM:
                break;
        }

        // This resets the count for a fresh mission; DeserializeAsCsv overwrites it afterwards
        // when restoring.
        collectedItemCount = 0;
    }

    public override int GetSubMissionLimitTurn()
    {
        return -1;
    }

    protected override void ClearSubMission(bool isSuccess)
    {
        // Success is not reported from here; only failures go straight to the mission manager.
        if (isSuccess) return;

        missionMgr.CheckInstantlyFailSubMission(mainSubType, subMissionType, isSuccess, missonName);
    }


    public override string SerializeAsCsv()
    {
        string savedata = string.Empty;

        OnSaveData(ref savedata);
        // amenableCount is written here and read back into collectedItemCount on load.
        savedata += string.Format("/{0}", amenableCount);
        savedata += string.Format("/{0}", _missionStatus);

        return savedata;
    }

    public override void DeserializeAsCsv(string[] serializedDatas, int slotIndex)
    {
        int read = OnLoadSubData(serializedDatas, slotIndex, false);

        collectedItemCount = int.Parse(serializedDatas[read++]);
        _missionStatus = (MissionStatus)Enum.Parse(typeof(MissionStatus), serializedDatas[read++], true);
    }
}
