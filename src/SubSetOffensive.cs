/*
 * Carries the party-composition conditions of a sub-mission: a job type, a level cap, a required
 * character, a banned character and a minimum party size. ClearSubMission reports only failures to
 * the mission manager, and the end of the game marks the mission succeeded directly. Each private
 * check reads the player camp and tests one condition. Settings and status are saved as a
 * slash-separated string whose last two settings are optional when loading.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;
/// <summary>
/// 파티 구성 서브 임무 처리용 임무 스크립트
/// </summary>
public class SubSetOffensive : GameMissionEvent
{
    [SerializeField]
    int limitlevel;
    /// <summary>
    /// Without SerializeField this private field is not stored by Unity, so it is set only from
    /// loaded data.
    /// </summary>
    JobType jobtype;
    [SerializeField]
    int specialPlayerID;
    [SerializeField]
    int limitPlayerID;

    [SerializeField]
    int needMinimumCharacters;

    public int GetLimitLevel { get { return limitlevel; } }
    public JobType GetJobType { get { return jobtype; } }
    public int GetSpecialPlayerID { get { return specialPlayerID; } }
    public int GetLimitPlayerID { get { return limitPlayerID; } }
    public int GetNeedMinimumCharacters { get { return needMinimumCharacters; } }

    public override void Setup()
    {
        base.Setup();

        if (_missionStatus != MissionStatus.Standby)
            return;
        // Only an unresolved mission listens for the end of the game, and removing first avoids a
        // double subscription.
        GameStage.instance.OnEndGameEvent -= OnEndGame;
        GameStage.instance.OnEndGameEvent += OnEndGame;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    bool IsEnoughPartyMember(Camp playerCamp)
    {
        // Uses the camp's StartMemberCount rather than its current members; for example, 4
        // starting members with a minimum of 4 pass.
        return playerCamp.StartMemberCount >= needMinimumCharacters;
    }

    bool IsEpicHasLimitPlayer(Camp playerCamp)
    {
        // Returns false as soon as any member is the same creature as limitPlayerID; an empty camp
        // gives true.
        foreach (Character chr in playerCamp)
        {
            if (GameRule.IsSameCreature(chr.data.id, limitPlayerID))
                return false;
        }

        return true;
    }

    bool IsEpicHasPlayer(Camp playerCamp)
    {
        foreach (Character chr in playerCamp)
        {
            // True on the first member that is the same creature as specialPlayerID.
            if (GameRule.IsSameCreature(chr.data.id, specialPlayerID))
                return true;
        }

        return false;
    }

    bool IsLimitLevelPlayer(Camp playerCamp)
    {
        // Any member above limitlevel fails the check; a member exactly at the cap passes.
        foreach (Character chr in playerCamp)
        {
            if (chr.stats.level > limitlevel)
                return false;
        }

        return true;
    }

    // 특정 직업 유닛이 존재하는지 확인
    bool IsSameJobType(Camp playerCamp)
    {
        foreach (Character chr in playerCamp)
        {
            if (chr.data.jobType == jobtype)
                return true;
        }

        return false;
    }

    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {

    }

    protected override void OnEndGame()
    {
        base.OnEndGame();
        // Set directly rather than through SuccessfulMission, so the Standby check there does not
        // apply.
        _missionStatus = MissionStatus.Succeeded;
    }

    public override void StartGame()
    {
    }

    protected override void SuccessfulMission()
    {
        if (missionStatus != MissionStatus.Standby)
            return;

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

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
    }

    void OnOccurEvent(Character chr)
    {
    }

    public override void OnSaveData(ref string savedata)
    {
        // The job type is written as its byte value, and needMinimumCharacters follows as the
        // seventh field.
        savedata = string.Format("{0}/{1}/{2}/{3}/{4}/{5}"
          , subContentsIdx
          , _subMissionType
          , (byte)jobtype
          , limitlevel
          , specialPlayerID
          , limitPlayerID);

        savedata += string.Format("/{0}", needMinimumCharacters);
    }

    public override int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false)
    {
        int nCnt = base.OnLoadSubData(splitedDatas, slotIndex, isShort);

        subContentsIdx = int.Parse(splitedDatas[nCnt++]);
        _subMissionType = GetMissionTypeOfString(splitedDatas[nCnt++]);
        jobtype = (JobType)byte.Parse(splitedDatas[nCnt++]);
        limitlevel = int.Parse(splitedDatas[nCnt++]);
        specialPlayerID = int.Parse(splitedDatas[nCnt++]);

        // Older records may end after specialPlayerID; limitPlayerID and needMinimumCharacters are
        // read only when entries remain, and otherwise they keep their current values.
        if (nCnt < splitedDatas.Length)
            limitPlayerID = int.Parse(splitedDatas[nCnt++]);
        else   //이전 데이터
        {
            
        }

        if (nCnt < splitedDatas.Length)
        {
            needMinimumCharacters = int.Parse(splitedDatas[nCnt++]);
        }

        InitSubContents();

        return nCnt;
    }

    protected override void InitSubContents()
    {
        base.InitSubContents();

        // Placeholders are replaced in the name set by the base class: "Tag" by amenableTagName,
        // "Type" by the job type's text, and "@" by the level cap or the minimum party size.
        switch (_subMissionType)
        {
            case MISSIONTYPE.SETOFFENSIVE_EPICCHARACTER:
                missonName = missonName.Replace("Tag", amenableTagName);
                break;
            case MISSIONTYPE.SETOFFENSIVE_JOBTYPE:
                missonName = missonName.Replace("Type", StringTableManager.GetString(jobtype));
                break;
            case MISSIONTYPE.SETOFFENSIVE_LIMITLEVEL:
                missonName = missonName.Replace("@", limitlevel.ToString());
                break;
            case MISSIONTYPE.SETOFFENSIVE_LIMIT_EPICCHARACTER:
                missonName = missonName.Replace("Tag", amenableTagName);
                break;
            case MISSIONTYPE.OFFENSIVE_MINIMUMPARTY:
                missonName = missonName.Replace("@", needMinimumCharacters.ToString());
                break;
        }
    }
    public override int GetSubMissionLimitTurn()
    {
        // Always -1, unlike SubOverTurn, which returns its stored limit.
        return -1;
    }

    public override void OnConfirmMissionClearInfo(out SubMissionClearInfo missionInfo)
    {
        base.OnConfirmMissionClearInfo(out missionInfo);

        missionInfo.jobType = jobtype;
        // A zero setting is reported as -1; for example, limitlevel 0 gives -1 while 30 stays 30.
        missionInfo.limitLevel = limitlevel == 0 ? -1 : limitlevel;
        missionInfo.characterID = specialPlayerID == 0 ? -1 : specialPlayerID;
        missionInfo.limitPlayerID = limitPlayerID == 0 ? -1 : limitPlayerID;
        missionInfo.needMinimumCharacters = needMinimumCharacters == 0 ? -1 : needMinimumCharacters;
    }
    // 서브 임무 데이터 정리하기
    protected override void ClearSubMission(bool isSuccess)
    {
        // A success reports nothing here; a failure is passed on as an instant sub-mission
        // failure.
        if(isSuccess)
        {
        }
        else
        {
            missionMgr.CheckInstantlyFailSubMission(mainSubType, subMissionType, isSuccess, missonName);
        }
    }

    public override string SerializeAsCsv()
    {
        string serializedData = string.Empty;
        OnSaveData(ref serializedData);

        // Append a state.
        serializedData += string.Format("/{0}", _missionStatus.ToString());

        return serializedData;
    }

    public override void DeserializeAsCsv(string[] serializedDatas, int slotIndex)
    {
        // The status is read from the entry just past the loaded settings, ignoring case.
        int splitIndex = OnLoadSubData(serializedDatas, slotIndex);

        // Deserialize a state.
        _missionStatus = (MissionStatus)Enum.Parse(typeof(MissionStatus), serializedDatas[splitIndex++], true);
    }
}
