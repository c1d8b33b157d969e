/*
 * Sets up and runs a player-side creature that fights in PvP-style stages under a PlayerAI. Init
 * fills its data, skills and AI, and PostStartGame then adds stage-specific passives or restores
 * carried-over HP and MP. Each turn, StartTurn queues camera and action states and registers the
 * action buttons, which EndTurn unregisters. The cooperative-play methods check eligibility,
 * target and range, and queue a delay followed by a CoopOffenseState. When that state exits, the
 * creature is marked Finished, which blocks further cooperative play until ResetMemberTurn clears
 * the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPMonster : Monster {
    #region Member Variables
    #endregion

    #region Properties
    /// <summary>
    /// Becomes None in ResetMemberTurn and Finished when a cooperative state exits;
    /// CanCooperativePlay refuses while it is Finished, so a member joins at most one cooperative
    /// play between resets.
    /// </summary>
    private CoopPlayStateType coopPlayState { get; set; }
    #endregion

    #region Methods
    /// <summary>
    /// After base.Init, stats and assets are rebuilt for this creature, and mdata is cleared. The
    /// data source is the inventory creature when one is given, and a fresh container built from
    /// chardata otherwise; instanceID is only set in the inventory case.
    /// </summary>
    public void Init(InventoryCreatureData inventoryCreature, CreatureData chardata) {
        base.Init(chardata);
        this.monsterAIType = MonsterType.PVP;
        this.mdata = null;
        this.stats = new StatContainer(this);
        this.assets = new CharacterAsset(this);

        if (inventoryCreature != null) {
            this.data = inventoryCreature;
            this.instanceID = inventoryCreature.instanceId;
        } else {
            this.data = new CreatureDataContainer(null, chardata, LordType.Monster, null);
        }

        // Five skill slots are read by index from the data; slot 0 becomes skills[0], which the
        // cooperative range check later uses.
        for (int i = 0; i < 5; ++i) {
            skills.AddSkill(this.data.skillId(i));
        }

        // Equipment extra passives are skipped in DimensionBreak. There, overlapped skill data is
        // dropped for inventory-backed creatures, keyed by instanceId.
        if (GameStage.instance.stageType != GameStageType.DimensionBreak) {
            CreatureDataContainer crtData = data as CreatureDataContainer;
            if (crtData != null) {
                List<int> skillIds = crtData.GetEquipmentExtraSkillIds();
                foreach (int skillId in skillIds) {
                    skills.AddPassiveSkill(skillId, SkillFromType.Equipment);
                }
            }
        }

        if (GameStage.instance.stageType == GameStageType.DimensionBreak) {
            InventoryCreatureData crtData = data as InventoryCreatureData;
            if (crtData != null) {
                SkillDataOverlappedManager.RemoveData(crtData.instanceId);
            }
        }

        // These run after all skills are added, so skill lengths, AI and immunities see the
        // complete skill set.
        this.InitSkillLenth();
        this.InitAI();
        this.InitImmuneData();
    }

    protected override void Awake() {
        // Marks the creature as the Player character type.
        characterType = CharacterType.Player;
    }

    /// <summary>
    /// In PVP and ArcadeDungeon, this applies the defense stance passive, then any arcade rule
    /// buffs, then the dungeon buff passives for the Monster side of the current dungeon. In
    /// DimensionBreak, it adds the consecutive-win buff unless the id is -1, and restores saved HP
    /// and MP.
    /// </summary>
    public override void PostStartGame() {
        if (GameStage.instance.stageType == GameStageType.PVP ||
            GameStage.instance.stageType == GameStageType.ArcadeDungeon) {
            skills.ApplyDefenseStancePassiveSkill();

            if (GameStage.instance.stageType == GameStageType.ArcadeDungeon) {
                List<int> backrupSkillList = ArcadeDungeonManager.instance.GetRuleBuffPassives();
                for (int i = 0; i < backrupSkillList.Count; i++) {
                    skills.AddAndApplyArcadeDungeonPassiveSkill(backrupSkillList[i]);
                }
            }

            List<int> passiveSkillIds = PVPManager.instance.GetDungeonBuffPassiveSkillIdList(CharacterType.Monster, DungeonManager.instance.curDungeonId);

            for (int i = 0; i < passiveSkillIds.Count; i++) {
                skills.AddAndApplyDungeonPassiveSkill(passiveSkillIds[i]);
            }
        } else if (GameStage.instance.stageType == GameStageType.DimensionBreak) {
            int passiveSkillId = DimensionBreakManager.instance.myDimensionBreakInfo.GetConsecutiveBuffPassiveSkillId(CharacterType.Monster);
            if (passiveSkillId != -1) {
                skills.AddAndApplyDungeonPassiveSkill(passiveSkillId);
            }

            var creatureData = data as InventoryCreatureData;
            // A dimensionHp of -1 means nothing was saved. Otherwise HP is clamped to maxHp: with
            // maxHp 1000, a saved 1200 gives 1000 and a saved 400 gives 400. MP is clamped the
            // same way.
            if (creatureData != null && creatureData.dimensionHp != -1) {
                int hp = Mathf.Min(stats.maxHp, creatureData.dimensionHp);
                // The cause is recorded before hp is assigned, so the change is attributed to the
                // environment on the current turn.
                stats.hpChangeSet.SetLastChangeCause(GameStage.instance.currentTurnNo, this, StatChangeCauseKind.Environment, hp);
                stats.hp = hp;
                stats.mp = Mathf.Min(stats.maxMp, creatureData.dimensionMp);
            }
        }
    }

    protected override void InitAI() {
        switch (monsterAIType) {
            case MonsterType.PVP:
                ai = mai = new PlayerAI(this, true);	// a PvP player AI
                break;
        }
    }

    public override void StartTurn() {
        // Death is checked again after the class start-turn step, because that step can leave the
        // creature dead.
        if (stats.IsDead()) {
            return;
        }

        CharacterClass_StartTurn();

        if (stats.IsDead()) {
            return;
        }

        // A creature that cannot act skips the turn, which also applies its defense stance
        // passive.
        if (!IsActable()) {
            SkipTurn();
            return;
        }

        this.RemarkAdvantageDisAdvantageTiles();

        // The camera move is queued before any action state, so it plays first.
        states.PushToBack<CameraMoveState>();

        // When a start-turn timing skill is cast, StartActionState is not queued here.
        if (!CastStartTurnTimingSkill()) {
            states.PushToBack<StartActionState>();
        }

        GUIManager.instance.uiGameGUI.StartTurn();
        GUIManager.instance.uibattleInfo.UpdateBattleInfo(this);

        RefreshSkillInfoInTile();
        // Paired with UnRegisterActionButton in EndTurn.
        RegisterActionButton();
    }

    public override void ResumeStartTurn() {
        base.ResumeStartTurn();
    }

    public override void ResetMemberTurn() {
        base.ResetMemberTurn();
        coopPlayState = CoopPlayStateType.None;
    }

    public override void EndTurn() {
        base.EndTurn();

        UnRegisterActionButton();
    }

    protected override void RegisterActionButton() {
        var gui = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        gui.StartTurn(this);
        gui.InitButtonState();
    }

    protected override void UnRegisterActionButton() {
        var gui = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        gui.EndTurn(this);
    }

    public override bool IsActable() {
        return CharacterClass_IsActable();
    }

    public override void SkipTurn(bool immediately = true, bool unSetMark = true) {
        skills.ApplyDefenseStancePassiveSkill();
        base.SkipTurn(immediately, unSetMark);
    }

    public override void CallDieHandler() {
        // In the three versus-style stages, the VS info panel shows this creature as out of action
        // and receives the next turn character's instance id.
        base.CallDieHandler();
        if (GameStage.instance.stageType == GameStageType.PVP ||
            GameStage.instance.stageType == GameStageType.DimensionBreak ||
            GameStage.instance.stageType == GameStageType.ArcadeDungeon
        ) {
            var pvpVsInfoGui = GUIManager.instance.GetWindow(WindowType.PVPVSInfoGUI) as PVPVSInfoGUI;
            if (pvpVsInfoGui != null) {
                pvpVsInfoGui.UpdateCreatureIconAsOutOfAction(instanceID, GameStage.instance.GetNextTurnCharacterInstanceId());
            }
        }
    }

    public override CoopPlayType GetCooperativePlayType(Character coopHost, Character coopTarget) {
        // Returns the data's cooperative type only when this creature may join, the target is
        // valid, and the target is in range; otherwise it returns None.
        if (data.coopPlayType == CoopPlayType.None) {
            return CoopPlayType.None;
        }

        if (!CanCooperativePlay(data.coopPlayType)) {
            return CoopPlayType.None;
        }

        if (!AreCoopMemberAndTargetInValidRange(data.coopPlayType, coopHost, coopTarget)) {
            return CoopPlayType.None;
        }

        return data.coopPlayType;
    }

    private bool CanCooperativePlay(CoopPlayType coopPlayType) {
        if (data.coopPlayType != coopPlayType) {
            return false;
        }

        if (coopPlayState == CoopPlayStateType.Finished) {
            return false;
        }

        // Cooperative play needs the creature to be at turn start and free of all seven listed
        // disabling effects.
        if (!this.IsStartTurn() ||
            this.effects.HasTakableEffect(SkillEffectType.Stun) ||
            this.effects.HasTakableEffect(SkillEffectType.Groggy) ||
            this.effects.HasTakableEffect(SkillEffectType.Sleep) ||
            this.effects.HasTakableEffect(SkillEffectType.Petrifaction) ||
            this.effects.HasTakableEffect(SkillEffectType.Confusion) ||
            this.effects.HasTakableEffect(SkillEffectType.ForceFurious) ||
            this.effects.HasTakableEffect(SkillEffectType.OutOfReach)) {
            return false;
        }

        return true;
    }

    private bool AreCoopMemberAndTargetInValidRange(CoopPlayType coopPlayType, Character coopHost, Character coopTarget) {
        // The target must be a Player that is alive, not about to die and not dropped out.
        if (!(coopTarget is Player)) {
            return false;
        }

        if (coopTarget == null || coopTarget.stats.IsDead() || coopTarget.stats.IsGonnaDie()) {
            return false;
        }

        if (coopTarget.DropOut) {
            return false;
        }

        // For both Offence and Defence, the check is whether the first skill can reach the
        // target's tile; any other type yields false.
        var coopSkill = skills[0];

        switch (coopPlayType) {
            case CoopPlayType.Offence:
                return (coopSkill.IsCastableRange(coopTarget.assets.tile) &&
                        coopSkill.IsCastableRange(coopTarget.assets.tile));
            case CoopPlayType.Defence:
                return (coopSkill.IsCastableRange(coopTarget.assets.tile) ||
                        coopSkill.IsCastableRange(coopTarget.assets.tile));
        }

        return false;
    }

    /// <summary>
    /// On success, this queues a movement-phase delay and then CoopOffenseState with the host, and
    /// returns true; it returns false without queueing anything if any check fails.
    /// </summary>
    public override bool CooperativeOffensePlayWith(Character coopHost, Character coopTarget, GameState.OnExitHandler exitHandler) {
        if (coopHost == null || coopTarget == null) {
            return false;
        }

        if (coopHost.DropOut || coopTarget.DropOut) {
            return false;
        }

        if (!CanCooperativePlay(CoopPlayType.Offence)) {
            return false;
        }

        if (!AreCoopMemberAndTargetInValidRange(CoopPlayType.Offence, coopHost, coopTarget)) {
            return false;
        }

        float delayBeforeMoving = 0f;
        delayBeforeMoving += Character.completeMovingPhaseDelay;
        states.PushToBack<DelayState>(delayBeforeMoving);
        // The wrapper marks cooperative play finished and queues IdleState before passing control
        // to the caller's handler, if there is one.
        GameState.OnExitHandler onExit = (GameState exitedState) => {
            OnExitCoopState(exitedState);
            if (exitHandler != null) {
                exitHandler(exitedState);
            }
        };
        states.PushToBack<CoopOffenseState>(onExit, coopHost);

        return true;
    }

    private void OnExitCoopState(GameState exitedState) {
        // Stays Finished until ResetMemberTurn, so CanCooperativePlay refuses another cooperative
        // play before then.
        coopPlayState = CoopPlayStateType.Finished;
        states.PushToBack<IdleState>();
    }

    protected override void RemoveAllEvents() {
        base.RemoveAllEvents();
    }
    #endregion
}
