/*
 * A player-controlled battle unit built on Character. Init sets up its stats, assets, data and
 * five skill slots, then picks an AI by stage type. Each turn it queues game states (camera move,
 * start action, delays, cooperative offense) on its state queue. StartTurn decides whether the AI
 * drives the turn, from auto-play or an abnormal effect, and RegisterActionButton hooks the move,
 * cast and end-turn button handlers only when it does not; those handlers move currentAction
 * between Move, TargetOn and Cast and redraw the tile marks. Turn end, skipping and death unhook
 * those handlers, apply defense-stance passives and heals, and run sub-mission checks that can
 * block an action or show a warning once.
 */
using System;

using UnityEngine;

public class Player : Character
{
    public const float DelayForAI = 0.5f;


    /// <summary>
    /// Makes CompleteMovingPhase run its end-turn delay at most once per turn; StartTurn resets it
    /// to false.
    /// </summary>
    bool doesCompleteMovingPhase = false;
    bool isOpponentIcon;
    /// <summary>
    /// Back-turn flag and its counter, read and counted down by PreservationlordSystem at the start
    /// of each turn.
    /// </summary>
    bool _isBackTurn;
    byte _elapsedTurnCount;
    bool isSummondeAutoPlay;
    /// <summary>
    /// Holds the same object as the inherited ai field, typed as PlayerAI; InitAI assigns both in
    /// one statement.
    /// </summary>
    PlayerAI pai;
    /// <summary>
    /// Read by StartTurn and InitActionPhaseStartTurn to let the AI act instead of waiting for
    /// buttons; set it through SetAutoPlay so a turn already waiting for input is handed to the AI
    /// at once.
    /// </summary>
    public bool isAutoPlay;

    public override Camp opponentCamp { get { return GameStage.instance.opponentCamp; } }
    
    /// <summary>
    /// Set to Finished when a cooperative offense ends and back to None by ResetMemberTurn;
    /// CanCooperativePlay refuses while it is Finished, so the unit joins one cooperative attack
    /// between resets.
    /// </summary>
    CoopPlayStateType coopPlayState { get; set; }

    public override bool IsControllable()
    {
        return true;
    }

    /// <summary>
    /// Only players count as allies, whatever else rhs is.
    /// </summary>
    public override bool IsAlly(Character rhs)
    {
        return rhs is Player;
    }

    /// <summary>
    /// Monsters are always opponents, but a map object is one only if it also reports this unit as
    /// its opponent.
    /// </summary>
    public override bool IsOpponent(Character rhs)
    {
        return rhs is Monster || (rhs is MapObject && rhs.IsOpponent(this));
    }

    /// <summary>
    /// Tiles already marked as ally-castable or ally-affected keep that marker; any other tile is
    /// first cleared to None and then given the selected marker.
    /// </summary>
    public void SetTileColorWhenSelected()
    {
        if (assets.tile.attribute == TileAttribute.CastableTileWithAlly ||
            assets.tile.attribute == TileAttribute.AffectedTileWithAlly)
            return;

        assets.tile.SetAttribute(TileAttribute.None, false);
        assets.tile.SetAttribute(TileAttribute.SelectedObject, true);
    }

    public bool isBackTurn
    {
        get
        {
            return _isBackTurn;
        }

        set
        {
            this._isBackTurn = value;
        }
    }

    public byte elapsedTurnCount
    {
        get
        {
            return _elapsedTurnCount;
        }
        
        set
        {
            this._elapsedTurnCount = value;
        }
    }

    /// <summary>
    /// isRunningAI turns repeat calls into no-ops; StartTurn sets it again each turn. Before the AI
    /// starts, the action in progress is dropped and the position and advantage tiles are
    /// re-marked, so the AI works from a fresh board view, and StartActionState runs at once rather
    /// than being queued.
    /// </summary>
    public void RunAI()
    {
        if (isRunningAI)
            return;

        isRunningAI = true;
        ProcessActionNone();
        RemarkCurrentPosition();
        RemarkAdvantageDisAdvantageTiles();
        states.ExecuteState<StartActionState>();
    }

    /// <summary>
    /// Turning auto-play on starts the AI right away only when no character is mid-action and this
    /// unit sits in HandleInputState, after clearing the assigned skill index to -1. Turning it off
    /// takes effect from the next StartTurn.
    /// </summary>
    public void SetAutoPlay(bool value)
    {
        this.isAutoPlay = value;

        if (isAutoPlay)
        {
            if (BattleManager.instance.IsCharacaterAction()) return;

            if (states.IsEqualState<HandleInputState>())
            {
                BattleManager.instance.SetAssigendSkillIndex(-1);
                RunAI();
            }
        }
    }

    /// <summary>
    /// Raised by OnNotUseSkillDefault when the current skill is not the default one.
    /// </summary>
    public event OnSkillUseHandler OnSkillUseEvent;
    public delegate void OnSkillUseHandler();

