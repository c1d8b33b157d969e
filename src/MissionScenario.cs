/*
 * Main mission that hooks no stage events and completes only through ScenarioMissionClear. Success
 * is reported to GameMissionManager only for the MAINTYPE slot and only when Setup found a
 * manager; failure reports nothing.
 */
using UnityEngine;

public class MissionScenario : GameMissionEvent {

	public override void Setup()
	{
        currentTurn = 0;

        missionMgr = gameObject.GetComponent<GameMissionManager>();
	}


    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        base.OnCampEndTurn(campType, turnNo);
    }

    protected override void OnEndGame()
    {
        base.OnEndGame();
    }

    /// <summary>
    /// Left empty because Setup subscribes to nothing that would need detaching.
    /// </summary>
    protected override void RemoveEvent()
    {
    }

    public void ScenarioMissionClear()
    {
        SuccessfulMission();
    }

    public override void StartGame()
    {

    }
		
    protected override void SuccessfulMission()
    {
        switch (_mainSubType)
        {
        case MAINSUBTYPE.MAINTYPE:
                {
                    if (missionMgr != null)
                        missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, missonName);
                }
                break;
        default:
            break;
        }
    }


    protected override void UnSuccessfulMission()
    {
        switch (_mainSubType)
        {
        case MAINSUBTYPE.MAINTYPE:
            break;

        default:
            break;
        }
        RemoveEvent();
    }
}
