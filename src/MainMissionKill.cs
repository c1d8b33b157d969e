/*
 * Main kill mission that counts monster deaths and reports success once every tracked monster has
 * died. SetupMissionData chooses between killing all opponents and killing only monsters whose tag
 * contains amenableTagName; Setup then subscribes to spawn registration and camp end-turn. Each
 * qualifying monster that spawns gets a death handler and raises regCount; each death lowers
 * regCount and raises amenableCount. Only the first outcome passes the missionStatus guard, and
 * RemoveEvent then detaches every handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMissionKill : GameMissionEvent
{
    /// <summary>
    /// Kill target taken from missionData.targetNo and replaced by stageOpponentCount for
    /// KILL_ALLOPPONENT; only the default branch of OnDestroyObject compares against it.
    /// </summary>
    int maxKill = 0;

    public override void Setup()
    {
        currentTurn = 0;
        amenableCount = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt) 0;

        missionMgr = gameObject.GetComponent<GameMissionManager>();

        // Removing before adding keeps a single subscription if Setup runs more than once.
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
		GameStage.instance.OnRegisterSpawnMemberEvent += OnRegOfMember;

        GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
        GameStage.instance.OnCampEndTurnEvent += OnCampEndTurn;

        // This switch reads mainMisisonType, so it depends on SetupMissionData having chosen the
        // type first.
        switch (mainMisisonType)
        {
            case MAINMISSONTYPE.KILL_ALLOPPONENT:
                maxKill = GameStage.instance.stageOpponentCount;
                break;

            case MAINMISSONTYPE.KILL_SPECAILTARGET:
                break;

        }
    }
		
    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        base.OnCampEndTurn(campType, turnNo);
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
        if (missionStatus != MissionStatus.None)
            return;

        _missionStatus = MissionStatus.Succeeded;
        missionMgr.CheckCompletedMission(_mainSubType, MISSIONTYPE.NONE, true, missonName);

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

    //-------------------------------------
    // 넘/버대로 Register
    //-------------------------------------
    void OnRegOfMember(StageObjectType objetype, Character chr)
	{
        // Ignores anything that is not a Monster, monsters marked DropOut and, for a
        // special-target mission, monsters without the target tag.
        Monster monster = chr as Monster;
        if (monster == null) return;
		if(monster.DropOut) return;

		if (mainMisisonType == MAINMISSONTYPE.KILL_SPECAILTARGET)
		{
			if (!IsConditionRegistCharacter(chr))
				return;
		}

		chr.OnDieEvent += OnDestroyObject;

		regCount++;
		if (regChrList == null)
		{
			regChrList = new List<Character>();
		}
		regChrList.Add(chr);
	}

	bool IsConditionRegistCharacter(Character character)
	{
		if (character.gametag.IsContainName(amenableTagName) == true)
		{
			return true;
		}

		return false;
	}

	//=========================================================
	protected override void RemoveEvent()
	{
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegOfMember;
		GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;
        // 추가 이벤트 리스트가 등록되어 있다면
    	if (regChrList != null)
    	{
    		regCount = 0;
    		for (int nIndex = 0 ; nIndex < regChrList.Count ; nIndex ++)
            {
                if (regChrList[nIndex] != null)
                    regChrList[nIndex].OnDieEvent -= OnDestroyObject;                
            }
            regChrList.Clear();
    	}
        base.RemoveEvent();
    }

    void OnDestroyObject(Character chr)
    {
        // The regCount check ignores deaths after RemoveEvent has zeroed the count. With three
        // tracked monsters, the third death takes regCount from 1 to 0 and calls
        // SuccessfulMission; in the default branch with maxKill 5, the fifth death does.
        if (regCount > 0)
        {
            // - 인덱스 체크 하러
            regCount--;
            amenableCount++;

            // 중복 방지
            chr.OnDieEvent -= OnDestroyObject;

            switch (mainMisisonType)
            {
                case MAINMISSONTYPE.KILL_ALLOPPONENT:
                    if (regCount <= 0)
                        SuccessfulMission();
                    break;

                case MAINMISSONTYPE.KILL_SPECAILTARGET:
                    if (regCount <= 0)
                        SuccessfulMission();
                    break;
                default:
                    if (amenableCount >= maxKill)
                    {
                        SuccessfulMission();
                    }
                    break;
            }
        }
    }

    public override void SetupMissionData(MissionData missionData, MAINSUBTYPE mainType, byte chllangeId)
    {
        base.SetupMissionData(missionData, mainType, chllangeId);
        // An amenableTagName of "-1" means there is no unique target, so every opponent counts.
        // Any other value limits the mission to monsters whose tag contains that name.
        maxKill = missionData.targetNo;
        // 고유 네임이 있다면
        bool isUniqueKill = !amenableTagName.Equals("-1");
        mainMisisonType = MAINMISSONTYPE.KILL_ALLOPPONENT;
        if (isUniqueKill)
        {
            mainMisisonType = MAINMISSONTYPE.KILL_SPECAILTARGET;
        }
	}

    public override void RemoveAllEvent()
    {
        // Base cleanup runs first, then this class's own handlers through RemoveEvent, which
        // itself also calls base.RemoveEvent.
        base.RemoveAllEvent();
        RemoveEvent();
    }
}
