/*
 * Main mission for guild raid stages, which ends either when every registered player character has
 * died or when the turn limit is reached. StartGame registers each Player in the player camp that
 * is not marked DropOut and hooks its death event; OnDestroyObject calls SuccessfulMission once
 * the registered list is empty. Setup hooks camp end-turn, where OnCampEndTurn compares the turn
 * with maxLimitTurn plus the bonus turns that status effects grant. Both outcomes pass the
 * missionStatus guard, so only the first reaches GameMissionManager, and RemoveEvent then detaches
 * every handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMissionGuildRaid : GameMissionEvent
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
            case MAINMISSONTYPE.GUILD_RAID:
                break;

        }
	}
    /// <summary>
    /// Bonus turns added to the limit. The bonus is 0 when no GameStage exists or the stage is not
    /// a GuildRaidDungeon. Otherwise it is the GetAdditionalGRTurn value of every such effect on
    /// every player-camp member, each cast to int and then summed. Effects of 1 and 2 give 3, so a
    /// maxLimitTurn of 20 becomes 23.
    /// </summary>
    protected int GetGuildRaidBonusTurn()
    {
        // 추가 턴 효과를 가진 만큼 카운트를 더 준다.
        int result = 0;
        if (GameStage.IsInstanceExist())
        {
            if (GameStage.instance.stageType != GameStageType.GuildRaidDungeon)
                return result;

            List<Character> playerCamp = GameStage.instance.GetPlayerCampMembers();
            foreach (Character chr in playerCamp)
            {
                List<StatusEffect> effectList = chr.effects.GetAllTakableEffects(SkillEffectType.GetAdditionalGRTurn, StatusEffectContainerType.All);
                foreach (StatusEffect effect in effectList)
                {
                    result += (int)effect.finalEffectValue(SkillEffectType.GetAdditionalGRTurn);
                }
            }
        }
        return result;
    }

    protected override void OnCampEndTurn(GameCampType campType, int turnNo)
    {
        // Checked only after Opponent0 ends its turn. The bonus is recomputed on each check, so
        // effects gained or lost mid-battle change the limit.
        if (campType == GameCampType.Opponent0)
        {
            if (IsLimitTurn(turnNo, maxLimitTurn + GetGuildRaidBonusTurn()))
            {
                GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
                // Fail 메시지
                UnSuccessfulMission();
            }
        }
    }

    //-------------------------------------
    // 넘/버대로 Register
    //-------------------------------------
    void OnRegOfMember(StageObjectType objetype, Character chr)
    {
        // Only Players not marked DropOut are tracked; removing the handler before adding it keeps
        // one death subscription per character.
        Player player = chr as Player;
        if (player == null) return;
		if(player.DropOut) return;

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

		// Once every registered player has died the list is empty and SuccessfulMission runs; its
		// status guard ignores any later call.
		if (regChrList.Count <= 0)
        {
            // 끝 
            SuccessfulMission();
        }
    }

    protected override void OnEndGame()
    {
        base.OnEndGame();
    }
	//========================================================

    public override void StartGame()
    {
        // With no player camp nothing is registered, so this mission can then end only through the
        // turn limit.
        if (GameStage.instance.playerCamp == null || GameStage.instance.playerCamp.Count <= 0)
            return;

        for (int nIndex = 0 ; nIndex < GameStage.instance.playerCamp.Count ; nIndex ++)
        {
            Character chr = GameStage.instance.playerCamp[nIndex];

            OnRegOfMember(StageObjectType.Player, chr);
        }
    }
        
    protected override void SuccessfulMission()
    {
        // The guard makes reporting one-shot: once either outcome has set _missionStatus, further
        // calls return immediately.
        if (missionStatus != MissionStatus.None)
            return;

        _missionStatus = MissionStatus.Succeeded;
        missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, StringTableManager.GetString(UIText.AllDiedInMainMission));

        RemoveEvent();
    }
    
    protected override void UnSuccessfulMission()
    {
        if (missionStatus != MissionStatus.None)
            return;

        _missionStatus = MissionStatus.Succeeded;
        missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, true, StringTableManager.GetString(UIText.TurnOverInMainMission));

        RemoveEvent();
    }

    protected override void RemoveEvent()
    {
        // Detaches the turn handler and every death handler, clears the list and zeroes regCount
        // before the base cleanup, so no handler calls back into a finished mission.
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

        // Set after the base call so the type ends as GUILD_RAID regardless of what the base call
        // stored.
        mainMisisonType = MAINMISSONTYPE.GUILD_RAID;
    }

    public override void RemoveAllEvent()
    {
        base.RemoveAllEvent();
    }
}
