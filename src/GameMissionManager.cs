/*
 * Runs the end of a battle. It holds the main mission and its challenge sub missions, judges win
 * or loss once, sends the result through the handler for the current stage type, and then plays
 * the stage's success or failure sequence. RegisterChallengeMission creates the sub-mission list
 * and the action-limit list on first use. On a main-mission success, CheckCompletedMission starts
 * a coroutine. That coroutine waits for the battle state to end and for every sub mission to
 * finish, and a failed sub mission turns the win into a loss. After judging, both lists are
 * released and set to null, so later lookups return their empty defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameMissionManager : GameBehaviour {
    /// <summary>
    /// Set by RegisterMainMission; serialized, so the inspector can also show or set it.
    /// </summary>
    [SerializeField]
    private int missionIdx;
    [SerializeField]
    private string mainMissionTitle;
    private string missionMessage;
    /// <summary>
    /// Null means either that no sub mission was registered or that DestroySubMission has already
    /// released the list after judging.
    /// </summary>
    private BetterList<GameMissionEvent> _subMissionList;
    /// <summary>
    /// Created and released together with the sub-mission list;
    /// RegisterSubMissionLimitPlayerActionData caps it at three entries.
    /// </summary>
    private BetterList<SubMissionLimitPlayreActionInfo> subMissionLimitPlayerActionIinfo;
    /// <summary>
    /// Set by CheckInstantlyFailSubMission so that a later main-type completion returns early;
    /// SetMissionToMissionGUI resets it to false.
    /// </summary>
    private bool isCheckAllSubMissionCompleted;
    /// <summary>
    /// One-shot latch: the first CheckCompletedMission call sets it, and every later call returns
    /// at once.
    /// </summary>
    private bool _isCheckMssionCompleted = false;
    /// <summary>
    /// Base turn limit, kept as an ObscuredInt from the anti-cheat library; maxLimitTurn adds the
    /// guild raid bonus on top of it.
    /// </summary>
    public ObscuredInt _maxLimitTurn;
    private PauseInGameGUI pauseInGameGUI;
    /// <summary>
    /// CompleteChallengeQuest appends sub-mission names here, each followed by a newline; the text
    /// is later used as the lose reason.
    /// </summary>
    private string _resultSubMisson = string.Empty;

    public void SetMissionMessage(string message) {
        this.missionMessage = message;
    }

    public BetterList<GameMissionEvent> subMissionList {
        get {
            return this._subMissionList;
        }
    }

    public bool isCheckMssionCompleted {
        get {
            return this._isCheckMssionCompleted;
        }
    }

    /// <summary>
    /// The sum is cast to byte, so it is only meaningful while it stays between 0 and 255; for
    /// example, a base of 30 plus a bonus of 2 gives 32.
    /// </summary>
    public byte maxLimitTurn {
        get {
            return (byte)(this._maxLimitTurn + GetGuildRaidBonusTurn());
        }
    }

    public string resultSubMissonText {
        get {
            return _resultSubMisson;
        }
    }

    public GameMissionEvent mainMission { get; private set; }
    /// <summary>
    /// Returns 0 when no stage exists or the stage is not a guild raid dungeon. Otherwise it sums
    /// every GetAdditionalGRTurn effect on every player camp member; two members with effects of 1
    /// and 2 give 3.
    /// </summary>
    protected int GetGuildRaidBonusTurn() {
        int total = 0;
        if (GameStage.IsInstanceExist()) {
            if (GameStage.instance.stageType != GameStageType.GuildRaidDungeon) {
                return total;
            }

            List<Character> listPlayerMems = GameStage.instance.GetPlayerCampMembers();
            foreach (Character chr in listPlayerMems) {
                List<StatusEffect> list = chr.effects.GetAllTakableEffects(SkillEffectType.GetAdditionalGRTurn, StatusEffectContainerType.All);
                foreach (var item in list) {
                    // The cast to int drops any fractional part of each effect value before it is
                    // added.
                    total += (int)item.finalEffectValue(SkillEffectType.GetAdditionalGRTurn);
                }
            }
        }
        return total;
    }

    /// <summary>
    /// Stores only the title and index; the main mission object itself is assigned by
    /// AddMissionComponent.
    /// </summary>
    public void RegisterMainMission(string strMissionTitle, int midx) {
        this.missionIdx = midx;
        this.mainMissionTitle = strMissionTitle;
    }

    /// <summary>
    /// Needs mainMission to be set first. AddMissionComponent sets it for kill, guild raid, defense
    /// and world boss types, but not for scenario.
    /// </summary>
    public void StartGame() {
        mainMission.StartGame();
    }

    public void RegisterChallengeMission(GameMissionEvent missionEvent) {
        if (null == this._subMissionList) {
            this._subMissionList = new BetterList<GameMissionEvent>();
        }

        if (null == this.subMissionLimitPlayerActionIinfo) {
            this.subMissionLimitPlayerActionIinfo = new BetterList<SubMissionLimitPlayreActionInfo>();
        }
        // The limit, including any guild raid bonus, is read at registration time; later changes
        // to _maxLimitTurn are not pushed to missions already in the list here.
        missionEvent.SetLimitTurn(this.maxLimitTurn);
        this.subMissionList.Add(missionEvent);
    }

    /// <summary>
    /// Picks the number of mission slots the pause GUI shows. Arcade regions get FIVE, dungeons
    /// with no mission type get ONE, and an empty or missing list gets ZERO. Otherwise the
    /// sub-mission count is cast straight to GameMission, so three sub missions become enum value
    /// 3.
    /// </summary>
    public void SetMissionToMissionGUI() {
        this.isCheckAllSubMissionCompleted = false;
        pauseInGameGUI = GUIManager.instance.GetWindow(WindowType.PauseInGameGUI) as PauseInGameGUI;
        if (null == pauseInGameGUI) {
            DebugUI.SendLogAndStackToServer("pauseInGameGUI == null");
        }
        if (DungeonManager.instance.CurRegion.regionType == (int)RegionType.ArcadeDungeon)
        {
            pauseInGameGUI.InitMission(GameMission.FIVE);
        } else if (DungeonManager.instance.curDungeonMission == DungeonMissionType.None) {
            pauseInGameGUI.InitMission(GameMission.ONE);
        } else if (null == subMissionList || subMissionList.size == 0) {
            pauseInGameGUI.InitMission(GameMission.ZERO);
        } else {
            GameMission missionType = (GameMission)subMissionList.size;
            pauseInGameGUI.InitMission(missionType);
        }
    }

    /// <summary>
    /// Main-type success starts the sub-mission wait; main-type failure sends a loss with lose type
    /// AllDie or TurnOver. A menu exit in guild raid or defense goes through the sub-mission wait
    /// path with giveUp set, while world boss and other stages send a loss at once.
    /// </summary>
    public void CheckCompletedMission(MAINSUBTYPE type, MISSIONTYPE submissionType, bool isSuccess, string maindesc) {
        if (this.isCheckMssionCompleted) {
            return;
        }

        // The latch is set before the early returns below, so a call that leaves early still
        // blocks every later call.
        this._isCheckMssionCompleted = true;

        InputController.instance.RemovePauseEvent();
        // Non-scenario dungeons clear any earlier lose reason before a new one is chosen.
        if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType) == false) {
            GameStage.instance.loseReason = string.Empty;
        }

        // In an arcade dungeon whose arcade game has not started, a non-scenario dungeon stops
        // here with the latch already set.
        if (GameRule.instance.IsArcadeDungeon(DungeonManager.instance.CurRegion.regionId)) {
            if (null != ArcadeDungeonManager.instance && false == ArcadeDungeonManager.instance.IsGameStarted) {
                if (false == GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType)) {
                    return;
                }
            }
        }
        GameLoseType kLoseType;

        string loseMessage = string.Empty;
        switch (type) {
            case MAINSUBTYPE.MAINTYPE:
                if (GameStage.instance.IsBattleExitState) {
                    return;
                }

                // An instant sub-mission failure has already sent a loss, so a main-type
                // completion is ignored.
                if (true == this.isCheckAllSubMissionCompleted) {
                    return;
                }

                // Resets the game speed to normal before the end sequence.
                GameConfig.instance.timeScale = 1f;

                if (isSuccess) {
                    GameStage.instance.MissionEndGameEvent();
                    GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitCampEndTurn);
                    // Turn control is switched to wait for camp end turn first, so the battle does
                    // not advance while the coroutine waits for sub missions.
                    StartCoroutine(IEStanbySubmissionCompleted(type));
                }
                else {
                    // An empty player camp means everyone died; otherwise the main mission is
                    // treated as failed by running out of turns.
                    if (GameStage.instance.playerCamp.Count <= 0) {
                        loseMessage = StringTableManager.GetString(UIText.AllDiedInMainMission);
                        kLoseType = GameLoseType.AllDie;
                    }
                    else {
                        loseMessage = StringTableManager.GetString(UIText.TurnOverInMainMission);
                        kLoseType = GameLoseType.TurnOver;
                    }

                    LordUserManager.instance.dungeonClientReward.loseType = kLoseType;
                    this.SendGameResult(false);
                    StartCoroutine(IEFaildMission());
                }
                break;

            case MAINSUBTYPE.MENUEXIT:
                // Guild raid keeps its sub-mission list, so the coroutine still waits for each sub
                // mission to report completion.
                if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon) {
                    LordUserManager.instance.dungeonClientReward.giveUp = true;
                    StartCoroutine(IEStanbySubmissionCompleted(MAINSUBTYPE.MENUEXIT));
                }
                else if (GameStage.instance.stageType == GameStageType.Defense) {
                    DungeonDefenseManager.instance.isExitFromMenu = true;

                    // Releasing the sub missions first makes IsSubMissionCompleted see a null
                    // list, so the wait loop in the coroutine ends on its first check.
                    DestroySubMission();
                    LordUserManager.instance.dungeonClientReward.giveUp = true;
                    StartCoroutine(IEStanbySubmissionCompleted(MAINSUBTYPE.MENUEXIT));
                }
                else if (GameStage.instance.stageType == GameStageType.WorldBoss) {
                    LordUserManager.instance.dungeonClientReward.giveUp = true;
                    this.SendGameResult(false);
                    StartCoroutine(IEFaildMission(MAINSUBTYPE.MENUEXIT));
                } else {
                    LordUserManager.instance.dungeonClientReward.giveUp = true;
                    this.SendGameResult(false);
                    StartCoroutine(IEFaildMission(MAINSUBTYPE.MENUEXIT));
                }
                break;
        }

        // When no lose message was built, the accumulated sub-mission names are used. The wait
        // coroutine sets loseReason again itself when it judges a failure.
        if (false == string.IsNullOrEmpty(loseMessage)) {
            GameStage.instance.loseReason = loseMessage;
        } else {
            GameStage.instance.loseReason = this.resultSubMissonText;
        }
    }

    public void OnVerifySubjectMission() {
        if (this._subMissionList == null) {
            return;
        }
    }


    /// <summary>
    /// Calls CreateContentsSuccess on each sub mission, appends non-empty names and flags any
    /// mission that did not succeed, then releases both lists. It returns NONE with no list, FAIL
    /// if any mission failed, and SUCCESS otherwise, including for an empty list. For example,
    /// missions A, B and C with B failed give FAIL and the text "A\nB\nC\n".
    /// </summary>
    private CHALLENGEQUEST CompleteChallengeQuest() {
        if (null == this.subMissionList) {
            return CHALLENGEQUEST.NONE;
        }

        bool bFailSubject = false;
        for (int i = 0; i < this.subMissionList.size; ++i) {
            this.subMissionList[i].CreateContentsSuccess();

            if (string.IsNullOrEmpty(this.subMissionList[i].subMissionName) == false) {
                _resultSubMisson = _resultSubMisson + subMissionList[i].subMissionName + "\n";
            }

            if (false == this.subMissionList[i].isSucceeded) {
                bFailSubject = true;
            }
        }

        // From here on subMissionList is null, so HasSubMissionType, GetHandleTurn and
        // CompletedSucceedSubMission return their empty defaults.
        DestroySubMission();
        if (bFailSubject) {
            return CHALLENGEQUEST.FAIL;
        }
        return CHALLENGEQUEST.SUCCESS;
    }

    /// <summary>
    /// Calls ExternalDestroy on each sub mission but leaves the list itself in place.
    /// </summary>
    public void SetFailSubMission() {
        if (null == this.subMissionList) {
            return;
        }

        for (int i = 0; i < this.subMissionList.size; ++i) {
            subMissionList[i].ExternalDestroy();
        }
    }

    /// <summary>
    /// 서브 미션에서 사용하는 limit turn (미션마다 다름)
    /// </summary>
    public void ChangeLimitTurnForSubMission(int newlimitturn) {
        // Reads the limit from the GameMissionEvent on the same GameObject; this local shadows the
        // mainMission property.
        GameMissionEvent mainMission = this.gameObject.GetComponent<GameMissionEvent>();
        if (mainMission == null) return;
        this._maxLimitTurn = mainMission.GetSubMissionLimitTurn();

        // An invalid value or int.MaxValue leaves _maxLimitTurn at the mission's own limit and
        // does not touch the mission.
        if (Global.IsInvalidValue(newlimitturn) || newlimitturn == int.MaxValue) {
            return;
        }

        _maxLimitTurn = newlimitturn;

        mainMission.SetLimitTurn(newlimitturn);
    }

    /// <summary>
    /// 무한 던전에서 사용하는 limit turn
    /// </summary>
    public void ChangeLimitTurnForInfinityDungeon() {
        // Only infinity dungeons change the limit, and they set it to the dungeon's endTurn.
        DungeonData dungeon = DungeonManager.instance.curDungeon;
        if (GameRule.instance.IsInfinityDungeon(DungeonManager.instance.curDungeon.regionId)) {
            GameMissionEvent mainMission = this.gameObject.GetComponent<GameMissionEvent>();
            if (mainMission == null) return;

            _maxLimitTurn = dungeon.endTurn;
            mainMission.SetLimitTurn(_maxLimitTurn);
        }
    }

    /// <summary>
    /// Waits until BattleManager's battle state ends, then polls once per frame until
    /// IsSubMissionCompleted is true, then judges the sub missions. RecruitScenario goes straight
    /// to success without sending a result. Any failed sub mission sends a loss even though the
    /// main mission succeeded.
    /// </summary>
    private IEnumerator IEStanbySubmissionCompleted(MAINSUBTYPE type) {
        yield return StartCoroutine(BattleManager.instance.CoWaitUntilBattleStateEnds());
        GameConfig.instance.timeScale = 1f;

        // There is no time limit here: the loop ends only when IsSubMissionCompleted returns true.
        while (true) {
            if (IsSubMissionCompleted()) {
                break;
            }

            yield return null;
        }

        CHALLENGEQUEST quest = CompleteChallengeQuest();

        // 시나리오 던전의 경우 클리어시 보상과 패배시 보상이 다르지 않아 게임 결과를 보낼 필요가 없음
        if (DungeonManager.instance.GetCurrentDungeonType() == DungeonType.RecruitScenario) {
            StartCoroutine(IESucessMission());
        } else if (quest == CHALLENGEQUEST.FAIL) {
            this.SendGameResult(false);
            GameStage.instance.loseReason = this.resultSubMissonText;
            StartCoroutine(IEFaildMission());
        } else {
            this.SendGameResult(true);
            StartCoroutine(IESucessMission());
        }
    }

    /// <summary>
    /// Immediate loss path. It sets isCheckAllSubMissionCompleted so that a later main-type success
    /// returns early, sends a loss and uses maindesc as the lose reason. It does not check or set
    /// the _isCheckMssionCompleted latch.
    /// </summary>
    public void CheckInstantlyFailSubMission(MAINSUBTYPE type, MISSIONTYPE submissionType, bool isSuccess, string maindesc) {
        this.isCheckAllSubMissionCompleted = true;

        this.SendGameResult(false);
        GameConfig.instance.timeScale = 1f;
        GameStage.instance.loseReason = maindesc;
        StartCoroutine(IEFaildMission());
    }

    /// <summary>
    /// Removes stage events first. On a win it logs surviving characters; on a loss it turns off
    /// auto play. Then, outside scenario dungeons, it closes the battle GUI, computes the score and
    /// grade, finalizes the reward and trace log, and finally dispatches to the static overload.
    /// </summary>
    private void SendGameResult(bool isWin, bool isCheat = false) {
        GameStage.instance.RemoveEvent();

        if (true == isWin) {
            // 실제로 전투에 참여한 멤버들만 로그에 기록한다.
            foreach (Character player in GameStage.instance.playerCamp) {

                // Null, dropped-out and dead characters are skipped, so only survivors get a trace
                // log entry.
                if (player == null || player.stats == null)
                    continue;

                if (player.DropOut == true) {
                    continue;
                }

                if (player.stats.IsDead() == true) {
                    continue;
                }

                StatChangeTraceLogManager.instance.AddCreatureTraceLog(player, true);
            }
            /// 적캠프도 생존한 멤버에 대하여 전달
            if (GameStage.instance.stageType == GameStageType.Defense) {
                // Only defense stages also log surviving map-object camp members.
                foreach (Character mapObject in GameStage.instance.mapobjCamp) {
                    if (mapObject == null || mapObject.stats == null)
                        continue;

                    if (mapObject.DropOut == true) {
                        continue;
                    }

                    if (mapObject.stats.IsDead() == true) {
                        continue;
                    }

                    StatChangeTraceLogManager.instance.AddCreatureTraceLog(mapObject, true);
                }
            }

            foreach (Character opponent in GameStage.instance.opponentCamp) {
                if (opponent == null || opponent.stats == null)
                    continue;

                if (opponent.DropOut == true) {
                    continue;
                }

                if (opponent.stats.IsDead() == true) {
                    continue;
                }

                StatChangeTraceLogManager.instance.AddCreatureTraceLog(opponent, true);
            }
        } else {
            // 승리가 아닐경우에는 auto를 풀어줌.
            GameConfig.instance.SetAutoPlay(false);
        }

        // 시나리오 던전의 경우 아래 ui처리를 하는 경우 원만히 dummy battle gui가 제거 되지 않아 화면에 블러 처리된 생성물이 남게됨.
        if (false == GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType)) {
            MenuButtonGUI gameMenuGUI = GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI);
            gameMenuGUI.IsDisableExitBattle = true;

            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GameGUI);
            GUIManager.instance.uiGameGUI.EndGame();
        }

        // Must run before the dispatch below, which sends curGrade and totalScore over the
        // network.
        ScoreManager.instance.CalculateFinalScore();
        ScoreManager.instance.CalculateScoreGrade(isWin);

        DungeonClientReward dungeonClientReward = LordUserManager.instance.dungeonClientReward;
        dungeonClientReward.FinalReward(isWin);
        StatChangeTraceLogManager.instance.SetGameEndTime();
        StatChangeTraceLogManager.instance.CheckSendReplayCause();
        SendGameResult(isWin, dungeonClientReward);
    }

    /// <summary>
    /// Routes by stage type to the matching manager; any stage type not listed falls through to the
    /// normal dungeon request at the end.
    /// </summary>
    private static void SendGameResult(bool isWin, DungeonClientReward dungeonClientReward) {
        GameStageType stageType = GameStage.instance.stageType;
        if (stageType == GameStageType.PVP) // pvp
        {
            PVPManager.instance.SendGameResult(isWin);
        }
        else if (stageType == GameStageType.ArcadeDungeon) // 월드 레이드 : 쌍갈래 | 아케이드
        {
            ArcadeDungeonManager.instance.SendGameResult(isWin);
        }
        else if (stageType == GameStageType.DimensionBreak) // 차원의 틈
        {
            DimensionBreakManager.instance.SendGameResult(isWin, dungeonClientReward.giveUp);
        }
        else if (stageType == GameStageType.InfinityDungeon) // 무한 던전
        {
            // Infinity dungeons report how many monsters were killed, taken from the reward's
            // killed-monster list.
            DungeonInfinityManager.instance.SendGameResult(isWin, dungeonClientReward.killedMonstersID.Count);

            if (isWin == false) {
                RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.DungeonFail);
            }
        } else if (stageType == GameStageType.GuildRaidDungeon) {
            if (GuildRaidManager.instance.isPracticeMode) {
                GuildRaidManager.instance.SendGameResultPracticeMode();
            } else {
                GuildRaidManager.instance.SendGameResult();
            }
        } else if (stageType == GameStageType.Defense) {
            DungeonDefenseManager.instance.SendGameResult(DungeonDefenseManager.instance.lastClearedWaveCount);
        }else if (stageType == GameStageType.NightMare) {
            DungeonNightmareManager.instance.SendGameResult(isWin);
        } else if (stageType == GameStageType.WorldBoss) {
            WorldBossRaidManager.instance.SendGameResult(isWin);
        } else if (stageType == GameStageType.TicketDungeon) {
            DungeonTicketManager.instance.SendGameResult(isWin);
        }
        else if(stageType == GameStageType.TowerOfGodEventDungeon) {
            SendTogDungeonResult(isWin, dungeonClientReward);
        }
        else // Normal Dungeon
        {
            int curDungeonId = DungeonManager.instance.curDungeonId;
            int takeLordSkillIndex = LordActiveSkillManager.instance.GetTakeLordSkillWithDungeonID(curDungeonId);
            if (isWin == false) {
                RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.DungeonFail);
            }

            // n★ 클리어 처리
            if (isWin == true && ScoreManager.instance.curGrade == ScoreGradeType.SS &&
                BattleManager.instance != null && BattleManager.instance.isUsedResurrection == true) {

                DungeonClear clearInfo = DungeonManager.instance.GetDungeonClear(curDungeonId);
                if (clearInfo == null || clearInfo.scoreGrade != 1) {
                    ScoreManager.instance.curGrade = ScoreGradeType.S;
                }
            }

            NetworkManager.instance.SendGameResult(LordUserManager.instance.lordUser.dungeonKey, isWin, 15 /*timeline*/,
                                                     curDungeonId, (byte)ScoreManager.instance.curGrade,
                                                     ScoreManager.instance.totalScore,
                                                     dungeonClientReward.killedMonstersID.Count,
                                                     AbusingScoreManager.instance.abusingScore,
                                                     StatChangeTraceLogManager.instance.CompressedTraceLog());
        }
    }

    /// <summary>
    /// Same grading and repeat-stop steps as the normal dungeon branch, but the result goes through
    /// SendTogGameResult.
    /// </summary>
    private static void SendTogDungeonResult(bool isWin, DungeonClientReward dungeonClientReward) {
        int curDungeonId = DungeonManager.instance.curDungeonId;
        int takeLordSkillIndex = LordActiveSkillManager.instance.GetTakeLordSkillWithDungeonID(curDungeonId);
        if (isWin == false) {
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.DungeonFail);
        }

        // n★ 클리어 처리
        if (isWin == true && ScoreManager.instance.curGrade == ScoreGradeType.SS &&
            BattleManager.instance != null && BattleManager.instance.isUsedResurrection == true) {

            DungeonClear clearInfo = DungeonManager.instance.GetDungeonClear(curDungeonId);
            if (clearInfo == null || clearInfo.scoreGrade != 1) {
                ScoreManager.instance.curGrade = ScoreGradeType.S;
            }
        }

        NetworkManager.instance.SendTogGameResult(LordUserManager.instance.lordUser.dungeonKey, isWin, 15 /*timeline*/,
                                                 curDungeonId, (byte)ScoreManager.instance.curGrade,
                                                 ScoreManager.instance.totalScore,
                                                 dungeonClientReward.killedMonstersID.Count,
                                                 AbusingScoreManager.instance.abusingScore,
                                                 StatChangeTraceLogManager.instance.CompressedTraceLog());
    }

    /// <summary>
    /// Runs stage cleanup, waits 0.8 seconds, then triggers the stage's win handling.
    /// </summary>
    private IEnumerator IESucessMission() {
        
        GameStage.instance.PostCleningSuccessMission();
        yield return new WaitForSeconds(0.8f);
        GameStage.instance.GameMissionWin();
    }

    /// <summary>
    /// The default is MAINTYPE; only MENUEXIT selects the stage's menu-exit failure handler.
    /// </summary>
    private IEnumerator IEFaildMission(MAINSUBTYPE type = MAINSUBTYPE.MAINTYPE) {
        GameStage.instance.PostCleaningFailMission();

        yield return new WaitForSeconds(0.8f);

        if (type == MAINSUBTYPE.MENUEXIT) {
            GameStage.instance.GameMissionFailForMenuExit();
        } else {
            GameStage.instance.GameMissionFail();
        }
    }

    /// <summary>
    /// Linear search of the sub missions; returns false when the list is null, which includes the
    /// time after judging.
    /// </summary>
    public bool HasSubMissionType(MISSIONTYPE missionType) {
        if (null == this.subMissionList) {
            return false;
        }

        for (int i = 0; i < this.subMissionList.size; ++i) {
            if (this.subMissionList[i].subMissionType == missionType) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns missionHandleTurn of the first sub mission with a matching type, or -1 when none
    /// matches or the list is null.
    /// </summary>
    public int GetHandleTurn(MISSIONTYPE missionType) {
        if (null == this.subMissionList) {
            return -1;
        }

        for (int i = 0; i < this.subMissionList.size; ++i) {
            if (this.subMissionList[i].subMissionType == missionType) {
                return this.subMissionList[i].missionHandleTurn;
            }
        }
        return -1;
    }

    /// <summary>
    /// Matches substrings in the order shown, so a string containing both "kill" and "defense" adds
    /// a kill mission. Scenario adds a component without setting mainMission, and an unmatched
    /// string adds nothing and returns null.
    /// </summary>
    public GameMissionEvent AddMissionComponent(GameObject go, string mtype) {
        if (mtype.Contains("kill")) {
            mainMission = go.AddComponent<MainMissionKill>() as MainMissionKill;
            return mainMission;
        } else if (mtype.Contains("scenario")) {
            return go.AddComponent<MissionScenario>() as MissionScenario;
        }
        else if(mtype.Contains("guildraid")) {
            mainMission = go.AddComponent<MainMissionGuildRaid>() as MainMissionGuildRaid;
            return mainMission;
        }
        else if (mtype.Contains("defense")) {
            mainMission = go.AddComponent<MainMissionDefense>() as MainMissionDefense;
            return mainMission;
        }
        else if (mtype.Contains("worldboss")) {
            mainMission = go.AddComponent<MainMissionWorldBossRaid>() as MainMissionWorldBossRaid;
            return mainMission;
        }
        return null;
    }

    /// <summary>
    /// Both lists are released and then set to null; each release is null-checked, so repeated
    /// calls do no harm.
    /// </summary>
    private void DestroySubMission() {
        if (null != this.subMissionList) {
            this.subMissionList.Release();
        }

        if (null != subMissionLimitPlayerActionIinfo) {
            subMissionLimitPlayerActionIinfo.Release();
        }

        this._subMissionList = null;
        this.subMissionLimitPlayerActionIinfo = null;
    }

    /// <summary>
    /// True for RecruitScenario, for a null or empty list, or when every sub mission has
    /// isMissionCompleted set. The count starts at size and drops once per completed mission; three
    /// missions with two completed leave 1, so the result is false.
    /// </summary>
    private bool IsSubMissionCompleted() {
        if (DungeonManager.instance.GetCurrentDungeonType() == DungeonType.RecruitScenario) {
            return true;
        }

        if (null == this.subMissionList) {
            return true;
        }

        if (this.subMissionList.size <= 0) {
            return true;
        }
        int matchedCompletedMissionCount = this.subMissionList.size;
        for (int i = 0; i < this.subMissionList.size; ++i)
        {
            if (this.subMissionList[i].isMissionCompleted) {
                matchedCompletedMissionCount--;
            }
        }
        
        if (matchedCompletedMissionCount <= 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 챌린지미션 전체 성공 여부 판정 반환
    /// </summary>
    public SubMissionJudge CompletedSucceedSubMission {
        get {
            // Returns None with no list, Failed at the first mission that did not succeed, and
            // Succeed otherwise, including for an empty list.
            if (null == this.subMissionList) {
                return SubMissionJudge.None;
            }

            for (int i = 0; i < this.subMissionList.size; ++i) {
                if (!this.subMissionList[i].isSucceeded) {
                    return SubMissionJudge.Failed;
                }
            }
            return SubMissionJudge.Succeed;
        }
    }

    /// <summary>
    /// Needs the list created by RegisterChallengeMission first. At three entries, further entries
    /// are dropped without notice.
    /// </summary>
    public void RegisterSubMissionLimitPlayerActionData(SubMissionLimitPlayreActionInfo info) {
        if (subMissionLimitPlayerActionIinfo.size >= 3) {
            return;
        }
        this.subMissionLimitPlayerActionIinfo.Add(info);
    }

    /// <summary>
    /// Returns the first entry whose missionType matches, or null when the list is missing, empty
    /// or has no match.
    /// </summary>
    public SubMissionLimitPlayreActionInfo GetLmitPlayerActionInfoData(MISSIONTYPE missionType) {
        if (null == subMissionLimitPlayerActionIinfo || subMissionLimitPlayerActionIinfo.size <= 0) {
            return null;
        }

        for (int i = 0; i < this.subMissionLimitPlayerActionIinfo.size; ++i) {
            if (subMissionLimitPlayerActionIinfo[i].missionType == missionType) {
                return subMissionLimitPlayerActionIinfo[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Needs mainMission to be set by AddMissionComponent.
    /// </summary>
    public void RemoveMainMissionKillEvent(){
        mainMission.RemoveAllEvent();
    }


}
