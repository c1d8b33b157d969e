/*
 * Drives the defense-mode main mission. Setup subscribes to stage spawn and camp-end-turn events
 * and reads the wave limit, target tag and protect range from the defense stage info. Each
 * qualifying spawned character is counted and gets a death handler. When the last counted target
 * dies, the mission succeeds on the final wave or fails if the player camp is annihilated.
 * Otherwise it marks the wave cleared, waits for the remaining opponents to go and asks the stage
 * for the next wave. Results go to GameMissionManager on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMissionDefense : GameMissionEvent {

    /// <summary>
    /// -1 stands for infinite waves; OnDestroyObject compares currentWave with this value to detect
    /// the final wave.
    /// </summary>
    private int maxWave = -1;

    public override void Setup() {
        currentTurn = 0;
        amenableCount = 0;
        missionMgr = this.gameObject.GetComponent<GameMissionManager>();

        // Removing each handler before adding it keeps a single subscription if Setup runs more
        // than once.
        GameStage.instance.OnRegisterSpawnMemberEvent -= new GameStage.OnRegisterMissionMemberHandler(OnRegOfMember);
        GameStage.instance.OnRegisterSpawnMemberEvent += new GameStage.OnRegisterMissionMemberHandler(OnRegOfMember);
        GameStage.instance.OnCampEndTurnEvent -= new GameStage.OnEndTurnHandler(OnCampEndTurn);
        GameStage.instance.OnCampEndTurnEvent += new GameStage.OnEndTurnHandler(OnCampEndTurn);

        DefenseStageInfo defenseStageInfo = DefenseStageInfoManager.instance.GetDefenseStageInfo(DungeonManager.instance.curDungeonId);
        DungeonData curDungeon = DungeonManager.instance.curDungeon;
        DungeonType dungeonType = (DungeonType)curDungeon.dgType;
        // Dungeon types other than these two leave maxWave unchanged.
        switch (dungeonType) {
            case DungeonType.FiniteWave:
                maxWave = defenseStageInfo.maxStageCount;
                break;
            case DungeonType.InfiniteWave:
                maxWave = -1;
                break;
        }

        switch (mainMisisonType) {
            case MAINMISSONTYPE.DEFENSE:
                DungeonDefenseManager.instance.currentTargetTag = defenseStageInfo.targetTag;
                break;
        }

        // IsConditionRegistCharacter uses this tag to filter targets in KillTargets and
        // KillObjects waves.
        amenableTagName = DungeonDefenseManager.instance.commonBossTag;
        DungeonDefenseManager.instance.currentProtectRange = defenseStageInfo.objectProtectRange;
        DungeonDefenseManager.instance.lastWave = defenseStageInfo.maxStageCount;
    }

    protected override void OnCampEndTurn(GameCampType campType, int turnNo) {
        base.OnCampEndTurn(campType, turnNo);
    }

    protected override void OnEndGame() {
        base.OnEndGame();
    }

    /// <summary>
    /// Polls once per frame until the stage has started, so the wave-completion update is sent only
    /// after the start.
    /// </summary>
    private IEnumerator UpdateWaveCompletionAfterGameStarted(int currentWave) {
       while(GameStage.instance.isStartGame==false) {
            yield return null;
        }
        EventGenerator.instance.UpdateWaveCompletion(currentWave);
    }

    public override void StartGame() {
        StartCoroutine(UpdateWaveCompletionAfterGameStarted(DungeonDefenseManager.instance.currentWave));
    }

    /// <summary>
    /// The Progress guard makes this one-shot; it reports through CheckCompletedMission and then
    /// drops every event subscription.
    /// </summary>
    protected override void SuccessfulMission() {
        if (missionStatus != MissionStatus.Progress)
            return;

        _missionStatus = MissionStatus.Succeeded;
        missionMgr.CheckCompletedMission(this._mainSubType, MISSIONTYPE.NONE, true, missonName);
        RemoveEvent();
    }

    /// <summary>
    /// Reached from OnDestroyObject when the player camp is annihilated; the same Progress guard
    /// limits it to one run.
    /// </summary>
    protected override void UnSuccessfulMission() {
        if (missionStatus != MissionStatus.Progress)
            return;

        _missionStatus = MissionStatus.Succeeded;
        missionMgr.CheckCompletedMission(this._mainSubType, MISSIONTYPE.NONE, true, missonName);
        RemoveEvent();
    }

    /// <summary>
    /// Dropped-out characters are ignored. KillAll counts every monster, KillTargets only tagged
    /// monsters and KillObjects only tagged map objects. Boss monsters get the HUD boss icon, and
    /// other wave types count any character.
    /// </summary>
    private void OnRegOfMember(StageObjectType objetype, Character chr) {
        if (chr.DropOut) {
            return;
        }

        Monster monsterChr = null;
        MapObject mapobject = null;


        switch (DungeonDefenseManager.instance.waveMissionType) {
            case WaveMissionType.KillAll:
                monsterChr = chr as Monster;
                if (monsterChr == null) return;
                if (GameRule.instance.IsDefenseBossMonster((byte)monsterChr.monsterAIType) == true) {
                    chr.assets.hud.EnableBossIcon(true);
                }
                break;
            case WaveMissionType.KillTargets:
                monsterChr = chr as Monster;
                if (monsterChr == null) return;
                if (IsConditionRegistCharacter(chr) == false) return;
                if (GameRule.instance.IsDefenseBossMonster((byte)monsterChr.monsterAIType) == true) {
                    chr.assets.hud.EnableBossIcon(true);
                }
                break;
            case WaveMissionType.KillObjects:
                mapobject = chr as MapObject;
                if (mapobject == null) return;
                if (IsConditionRegistCharacter(chr) == false) return;
                break;
        }

        chr.OnDieEvent += OnDestroyObject;

        // regCount is the number of counted targets still alive; when it reaches zero in
        // OnDestroyObject, the wave ends.
        regCount++;
        if (null == regChrList) {
            regChrList = new List<Character>();
        }
        regChrList.Add(chr);

    }

    private bool IsConditionRegistCharacter(Character character) {
        if (character.gametag.IsContainName(amenableTagName) == true) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unsubscribes the stage events and every registered death handler, zeroes the count and
    /// clears the list before the base cleanup.
    /// </summary>
    protected override void RemoveEvent() {
        GameStage.instance.OnRegisterSpawnMemberEvent -= new GameStage.OnRegisterMissionMemberHandler(OnRegOfMember);
        GameStage.instance.OnCampEndTurnEvent -= new GameStage.OnEndTurnHandler(OnCampEndTurn);
        if (null != regChrList) {
            regCount = 0;
            for (int i = 0; i < regChrList.Count; i++) {
                if (regChrList[i] != null)
                    regChrList[i].OnDieEvent -= OnDestroyObject;
            }
            regChrList.Clear();
        }
        base.RemoveEvent();
    }

    /// <summary>
    /// If the stage destroyed other opponents, waits one second first. Then it polls each frame
    /// until this character is null or dropped out before asking the stage to process the next
    /// wave.
    /// </summary>
    IEnumerator WaitDestroyCompletion(Character chr) {
        GameMapTile tile = null;
        if (chr != null) {
            tile = chr.orgPositionTile;
        }
        if (GameStage.instance.DestroyAllOpponentsExcept(chr)){
            yield return new WaitForSeconds(1.0f);
        }

        while (true) {
            if (chr == null || chr.DropOut == true) {
                break;
            }

            yield return null;
        }

        GameStage.instance.PostProcessWave();
    }

    /// <summary>
    /// Acts only while regCount is above zero; each death moves one from regCount to amenableCount.
    /// With three targets, the third death brings regCount to 0 and ends the wave.
    /// </summary>
    private void OnDestroyObject(Character chr) {
        if (regCount > 0) {
            regCount--;
            amenableCount++;

            chr.OnDieEvent -= OnDestroyObject;

            switch (mainMisisonType) {
                case MAINMISSONTYPE.DEFENSE:
                    if (regCount <= 0) {
                        // 디펜스에서는 DiableInteractionInput으로 막아두지 않기 때문에 
                        // 보스를 잡은 경우 입장을 들어갔다 나와서 maxWave가 두번 넘어올수 있어 체크 필요.
                        if (DungeonDefenseManager.instance.isExitFromMenu) {
                            return;
                        }

                        // Checked before annihilation, so killing the last target on the final
                        // wave counts as success.
                        if (DungeonDefenseManager.instance.currentWave == maxWave) {
                            DungeonDefenseManager.instance.lastClearedWaveCount = maxWave;
                            SuccessfulMission();
                            return;
                        }

                        if (GameStage.instance.playerCamp.IsAnnihilated)
                        {
                            UnSuccessfulMission();
                            return;
                        }

                        // Marks the next wave as being prepared, blocks exiting from the menu and
                        // switches turn control to wait for the wave-completion event before the
                        // coroutine starts.
                        DungeonDefenseManager.instance.isPreparingNextWave = true;
                        MenuButtonGUI gameMenuGUI = GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI);
                        if (gameMenuGUI != null) {
                            gameMenuGUI.IsDisableExitBattle = true;
                        }
                        if (GUIManager.instance != null && GUIManager.instance.uiGameGUI != null) {
                            GUIManager.instance.uiGameGUI.ShowWaveClearEffect();
                        }
                        // GameMissionManager sends this count as the defense stage result.
                        DungeonDefenseManager.instance.lastClearedWaveCount = DungeonDefenseManager.instance.currentWave;
                        GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitWaveCompletionEvent);
                        StartCoroutine(WaitDestroyCompletion(chr));
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// After the base setup, the mission type is forced to DEFENSE and the stage sets up the
    /// current wave.
    /// </summary>
    public override void SetupMissionData(MissionData missionData, MAINSUBTYPE mainType, byte chllangeId) {
        base.SetupMissionData(missionData, mainType, chllangeId);
        mainMisisonType = MAINMISSONTYPE.DEFENSE;

        int currentWave = DungeonDefenseManager.instance.currentWave;
        GameStage.instance.SetupWave(currentWave);
    }

    /// <summary>
    /// Base cleanup runs first, then this class's event and death-handler removal.
    /// </summary>
    public override void RemoveAllEvent() {
        base.RemoveAllEvent();
        RemoveEvent();
    }
}