    /// <summary>
    /// The order matters: base init, then new stats and assets, then data, because the skill ids
    /// are read from data. Without an inventory entry, a fresh container with no lord type is built
    /// and instanceID is not assigned here.
    /// </summary>
    public void Init(InventoryCreatureData inventoryCreature, CreatureData chardata)
    {
        base.Init(chardata);

        stats = new StatContainer(this);
        assets = new CharacterAsset(this);
        if (inventoryCreature != null)
        {
            data = inventoryCreature;
            instanceID = inventoryCreature.instanceId;
        }
        else
            data = new CreatureDataContainer(null, chardata, LordType.None); 

        // Always fills five skill slots, indices 0 to 4; slot 0 is the skill
        // AreCoopMemberAndTargetInValidRange uses to judge range.
        for (int i = 0; i < 5; ++i)
            skills.AddSkill(data.skillId(i));


        // Extra passives from equipment are only read when data is a CreatureDataContainer; other
        // data types skip this step.
        var dataContainer = data as CreatureDataContainer;
        if (dataContainer != null)
        {
            var equipmentExtraSkillIds = dataContainer.GetEquipmentExtraSkillIds();
            foreach (var id in equipmentExtraSkillIds)
                skills.AddPassiveSkill(id, SkillFromType.Equipment);
        }

        // Skill lengths, AI and immunity are initialized only after every skill has been added.
        InitSkillLenth();
        InitAI();
        InitImmuneData();
    }

    /// <summary>
    /// Marks the unit as summoned auto-play and sets both stats.level and data.level to the average
    /// level of the other player-camp members.
    /// </summary>
    public void InitSummonedPlayer()
    {
        isSummondeAutoPlay = true;
        int summonLv = 0;
        foreach (var alliance in GameStage.instance.playerCamp)
        {
            if (alliance != this)
                summonLv += alliance.stats.level;
        }
        // Both the sum and the divisor leave this unit out, so three allies at levels 10, 20 and
        // 30 give 60 / 3 = 20; with no other unit the level is 0.
        summonLv /= Mathf.Max(1, GameStage.instance.playerCamp.Count - 1);
        stats.level = summonLv;
        data.level = summonLv;
    }


    protected override void Awake()
    {
        characterType = CharacterType.Player;
    }
    /// <summary>
    /// Adds stage-specific passives once the game has started. PVP and arcade apply the defense
    /// stance plus each dungeon buff listed for players in the current dungeon. Dimension break
    /// applies one streak buff unless its id is -1 and restores the saved HP and MP. Infinity
    /// dungeons add a passive only for mirror dungeons. Every stage then gets the common dungeon
    /// passives for this character type.
    /// </summary>
    public override void PostStartGame()
    {
        if( GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.ArcadeDungeon ) {
            skills.ApplyDefenseStancePassiveSkill();
            var dungeonBuffPassiveSkillIdList = PVPManager.instance.GetDungeonBuffPassiveSkillIdList(CharacterType.Player, DungeonManager.instance.curDungeonId);
            for( int i = 0; i < dungeonBuffPassiveSkillIdList.Count; ++i) {
                skills.AddAndApplyDungeonPassiveSkill( dungeonBuffPassiveSkillIdList[i]);
            }

        } else if( GameStage.instance.stageType == GameStageType.DimensionBreak ) {
            int dungeonBuffPassiveSkillId = DimensionBreakManager.instance.myDimensionBreakInfo.GetConsecutiveBuffPassiveSkillId( CharacterType.Player );
            if( dungeonBuffPassiveSkillId != -1 ) {
                skills.AddAndApplyDungeonPassiveSkill( dungeonBuffPassiveSkillId );
            }

            InventoryCreatureData invenCreatureData = this.data as InventoryCreatureData;
            // A dimensionHp of -1 means nothing was saved. Saved values are clamped to the current
            // maximum, so a saved 1200 HP with maxHp 1000 gives 1000. The change cause is set
            // before hp is written, so it is already in place when the hp setter runs.
            if( invenCreatureData != null && invenCreatureData.dimensionHp!= -1 ) {
                // 차원전투던전에서 저장된 hp, mp 로 세팅함
                var newHp = Mathf.Min(this.stats.maxHp, invenCreatureData.dimensionHp);
                this.stats.hpChangeSet.SetLastChangeCause(GameStage.instance.currentTurnNo, this, StatChangeCauseKind.DimensionBreak, newHp, 0, 0);
                this.stats.hp = newHp;
                this.stats.mp = Mathf.Min(this.stats.maxMp, invenCreatureData.dimensionMp);
            }
        }
        else if( GameStage.instance.stageType == GameStageType.InfinityDungeon )
        {
            if (GameRule.instance.IsMirrorDungeon(DungeonManager.instance.curDungeonId)) skills.AddAndApplyDungeonPassiveSkill(11534600);
        }

        ApplyDungeonPassiveSkill(characterType);
    }

    protected override void InitActionPhaseStartTurn()
    {
        // AI-driven turns (auto-play or an abnormal state) start in the Move phase; manual turns
        // start in None until the player picks an action.
        currentAction = isAutoPlay || effects.IsAbnormalState ? ActionPhase.Move : ActionPhase.None;
    }

