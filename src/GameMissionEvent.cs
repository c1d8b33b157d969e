/*
 * Base class for the sub-missions of a stage. Subclasses supply StartGame and the success and
 * failure handling. Setup resets the turn and count state, finds the GameMissionManager on the
 * stage's mission panel, and registers challenge missions with it. SetupMissionData or
 * OnLoadSubData set the mission type, index, target tag and turn limit that the turn check reads.
 * When OnCampEndTurn receives the Opponent0 camp and the limit has been reached, it holds turn
 * control, posts a failure message and calls UnSuccessfulMission.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class SubMissionLimitPlayreActionInfo
{
    public bool IsMessageAlramOnce = false;
    public MISSIONTYPE missionType;
}

public abstract class GameMissionEvent : GameBehaviour
{
    public delegate void OnComplete(GameMissionEvent completedAction);
    public event OnComplete OnCompleteEvent;

    public MAINSUBTYPE mainSubType { get { return _mainSubType; } }
    public string subMissionName { get { return missonName; } }
    public MISSIONTYPE subMissionType { get { return _subMissionType; } }


    public string getAmenableTagName
    {
        get
        {
            return amenableTagName;
        }
    }

    /// <summary>
    /// The status is stored in the ObscuredInt __missionStatus and cast through int on every read
    /// and write.
    /// </summary>
    protected MissionStatus _missionStatus { get { return (MissionStatus)(int)__missionStatus; } set { __missionStatus = (int)value; } }
    public MissionStatus missionStatus { get { return _missionStatus; } }

    /// <summary>
    /// Any status other than the enum's zero value counts as completed. __missionStatus starts at
    /// 0, so a fresh mission reads as not completed.
    /// </summary>
    public bool isMissionCompleted { get { return missionStatus != default(MissionStatus); } }
    public bool isSucceeded { get { return missionStatus == MissionStatus.Succeeded; } }

    public int missionHandleTurn { get { return maxLimitTurn; } }

    protected int getIndex;
    protected ObscuredByte regCount;
    protected List<Character> regChrList;
    [SerializeField]
    protected string missonName = string.Empty;
    [SerializeField]
    protected MAINSUBTYPE _mainSubType;
    protected GameMissionManager missionMgr;
    [SerializeField]
    protected int subMissionIdx;
    [SerializeField]
    protected ObscuredInt maxLimitTurn = Global.Infinite;
    [SerializeField]
    protected int subContentsIdx;
    [SerializeField]
    protected int currentTurn = 0;
    [SerializeField]
    protected string amenableTagName = string.Empty;
    public ObscuredInt changeMaxTurn = -1;
    [SerializeField]
    protected MAINMISSONTYPE mainMisisonType;
    [SerializeField]
    protected MISSIONTYPE _subMissionType;

    protected ObscuredInt amenableCount;

    protected ObscuredInt __missionStatus = 0;




    protected bool isShortDesc = false;

    public abstract void StartGame();

    protected abstract void SuccessfulMission();

    protected abstract void UnSuccessfulMission();

    /// <summary>
    /// Throws if the stage panel has no "mission" child. Challenge registration depends on the
    /// value of _mainSubType when Setup runs, so SetupMissionData or OnLoadSubData must run first
    /// for their value to count.
    /// </summary>
    public override void Setup()
    {
        currentTurn = 0;
        amenableCount = 0;
        isShortDesc = false;
        Transform missonPanelTrans = UtilFunc.FindChildTransformWithName(GameStage.instance.missonPanelTrans, "mission");
        missionMgr = missonPanelTrans.GetComponent<GameMissionManager>();
        
        if(mainSubType == MAINSUBTYPE.CHALLENGE)
        {
            // 챌린지 난이도 추가
            missionMgr.RegisterChallengeMission(this);
        }
    }

    public bool IsEqual()
    {
        return false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        DestoryData();
    }

    public void Update()
    {
    }

    private void DestoryData()
    {
        if (regChrList != null)
        {
            regChrList.Clear();
            regChrList = null;
        }
    }

    protected virtual void OnEndGame()
    {
        GameStage.instance.OnEndGameEvent -= OnEndGame;
    }

    /// <summary>
    /// Clears the list but keeps it allocated, whereas DestoryData also sets the list to null.
    /// </summary>
    protected virtual void RemoveEvent()
    {
        if (regChrList != null)
        {
            regChrList.Clear();
        }
    }

    public virtual void ExternalDestroy()
    {
        _missionStatus = MissionStatus.Failed;
        RemoveEvent();
    }

    /// <summary>
    /// Examples: (3,3) gives true, (2,3) gives false, and (255,3), (-1,3) and (5,-1) all give
    /// false.
    /// </summary>
    protected bool IsLimitTurn(int currentTurn, int maxturn)
    {
        if (currentTurn == 255 || currentTurn == -1)
        {
            return false;
        }

        if (maxturn == -1)
        {
            return false;
        }

        if (currentTurn >= maxturn)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only the end of the Opponent0 camp's turn checks the limit. Turn control is set before the
    /// failure message and UnSuccessfulMission run.
    /// </summary>
    protected virtual void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        if (campType == GameCampType.Opponent0)
        {
            if (IsLimitTurn(turnNo, maxLimitTurn))
            {
                GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
                missionMgr.SetMissionMessage(StringTableManager.GetString(BattleString.TurnOverMissionFail));
                UnSuccessfulMission();	
            }
        }
	}

    public virtual void SetupMissionData(MissionData missionData, MAINSUBTYPE mainType, byte chllangeId)
    {
        _mainSubType = mainType;
        subMissionIdx = chllangeId;
        amenableTagName = missionData.missionTarget;
        maxLimitTurn = missionData.turnlimit;
    }

    public virtual void ResetCurrentTurn()
    {
        currentTurn = 0;
    }

    #region savedata section

    public virtual void OnSaveData(ref string savedata)
    {
        // 현재 지원되지 않음
    }

    // ReadyGame 이벤트 발생이전에 처리할것.
    public virtual int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false)
    {
        // Every load marks the mission as a challenge, whatever value was set before.
        _mainSubType = MAINSUBTYPE.CHALLENGE;

        subMissionIdx = slotIndex;
        isShortDesc = isShort;
        return 0;
    }

    #endregion // savedata section

    protected virtual void InitSubContents()
    {
        // isShortDesc chooses between descUi and stringTxt. When there is no data for
        // subContentsIdx, the current name is kept.
        SubMissionStringData stringData = SubMissionStringDataManager.GetData(subContentsIdx);
        if (stringData != null)
        {
            if (isShortDesc)
                missonName = stringData.descUi;
            else
                missonName = stringData.stringTxt;
        }
    }

    public virtual int GetSubMissionLimitTurn()
    {
        return maxLimitTurn;
    }

    protected virtual void ClearSubMission(bool isSuccessg)
    {
    }

	public void SetLimitTurn(int limitTurn)
	{
        maxLimitTurn = limitTurn;
	}

    /// <summary>
    /// A changeMaxTurn override applies once. For example, with changeMaxTurn at 5, a call with 10
    /// returns 5 and sets changeMaxTurn back to -1, its starting value.
    /// </summary>
    protected int GetChangedMaxTurn(int turn)
    {
        if (Global.IsValidValue(changeMaxTurn))
        {
            turn = changeMaxTurn;
            changeMaxTurn = -1;
        }

        return turn;
    }

    /// <summary>
    /// Checks the enum values in ascending order and stops at the first name that contains strdata,
    /// or whose name without underscores equals strdata. A member named A_B would match "A_B", "B"
    /// or "AB".
    /// </summary>
    protected MISSIONTYPE GetMissionTypeOfString(string strdata)
    {
        MISSIONTYPE rtnvalue = MISSIONTYPE.NONE;

        string removestring = strdata.Replace("_", string.Empty);

        string rtnstr = string.Empty;
        string rtnremovestr = string.Empty;
        foreach (int val in Enum.GetValues(rtnvalue.GetType()))
        {
           rtnvalue =(MISSIONTYPE)val;
           rtnstr =  rtnvalue.ToString();
           rtnremovestr = rtnstr.Replace("_", string.Empty);

            if(rtnstr.Contains(strdata) || rtnremovestr.Equals(strdata))
            {
                break;                
            }
        }
        return rtnvalue;
    }

    public void CreateContentsSuccess()
    {
        if (isSucceeded)
        {
            missonName = string.Empty;
        }
    }


    /// <summary>
    /// The base version sets JobType.None and -1 in every other field, and overrides can fill in
    /// real limits.
    /// </summary>
    public virtual void OnConfirmMissionClearInfo(out SubMissionClearInfo missionInfo)
    {
        missionInfo.jobType = JobType.None;
        missionInfo.characterID = -1;
        missionInfo.limitLevel = -1;
        missionInfo.limitPlayerID = -1;
        missionInfo.needMinimumCharacters = -1;
    }

    public virtual void RemoveAllEvent()
    {
        
    }

#region Serialize

    /// <summary>
    /// In the base class this returns an empty string, because OnSaveData adds nothing.
    /// </summary>
    public virtual string SerializeAsCsv()
    {
        string serializedData = string.Empty;

        OnSaveData(ref serializedData);

        return serializedData;
    }

    public virtual void DeserializeAsCsv(string[] serializedDatas, int slotIndex)
    {
        OnLoadSubData(serializedDatas, slotIndex);
    }

#endregion // Serialize

}
