/*
 * Main mission for world boss raids that tracks crystal map objects. StartGame registers each
 * map-object camp member tagged "crystal" and hooks its death; when the last registered crystal
 * dies, UnSuccessfulMission reports failure. When Opponent0 ends a turn that IsLimitTurn accepts
 * for maxLimitTurn, with no bonus turns, SuccessfulMission reports success instead. Only the first
 * outcome passes the missionStatus guard, and RemoveEvent then detaches all handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMissionWorldBossRaid : GameMissionEvent
{
	public override void Setup()
	{
        currentTurn = 0;
        amenableCount = 0;

        missionMgr = gameObject.GetComponent<GameMissionManager>();

        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;        
        GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;
    
        switch (mainMisisonType)
        {
            case MAINMISSONTYPE.WORLD_BOSS_RAID:
                break;

        }
	}

    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        if (campType == GameCampType.Opponent0)
        {
            if (IsLimitTurn(turnNo, maxLimitTurn))
            {
                GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
                SuccessfulMission();
            }
        }
    }

    //-------------------------------------
    // 넘/버대로 Register
    //-------------------------------------
    void OnRegOfMember(Character chr)
    {
        // Only MapObjects not marked DropOut are tracked; removing before adding keeps one death
        // handler per object.
        MapObject mapObject = chr as MapObject;
        if (mapObject == null) return;
		if(mapObject.DropOut) return;

		if (regChrList == null)
		{
			regChrList = new List<Character>();
		}

		chr.OnDieEvent -= OnDestroyObject;
		chr.OnDieEvent += OnDestroyObject;

		regCount++;
		regChrList.Add(chr);
    }

    void OnDestroyObject(Character chr)
    {
        // - 인덱스 체크 하러
        regCount--;
        // 중복 방지
        chr.OnDieEvent -= OnDestroyObject;
        // 딱 필요한 만큼인지 알고 있어야 한다.
        regChrList.Remove(chr);

		// Failure needs every registered crystal destroyed; while one remains, the mission goes
		// on.
		if (regChrList.Count <= 0)
        {
            // 끝 
            UnSuccessfulMission();
        }
    }

    protected override void OnEndGame()
    {
        base.OnEndGame();
    }
	//========================================================

    public override void StartGame()
    {
        // Without map objects nothing is registered, so only the turn limit can end this mission.
        if (GameStage.instance.mapobjCamp == null || GameStage.instance.mapobjCamp.Count <= 0)
            return;

        for (int nIndex = 0 ; nIndex < GameStage.instance.mapobjCamp.Count ; nIndex ++)
        {
            Character chr = GameStage.instance.mapobjCamp[nIndex];
            // Only objects tagged "crystal" are tracked; other map objects never affect the
            // outcome.
            if (chr.gametag.IsEqualTagName("crystal"))
            {
                OnRegOfMember(chr);
            }
        }
    }
        
    protected override void SuccessfulMission()
    {
        // The guard makes reporting one-shot, so a crystal dying after the turn limit has been
        // reached changes nothing.
        if (missionStatus != MissionStatus.None)
            return;

        _missionStatus = MissionStatus.Succeeded;
        missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, missonName);

        RemoveEvent();
    }
    
    protected override void UnSuccessfulMission()
    {
        if (missionStatus != MissionStatus.None)
            return;

        _missionStatus = MissionStatus.Failed;
        missionMgr.CheckCompletedMission(_mainSubType, MISSIONTYPE.NONE, false, missonName);

        RemoveEvent();
    }

    protected override void RemoveEvent()
    {
        // Detaches the turn handler and each crystal's death handler before the base cleanup.
        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
        // 추가 이벤트 리스트가 등록되어 있다면
        if (regChrList != null)
        {
            regCount = 0;
            for (int nIndex = 0; nIndex < regChrList.Count; nIndex++)
            {
                if (regChrList[nIndex] != null )
                    regChrList[nIndex].OnDieEvent -= OnDestroyObject;
            }
            regChrList.Clear();
        }
        base.RemoveEvent();
    }

    public override void SetupMissionData(MissionData missionData, MAINSUBTYPE mainType, byte chllangeId)
    {
        base.SetupMissionData(missionData, mainType, chllangeId);

        mainMisisonType = MAINMISSONTYPE.WORLD_BOSS_RAID;
    }

    public override void RemoveAllEvent()
    {
        base.RemoveAllEvent();
    }
}