    public override void StartTurn()
    {
        // Death is checked both before and after base.StartTurn, because start-of-turn processing
        // can kill the unit; a dead unit queues no states.
        if (this.stats.IsDead()) return;

        base.StartTurn();

        if (this.stats.IsDead()) return;

        doesCompleteMovingPhase = false;
        PreservationlordSystem();

        // The same condition as InitActionPhaseStartTurn, so the action phase and the AI flag
        // agree for this turn.
        if (isAutoPlay || effects.IsAbnormalState)
            isRunningAI = true;
        else
            isRunningAI = false;

        // A unit that is inactive, provoked, in darkness illusion or unable to attack skips
        // advantage-tile marking and start-turn timing skills, and goes straight to
        // StartActionState after the camera move. Otherwise a start-turn timing skill that fires
        // takes the place of the StartActionState push.
        if (effects.HasTakableEffect(SkillEffectType.InactiveState) ||
            effects.HasTakableEffect(SkillEffectType.ProvokeState) ||
            effects.HasTakableEffect(SkillEffectType.DarknessIllusion) ||
            effects.IsNoAttack
            )
        {
            states.PushToBack<CameraMoveState>(); 
            states.PushToBack<StartActionState>(); 
        }
        else
        {
            RemarkAdvantageDisAdvantageTiles();
            states.PushToBack<CameraMoveState>();

            if (!CastStartTurnTimingSkill()) {
                states.PushToBack<StartActionState>();
            }
        }

        GUIManager.instance.uiGameGUI.StartTurn();

        GUIManager.instance.uibattleInfo.UpdateBattleInfo(this);

        RefreshSkillInfoInTile();
        this.RegisterActionButton();
        
        // When no mercenary is in use, a tag-out event is raised at each player turn start.
        if (!BattleManager.instance.tagManager.isUsingMercenaryCharacter)
            EventGenerator.instance.TagEvent(TagEventType.MercenaryCharacterTagOut);
    }

    /// <summary>
    /// Picks up a turn interrupted by a lord skill. It resets the auto-play AI state when the AI is
    /// a CharactersAI, refreshes the marks and the GUI, and runs StartActionState immediately
    /// instead of queuing it.
    /// </summary>
    public override void ResumeStartTurn()
    {
        base.ResumeStartTurn();

        CharactersAI charactersAI = this.ai as CharactersAI;
        if (charactersAI != null)
        {
            charactersAI.InitAiStateAfterLordSkillOnAutoPlay();
        }

        RemarkCurrentPosition();
        RefreshSkillInfoInTile();
        GUIManager.instance.uiGameGUI.ResumeStartTurn();
        states.ExecuteState<StartActionState>();
    }

    public override void ResetMemberTurn()
    {
        base.ResetMemberTurn();
        // Lets the unit take part in cooperative play again in the new round.
        coopPlayState = CoopPlayStateType.None;
    }

    /// <summary>
    /// After base end-of-turn work, the handling of a tagged-in mercenary is delegated to the tag
    /// manager.
    /// </summary>
    public override void EndTurn()
    {
        base.EndTurn();

        this.HideIconInMonsterRange();

        if (BattleManager.instance.tagManager.isUsingMercenaryCharacter)
            BattleManager.instance.tagManager.HandleMercenaryCharacterEndTurn(this);



        // The last-monster lord skill and last-boss warnings are checked only at the end of manual
        // turns.
        if (!isRunningAI)
        {
            IsLimitActionBySubMission(MISSIONTYPE.LORDSKILL_LASTMONSTER);
            IsLimitActionBySubMission(MISSIONTYPE.KILL_LAST_BOSS_MONSTER);
        }
    }

    /// <summary>
    /// On manual turns ClearAllEvents runs before the three subscriptions, so handlers do not pile
    /// up over turns. AI turns leave the buttons without these handlers, but the button state is
    /// still initialized.
    /// </summary>
    protected override void RegisterActionButton()
    {
        ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        actionButtonGUI.StartTurn(this);
        if (!isRunningAI)
        {
			actionButtonGUI.ClearAllEvents();
            actionButtonGUI.OnMoveButtonPressedEvent += OnGUIMoveButtonPressed;
            actionButtonGUI.OnCastButtonPressedEvent += OnGUICastButtonPressed;
            actionButtonGUI.OnEndTurnPressedEvent += OnGUIEndTurnPressed;
        }
        actionButtonGUI.InitButtonState();
    }

    /// <summary>
    /// Skips everything if the window is missing; otherwise it unhooks the three handlers before
    /// telling the GUI the turn ended.
    /// </summary>
    protected override void UnRegisterActionButton()
    {
        ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        if (actionButtonGUI != null)
        {
            actionButtonGUI.OnMoveButtonPressedEvent -= OnGUIMoveButtonPressed;
            actionButtonGUI.OnCastButtonPressedEvent -= OnGUICastButtonPressed;
            actionButtonGUI.OnEndTurnPressedEvent -= OnGUIEndTurnPressed;

            actionButtonGUI.EndTurn(this);
        }
    }

