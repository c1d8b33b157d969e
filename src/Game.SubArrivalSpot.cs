/*
 * Tracks a sub-mission about player characters standing on occupation tiles. Setup hooks game end
 * and spawn registration, and each registered Player0 character then sends its end-of-turn tile
 * trigger to OnAscertainOnSpot. For the NOBODY variant, that handler fails the mission as soon as
 * a character ends its turn on a forOccupation tile. At game end, OnEndGame asks the current map
 * for the final verdict. An outcome moves the status out of Handling, reports failures to the
 * mission manager and unhooks the handlers; OnSaveData, OnLoadSubData and the CSV pair share one
 * field order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;



/// <summary>
/// 도착! 특정 타일에 도착하기.
/// </summary>
public class SubArrivalSpot : GameMissionEvent
{
    private int maxArrivalCount;
    private string[] mapTileName;

    public SubArrivalSpot() : base() { }

    public override void Setup()
    {
        base.Setup();

        // Missions restored as already Succeeded or Failed return here, so they attach no handlers
        // and cannot change their outcome again.
        if (_missionStatus != MissionStatus.Handling) return;

        // Removing before adding keeps a handler from being attached twice if Setup runs more than
        // once.
        GameStage.instance.OnEndGameEvent -= OnEndGame; // 게임오버 호출
        GameStage.instance.OnEndGameEvent += OnEndGame;

        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
        GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }


    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        // Turn numbers of 255 or more are treated as 0; none of the cases below change the mission
        // state.
        if (turnNo >= byte.MaxValue) turnNo = 0;

        switch (campType)
        {
            case GameCampType.Opponent0:
                break;

            case GameCampType.Player0:
                break;
      
            default:
                break;
        }

    }


    protected override void OnEndGame()
    {
        base.OnEndGame();

        // Any sub-mission type other than the two cases below leaves this false, so it fails at
        // game end.
        bool isComplete = false;
        switch (_subMissionType)
        {
            case MISSIONTYPE.ARRIVAL_SKILLTILE_NOBODY:
                // NOBODY succeeds only if no player occupies an occupation tile when the game
                // ends.
                if (GameStage.currentMap.GetPlayersOccupyTileCount() == 0) isComplete = true;
                break;

            case MISSIONTYPE.ARRIVAL_SKILLTILE_ALLPLAYER:
                // ALLPLAYER succeeds if players hold every occupation tile, or, failing that, if
                // the map reports a tile occupied after the last attack.
                if (GameStage.currentMap.IsWholeOccupyTilePlayers())
                {
                    isComplete = true;
                }
                else
                {
                    if (GameStage.currentMap.IsOccupyTileAfterLastAttack()) isComplete = true;
                }
                break;
        }

        if (isComplete)
        {
            SuccessfulMission();
        }
        else
        {
            UnSuccessfulMission();
        }
    }
    


    public override void StartGame()
    {
    }

    
    protected override void SuccessfulMission()
    {
        // The Handling guard makes the first outcome final, so later calls from end of turn or end
        // of game do nothing.
        if (_missionStatus != MissionStatus.Handling) return;

        _missionStatus = MissionStatus.Succeeded;
        // ClearSubMission returns at once for true, so success is not reported from here; failures
        // go to the mission manager.
        ClearSubMission(true);
        RemoveEvent();
    }

    protected override void UnSuccessfulMission()
    {
        if (_missionStatus != MissionStatus.Handling) return;

        _missionStatus = MissionStatus.Failed;
        ClearSubMission(false);
        RemoveEvent();
    }
    #region KillEvent
    void OnRegOfMember(StageObjectType objetype, Character chr)
    {
        if (chr == null) return;
        if (chr.DropOut) return; // 퇴장한 캐릭터는 계산하지 않는다.
        // Only Player0 characters are watched, and each is kept in regChrList so RemoveEvent can
        // detach it later.
        if (chr.camp.campType != GameCampType.Player0) return;  // 가디언스 및 플레이어만 체크한다.

        chr.OnTileTriggerEndTurnEvent -= OnAscertainOnSpot;
        chr.OnTileTriggerEndTurnEvent += OnAscertainOnSpot;

        if (regChrList == null) regChrList = new List<Character>();
        regChrList.Add(chr);
    }
    #endregion

    protected override void RemoveEvent()
    {
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;

        if (regChrList != null)
        {
            // Walking backwards lets RemoveAt run without shifting entries not yet visited; null
            // entries are dropped without unsubscribing, and the list ends empty.
            for (int i = regChrList.Count - 1; i >= 0; i--)
            {
                if (regChrList[i] != null)
                {
                    regChrList[i].OnTileTriggerEndTurnEvent -= OnAscertainOnSpot;
                }
                regChrList.RemoveAt(i);
            }
        }

        base.RemoveEvent();
    }


    void OnAscertainOnSpot(Character player)
    {
        switch (_subMissionType)
        {
            // A Player0 character ending its turn on a forOccupation tile fails NOBODY at once,
            // without waiting for game end.
            case MISSIONTYPE.ARRIVAL_SKILLTILE_NOBODY:
                // 특정 타일에 도착한 대상을 확인
                if (player.assets.tile.forOccupation) UnSuccessfulMission();
                break;
        }
    }

    /// <summary>
    /// 미션 데이터를 만드는 함수. 
    /// </summary>
    public override void OnSaveData(ref string savedata)
    {
        // The tag is forced to "place" before writing, so the saved record always carries that tag
        // whatever was loaded.
        amenableTagName = "place";
        // The layout is index/type/tag/limit/count followed by one tile name per count, so a count
        // of 2 gives seven slash-separated fields; mapTileName must hold at least maxArrivalCount
        // entries.
        savedata = string.Format("{0}/{1}/{2}/{3}/{4}", subContentsIdx, _subMissionType
            , amenableTagName, maxLimitTurn
            , maxArrivalCount);
        for (int i = 0; i < maxArrivalCount; i++)
        {
            savedata += string.Format("/{0}", mapTileName[i]);
        }
    }

    /// <summary>
    /// 미션 데이터로 변환하는 함수. 
    /// </summary>
    /// <returns>루프에 필요한 하위 미션의 갯수.</returns>
    public override int OnLoadSubData(string[] splitedDatas, int slotIndex ,bool isShort = false)
    {
        int read = base.OnLoadSubData(splitedDatas, slotIndex ,isShort);

        // Fields are read in the order OnSaveData writes them, starting at the index the base
        // parser returns; read ends one past the last tile name.
        subContentsIdx = int.Parse(splitedDatas[read++]);
        _subMissionType = GetMissionTypeOfString(splitedDatas[read++]);

        amenableTagName = splitedDatas[read++];
        maxLimitTurn = GetChangedMaxTurn(int.Parse(splitedDatas[read++]));

        maxArrivalCount = int.Parse(splitedDatas[read++]);
        mapTileName = new string[maxArrivalCount];
        for (int i = 0; i < maxArrivalCount; i++)
        {
            mapTileName[i] = splitedDatas[read++];
        }

        InitSubContents();

        return read;
    }



    protected override void InitSubContents()
    {
        base.InitSubContents();

        switch (_subMissionType)
        {
            case MISSIONTYPE.ARRIVAL_SKILLTILE_ALLPLAYER:
                break;

            case MISSIONTYPE.ARRIVAL_SKILLTILE_NOBODY:
                break;
        }
    }

    public override int GetSubMissionLimitTurn()
    {
        return -1;
    }

    protected override void ClearSubMission(bool isSuccess)
    {
        if (isSuccess) return;

        missionMgr.CheckInstantlyFailSubMission(mainSubType, subMissionType, isSuccess, missonName);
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