    public override void StartAction()
    {
        base.StartAction();

        // A unit killed during base.StartAction gets no selection marker on its tile.
        if (this.stats.IsDead()) return;

        SetTileColorWhenSelected();
    }

    public override void OnExitState(GameState exitedState)
    {
        base.OnExitState(exitedState);
    }

    /// <summary>
    /// While isBackTurn is set, each started turn lowers _elapsedTurnCount by one and clears the
    /// flag once it reaches 0; a count of 2 clears it on the second turn.
    /// </summary>
    void PreservationlordSystem()
    {
        if (!isBackTurn)
        {
            return;
        }
        _elapsedTurnCount--;

        if (_elapsedTurnCount <= 0)
            this.isBackTurn = false;
    }

    public override bool HandleInput(GameMapTile inputTile)
    {
        bool result = base.HandleInput(inputTile);
        // A null tile is a tap on empty space; the base result is still returned unchanged after
        // HandleEmptyInput.
        if( inputTile == null )
        {
            HandleEmptyInput();
        }

        return result;
    }
    public override void OnNotUseSkillDefault()
    {
        // The event fires only for a non-default skill, and only if something is subscribed.
        if (skills.IsCurrentSkillDefault)
            return;
        if (OnSkillUseEvent != null)
            OnSkillUseEvent();
    }
    /// <summary>
    /// Returns true only when a reserved skill actually fires. It needs a reservation, a lord gauge
    /// of at least 15 and the lord skill window open. The stage type then picks the manager whose
    /// selected skill runs: guild skills in guild raids, crystal skills against the world boss,
    /// lord active skills elsewhere. On success the matching GUI reservation is cancelled; an
    /// invalid selected id or a failed Action returns false and leaves the reservation in place.
    /// </summary>
    public bool ExecuteReservedLordSkill()
    {
        if( BattleManager.instance.isReserveLordSkill == false ) {
            return false;
        }

        if (LordUserManager.instance.lordData.lordGauge < 15)
        {
            return false;
        }

        LordSkillGUI lordSkillGUI = GUIManager.instance.GetWindow(WindowType.LordSkillGUI) as LordSkillGUI;
        if (lordSkillGUI == null) {
            return false;
        }

        if (!lordSkillGUI.isOpened) {
            return false;
        }

        if( GameStage.instance.stageType == GameStageType.GuildRaidDungeon ) {
            int selectedBattleSkillID = GuildSkillManager.instance.selectedBattleSkillID;
            if( Global.IsInvalidValue( selectedBattleSkillID ) ) {
                return false;
            }

            if( GuildSkillManager.instance.Action( selectedBattleSkillID ) ) {
                lordSkillGUI.CancelReservedLordSkill();
                return true;
            }
        }
        else if( GameStage.instance.stageType == GameStageType.WorldBoss ) {
            int selectedBattleSkillID = CrystalSkillManager.instance.selectedBattleSkillID;
            if( Global.IsInvalidValue( selectedBattleSkillID ) ) {
                return false;
            }

            if( CrystalSkillManager.instance.Action( selectedBattleSkillID ) ) {
                CrystalSkillGUI crystalSkillGUI = GUIManager.instance.GetWindow(WindowType.CrystalSkillGUI) as CrystalSkillGUI;
                if( crystalSkillGUI != null ) {
                    crystalSkillGUI.CancelReservedCrystalSkill();
                }

                return true;
            }
        }
        else {
            int selectedBattleSkillID = LordActiveSkillManager.instance.selectedBattleSkillID;
            if( Global.IsInvalidValue( selectedBattleSkillID ) ) {
                return false;
            }

            if( LordActiveSkillManager.instance.Action( selectedBattleSkillID ) ) {
                lordSkillGUI.CancelReservedLordSkill();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the unit's own coop type only when it is set, the unit is free to join and the
    /// target is in range; any failed check gives None.
    /// </summary>
    public override CoopPlayType GetCooperativePlayType(Character coopHost, Character coopTarget)
    {
        if (data.coopPlayType == CoopPlayType.None)
            return CoopPlayType.None;

        if (!CanCooperativePlay(data.coopPlayType))
            return CoopPlayType.None;

        if (!AreCoopMemberAndTargetInValidRange(data.coopPlayType, coopHost, coopTarget))
            return CoopPlayType.None;

        return data.coopPlayType;
    }

    /// <summary>
    /// Refuses in these cases: the requested type differs from the unit's own; the unit already
    /// finished a coop action since ResetMemberTurn; its turn has not started; or it carries any
    /// listed takable effect (no move, inactive, stop, rage, darkness illusion, provoke, confused
    /// skill).
    /// </summary>
    private bool CanCooperativePlay(CoopPlayType coopPlayType)
    {
        if (data.coopPlayType != coopPlayType ||
            coopPlayState == CoopPlayStateType.Finished ||
            !IsStartTurn() ||
            effects.HasTakableEffect(SkillEffectType.NoMove) ||
            effects.HasTakableEffect(SkillEffectType.InactiveState) ||
            effects.HasTakableEffect(SkillEffectType.StopState) ||
            effects.HasTakableEffect(SkillEffectType.Rage) ||
            effects.HasTakableEffect(SkillEffectType.DarknessIllusion) ||
            effects.HasTakableEffect(SkillEffectType.ProvokeState) ||
            effects.HasTakableEffect(SkillEffectType.ConfusedSkill))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only a monster or map object qualifies, and it must be alive, not about to die and not
    /// dropped out.
    /// </summary>
    private bool AreCoopMemberAndTargetInValidRange(CoopPlayType coopPlayType, Character coopHost, Character coopTarget)
    {
        if (!(coopTarget is Monster) && !(coopTarget is MapObject))
            return false;

        if (coopTarget == null || coopTarget.stats.IsDead() || coopTarget.stats.IsGonnaDie())
            return false;
        
        if (coopTarget.DropOut)
            return false;

        // Range is judged with skill slot 0 against the target's tile; a coop type other than
        // Offence or Defence gives false.
        var skill = skills[0];
        if (coopPlayType == CoopPlayType.Offence)
        {
            return skill.IsCastableRange(coopTarget.assets.tile) &&
                skill.IsCastableRange(coopTarget.assets.tile);
        }
        else if (coopPlayType == CoopPlayType.Defence)
        {
            return skill.IsCastableRange(coopTarget.assets.tile) ||
                skill.IsCastableRange(coopTarget.assets.tile);
        }
        return false;
    }

    /// <summary>
    /// On success it queues a delay of completeMovingPhaseDelay, followed by CoopOffenseState led
    /// by coopHost. When that state exits, coop is marked Finished and IdleState is queued before
    /// the caller's exitHandler runs.
    /// </summary>
    public override bool CooperativeOffensePlayWith(Character coopHost, Character coopTarget, GameState.OnExitHandler exitHandler)
    {
        if (coopHost == null || coopTarget == null)
            return false;
        if (coopHost.DropOut || coopTarget.DropOut)
            return false;

        if (!CanCooperativePlay(CoopPlayType.Offence))
            return false;

        if (!AreCoopMemberAndTargetInValidRange(CoopPlayType.Offence, coopHost, coopTarget))
            return false;

        states.PushToBack<DelayState>(0 + Character.completeMovingPhaseDelay);
        states.PushToBack<CoopOffenseState>((GameState exitedState) =>
        {
            OnExitCoopState(exitedState);
            if (exitHandler != null)
                exitHandler(exitedState);
        }, coopHost);
        return true;
    }

    void OnExitCoopState(GameState exitedState)
    {
        coopPlayState = CoopPlayStateType.Finished;
        states.PushToBack<IdleState>();
    }

    /// <summary>
    /// Base runs on every call, but the delay below runs once per turn. A pending endTurnDelay runs
    /// at once when the end-turn button triggered this, and is otherwise queued after the current
    /// states. It is then moved into completeMovingPhaseDelay and cleared: endTurnDelay 0.3 becomes
    /// completeMovingPhaseDelay 0.3 and endTurnDelay 0. Both are shared Character values.
    /// </summary>
    public override void CompleteMovingPhase(bool doesCallFromEndTurnButton)
    {
        base.CompleteMovingPhase(doesCallFromEndTurnButton);

        if (doesCompleteMovingPhase)
            return;

        doesCompleteMovingPhase = true;

        if (Character.endTurnDelay > 0)
        {
            if (doesCallFromEndTurnButton)
                states.ExecuteState<DelayState>(Character.endTurnDelay);
            else
                states.PushToBack<DelayState>(Character.endTurnDelay);

            Character.completeMovingPhaseDelay = Character.endTurnDelay;
            Character.endTurnDelay = 0f;
        }
    }

    public override void SkipTurn(bool immediately = true, bool unSetMark = true)
    {
        // The defense stance is skipped only for a tagged-in mercenary on its last turn: with
        // remainTurnCount 1, 1 - 1 = 0 fails the last test.
        if (!BattleManager.instance.tagManager.isUsingMercenaryCharacter ||
            !BattleManager.instance.tagManager.IsMercenaryCharacter(this) ||
            (BattleManager.instance.tagManager.remainTurnCount - 1) > 0)
        {
            skills.ApplyDefenseStancePassiveSkill();
        }

        // Defense + 체력회복
        if (stats.maxHp > stats.hp)
        {
            // The heal is the equipment rate, after heal modifiers adjust it by ref, times maxHp;
            // an adjusted rate of 0.05 on 2000 max HP requests 100. The amount Healed returns
            // decides whether HUD text is shown.
            float adjustPotentialValue = data.GetEquipmentPotentialValue(PotentialType.HPRateRecoveryWhenDefence);
            int actualHealValue = 0;
            if (adjustPotentialValue > 0)
            {
                SetIncreaseAndDecreasedHealValue(ref adjustPotentialValue);
                adjustPotentialValue = (stats.maxHp * adjustPotentialValue);

                var changeCause = StatChangeSet.CreateChangeCause(
                    GameStage.instance.currentTurnNo,
                    this,
                    StatChangeCauseKind.PotentialWithInCreature,
                    (int)Mathf.FloorToInt(adjustPotentialValue),
                    59
                    );

                actualHealValue += stats.Healed(adjustPotentialValue, changeCause, null, false, 0);
            }

            // HUDText  전투력, 스킬 표현 안함.
            if (actualHealValue > 0)
            {
                GUIManager.instance.uiGameGUI.ShowHUDTextForStat(this, actualHealValue, "-1", HudTextType.Heal);
            }

        }

        // Defense + 마나회복
        if (stats.maxMp > stats.mp)
        {
            // Mana regained is maxMp times the equipment rate, so 0.1 of 300 gives 30; nothing is
            // recovered at full mana or at a zero rate.
            float adjustPotentialValue = data.GetEquipmentPotentialValue(PotentialType.MPRateRecoveryWhenDefence);
            adjustPotentialValue = (stats.maxMp * adjustPotentialValue);
            if (adjustPotentialValue > 0)
                stats.RecoverMana(adjustPotentialValue);
        }

        // The heal and mana steps run before base.SkipTurn hands the turn on.
        base.SkipTurn(immediately, unSetMark);
    }

    /// <summary>
    /// The button handlers are unhooked and the trace log is written before base.CallDieHandler. In
    /// PVP, dimension break and arcade, the VS panel marks this unit's icon as out of action and is
    /// given the next turn character's instance id.
    /// </summary>
    public override void CallDieHandler()
    {
        ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        if (actionButtonGUI != null)
        {
            actionButtonGUI.OnMoveButtonPressedEvent -= OnGUIMoveButtonPressed;
            actionButtonGUI.OnCastButtonPressedEvent -= OnGUICastButtonPressed;
            actionButtonGUI.OnEndTurnPressedEvent -= OnGUIEndTurnPressed;
        }
        HideIconInMonsterRange();

        StatChangeTraceLogManager.instance.AddCreatureTraceLog(this, false);
        base.CallDieHandler();

        if (GameStage.instance.stageType == GameStageType.PVP ||
            GameStage.instance.stageType == GameStageType.DimensionBreak ||
            GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            PVPVSInfoGUI pvpVSInfoGUI = GUIManager.instance.GetWindow(WindowType.PVPVSInfoGUI) as PVPVSInfoGUI;
            if (pvpVSInfoGUI != null)
                pvpVSInfoGUI.UpdateCreatureIconAsOutOfAction(instanceID, GameStage.instance.GetNextTurnCharacterInstanceId());
        }
    }

    /// <summary>
    /// Unhooks the buttons and runs the base die handler, without the icon hide, trace log or VS
    /// panel update that CallDieHandler does.
    /// </summary>
    public void CallDieDespawn()
    {
        ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        if (actionButtonGUI != null)
        {
            actionButtonGUI.OnMoveButtonPressedEvent -= OnGUIMoveButtonPressed;
            actionButtonGUI.OnCastButtonPressedEvent -= OnGUICastButtonPressed;
            actionButtonGUI.OnEndTurnPressedEvent -= OnGUIEndTurnPressed;
        }
        base.CallDieHandler();
    }


    public override void HandleEmptyInput()
    {
        base.HandleEmptyInput();
    }

    /// <summary>
    /// Resets to no action: it clears the active skill, redraws the marks from the original
    /// position to the current tile, and shows the move UI followed by the moving-end UI.
    /// </summary>
    public override void ProcessActionNone()
    {
        currentAction = ActionPhase.None;
        skills.InitActiveSkill();

        UnsetGameObjectMarks(true);
        SetGameObjectMarks(currentAction, orgPositionTile, assets.tile);

        GameGUI gameGUI = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
        gameGUI.ShowUIAsMoveAction();
        gameGUI.ShowUIAsMovingEnd();
    }

    /// <summary>
    /// Backing out of Cast restores the camera zoom first. The marks are then redrawn from the
    /// original position, so the movable area is based on where the turn began.
    /// </summary>
    public override void ReturnMoveAction()
    {
        if (currentAction == ActionPhase.Cast)
            GameCamera.RestoreZoomWhenViewIsAligned();

        currentAction = ActionPhase.Move;
        skills.InitActiveSkill();

        UnsetGameObjectMarks(true);
        SetGameObjectMarks(currentAction, orgPositionTile, assets.tile);
        GUIManager.instance.uiGameGUI.ShowUIAsMoveAction();
        ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        actionButtonGUI.MovingStartAction();
    }

	/// <summary>
	/// Marks are drawn from the current tile only, since targeting happens from where the unit
	/// stands now.
	/// </summary>
	public override void ReturnTargetOnAction()
	{
		if (currentAction == ActionPhase.Cast)
			GameCamera.RestoreZoomWhenViewIsAligned();
		
		currentAction = ActionPhase.TargetOn;
		UnsetGameObjectMarks(true);
		SetGameObjectMarks(currentAction, assets.tile, assets.tile);
		GUIManager.instance.uiGameGUI.ShowUIAsTargetOn(this);
	}
	
    /// <summary>
    /// targetTile must not be null, because targetTile.character is read. The castee tile is the
    /// unit's own tile for skills cast from the owner and the target tile otherwise. Passing
    /// isRefreshTargetOnMarks as false keeps the existing marks. The camera then moves to a point
    /// between caster and target.
    /// </summary>
    public override void ProcessCastAction(GameMapTile targetTile, bool isRefreshTargetOnMarks = true)
    {
		stats.csi.targetTile = targetTile;
        currentAction = ActionPhase.Cast;

        if (isRefreshTargetOnMarks)
        {
            UnsetGameObjectMarks(true);
            SetGameObjectMarks(ActionPhase.TargetOn, assets.tile, assets.tile);
        }

        HideIconInMonsterRange();
        assets.LookAt(targetTile);

        stats.csi.casteeTile = skills.currentSkill.IsCastFromOwner() ? assets.tile : targetTile;
        SetCastMarks(targetTile.character, stats.csi.casteeTile, true);
        
        GUIManager.instance.uiGameGUI.ShowUIAsCastTarget(this, targetTile.character);
        GameCamera.MoveToBetween(assets.tile, targetTile, 0.25f, 0f);
    }

    /// <summary>
    /// Clears any recognized target before selecting the skill, then shows the target-on UI.
    /// </summary>
    void OnGUICastButtonPressed(int skillIndex)
    {
        BattleManager.instance.ClearReconizeTarget();
        SelectSkill(skillIndex);
        GUIManager.instance.uiGameGUI.ShowUIAsTargetOn(this);
    }

    /// <summary>
    /// With isSetMark false only the phase changes, and the active skill and marks are kept. When
    /// CanMove is false, the movable tiles are counted again.
    /// </summary>
    protected virtual void OnGUIMoveButtonPressed(bool isSetMark)
    {
        if (currentAction == ActionPhase.Cast)
            GameCamera.RestoreZoomWhenViewIsAligned();

        currentAction = ActionPhase.Move;
        if (isSetMark)
        {
            skills.InitActiveSkill();
            UnsetGameObjectMarks(true);
            SetGameObjectMarks(currentAction, orgPositionTile, assets.tile);
        }

        if (!CanMove())
            CountMoveableTiles();
    }

    void OnGUIEndTurnPressed()
    {
        // Ending the turn while standing on an item tile or a skill tile can be refused by these
        // sub-missions; the press then does nothing.
        if (IsLimitActionBySubMission(MISSIONTYPE.COLLECTED_NOITEM)
            || IsLimitActionBySubMission(MISSIONTYPE.ARRIVAL_SKILLTILE_NOBODY))
        {
            return;
        }

        GameCamera.RestoreZoomWhenViewIsAligned();

        CompleteMovingPhase(true);
        // immediately is false only when the state queue holds nothing but DelayState entries, as
        // after CompleteMovingPhase has started the end-turn delay.
        SkipTurn(!states.HasStateOnly<DelayState>());
    }

    /// <summary>
    /// Player units show no icon here.
    /// </summary>
    public override void ShowIconInMonsterRange()
    {
    }

    protected override void HideIconInMonsterRange()
    {
        if( !isOpponentIcon ) return;
        isOpponentIcon = false;
    }

    //실질적으로 MISSIONTYPE 데이터는 플레이어에게 해당되지만, 전투리스트를 받아다 실시간 처리해주는 것을 몬스터 단위로 구성해두어서
    //플레이어 character의 함수에 해당되지만 몬스터도 접근할 수 있다.
    //플레이어 단위 데이터를 처리해준다고 생각하면 된다.
    /// <summary>
    /// 플레이어의 턴에서 진행할수 없는 것에 대한 액션만 체크해준다.
    /// IsLimit... 으로 되어있는건 문제가 되지 않으니 신경쓰지 말고 사용해줄 것.
    /// </summary>
    /// <param name="missiontype">검사해줄 서브미션 타입</param>
    /// <param name="skillIndex">스킬을 쓴 경우, OFFENSIVE 미션의 경우 각종 스킬로 움직인게 아닌경우 true 반환</param>
    /// <returns>발생시 message_alarm_once에만 표시할 용도면 true</returns>
    public override bool IsLimitActionBySubMission(MISSIONTYPE missiontype, int skillIndex = -1, int messageIdx = -1)
    {
        // Returns false when the stage lacks this sub-mission or its warning was already
        // registered as shown once. Only the default-attack, no-item and skill-tile cases return
        // true, which blocks the action; the last-monster, all-mob and boss cases show a warning,
        // register it so later checks return false, and still return false.
        GameMissionManager missionMgr = GameStage.instance.missionMgr;
        GameGUI gameGUI = GUIManager.instance.uiGameGUI;
        if (!missionMgr.HasSubMissionType(missiontype))
        {
            return false;
        }

        if (!IsAlramSubMissionLimitAction(missiontype, missionMgr))
        {
            return false;
        }

        switch (missiontype)
        {
            case MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT:
                // Any skill index other than 0, including the default -1, counts as not using the
                // default attack.
                if (skillIndex != 0)
                {
                    gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(MISSIONTYPE.OFFENSIVE_ATTACKDEFAULT));
                    return true;
                }
                break;
            case MISSIONTYPE.COLLECTED_NOITEM:
                if (this.assets.tile.mapItem != null)
                {
                    if (messageIdx == -1)
                    {
                        gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(missiontype));
                    }
                    else
                    {
                        gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(missiontype));
                    }
                    return true;
                }
                break;
            case MISSIONTYPE.ARRIVAL_SKILLTILE_NOBODY:
                if (this.assets.tile.skillProperty > 0)
                {
                    if (messageIdx == -1)
                    {
                        gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(missiontype));
                    }
                    else
                    {
                        gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(missiontype));
                    }
                    return true;
                }
                break;
            case MISSIONTYPE.LORDSKILL_LASTMONSTER:
                // Warns only when exactly one opponent remains.
                if (GameStage.instance.opponentCamp.Count == 1)
                {
                    RegisterAlramSubMissionLimitAction(missiontype, missionMgr);
                    gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(missiontype));
                }
                break;
            case MISSIONTYPE.KILL_ALLMOB_AFTER_TURN:
                //턴을 지정하지 않아도 전체 턴에 대해 경계표시를 해주도록 수정
                {
                    RegisterAlramSubMissionLimitAction(missiontype, missionMgr);
                    string message = StringTableManager.GetString(missiontype);
                    // The mission's turn value is formatted into the message's placeholder.
                    int turnValue = missionMgr.GetHandleTurn(missiontype);
                    message = string.Format(message, turnValue);
                    gameGUI.ShowSystemMessageOnHUD(message);
                }
                break;
            case MISSIONTYPE.KILL_LAST_BOSS_MONSTER:
                
                Camp opponentCamp = GameStage.instance.opponentCamp;
                // Each living, non-dropped boss below full HP registers the warning and shows it,
                // so several such bosses each show the message in this loop.
                foreach (Character item in opponentCamp)
                {
                    if (item == null) continue;
                    if (item.DropOut) continue;
                    if (item.gametag.IsEqualTagName("Boss")
                        && !item.stats.isHpfull)
                    {
                        RegisterAlramSubMissionLimitAction(missiontype, missionMgr);
                        gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(missiontype));
                    }
                }
                break;
        } // switch

        return false;
    }
    //하는일 : 딜레이 있는 MessageOnHUD 용 info 생성. Once가 true가 되어서 아무일도 일어나지 않을 뿐.
    private void RegisterAlramSubMissionLimitAction(MISSIONTYPE missionType, GameMissionManager missonMgr)
    {
        SubMissionLimitPlayreActionInfo info = new SubMissionLimitPlayreActionInfo();
        info.IsMessageAlramOnce = true;
        info.missionType = missionType;
        missonMgr.RegisterSubMissionLimitPlayerActionData(info);
    }

    //하는일 : true면 HUD를 출력해준다.
    private bool IsAlramSubMissionLimitAction(MISSIONTYPE missionType, GameMissionManager missonMgr)
    {
        SubMissionLimitPlayreActionInfo info = missonMgr.GetLmitPlayerActionInfoData(missionType);
        if (info != null && info.IsMessageAlramOnce)
        {
            return false;
        }

        return true;
    }

    //하는일 : 자동이동의  AI를 질적으로 정해준다.
    protected override void InitAI()
    {
        GameStageType stageType = GameStage.instance.stageType;
        if (stageType == GameStageType.PVP ||
            stageType == GameStageType.DimensionBreak ||
            stageType == GameStageType.ArcadeDungeon)
        {
            ai = pai = new PlayerAI(this, true);
        }
        else if( stageType == GameStageType.Defense )
        {
            ai = pai = new PlayerDefenseAI(this);
        }
        else if (stageType == GameStageType.WorldBoss)
        {
            ai = pai = new PlayerDefenseAI(this, "crystal");
        }
        else if( GameStage.instance.HasSubMisson )
        {
            ai = pai = new PlayerQuestAI(this);
        }
        else
        {
            ai = pai = new PlayerAI(this, false);
        }
    }

    // Dying effect
    protected override void DyingEffect()
    {
        bool doesHaveSound = false;

        if (assets.template != null && !String.IsNullOrEmpty(assets.template.despawnSoundName))
        {
            SoundManager.PlayEffect(SoundDirectoryType.SFXOfCommon, assets.template.despawnSoundName, gameObject);
            doesHaveSound = true;
        }

        if (assets.template == null || String.IsNullOrEmpty(assets.template.despawnEffectPrefabName))
            EffectManager.PlayEffect(EffectId.DespawnAlly, gameObject, true, !doesHaveSound);
        else
            EffectManager.PlayEffect(assets.template.despawnEffectPrefabName, gameObject, false, true);
    }

    protected override void DeadEffect()
    {
        base.DeadEffect();
    }

    protected override void RemoveAllEvents()
    {
        base.RemoveAllEvents();
        OnSkillUseEvent -= OnSkillUseEvent;
    }
}
