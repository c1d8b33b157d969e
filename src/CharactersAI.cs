/*
 * Runs one AI-controlled character's turn: it picks a tile to move to, a skill and a target, then
 * drives the owner's move and attack states. Each search or action step is a phase object placed
 * on aiStatePhaseCtrl, executed with this AI and judged by IsExecuted, and the choice it yields is
 * stored in AIPhaseAction, moveableTile, nearMoveablTile and takenSkillTarget. Execute runs the
 * search once per turn, then dispatches on AIPhaseAction; if no step succeeds, the owner skips its
 * turn. EndTurnInitAiState clears that per-turn state, and the ExecuteSimulateMove overloads use
 * it to undo a search that is only being previewed. DefaultAI is the base class that holds the
 * owner and the AI mode.
 */
using UnityEngine;

public class CharactersAI : DefaultAI {
    #region protected member
    /// <summary>
    /// Set by the first Execute call of a turn so InitActing, the search, runs once per turn;
    /// cleared in EndTurnInitAiState.
    /// </summary>
    protected bool IsInitAction;
    /// <summary>
    /// Smallest path total accepted so far by FindNearestTileNoMoreMoveTile; reset to int.MaxValue
    /// so the first candidate of a turn is always taken.
    /// </summary>
    protected int totalDistance;
    protected int nearDistance;
    /// <summary>
    /// Rolled once per turn in StartTurnInitAiState, from the range 0 to 100 given to
    /// GameRule.RandomRangeByFSR. It is passed to every attack-finding phase, so all searches in
    /// one turn share the same roll.
    /// </summary>
    protected int randagrorate;
    /// <summary>
    /// Skill index of the last cast, or -1 for none. NormalStateFindTakeSkillTarget skips it in its
    /// main loop and tries it only after every other skill, so the AI avoids repeating a skill when
    /// it has another choice.
    /// </summary>
    protected int preUsedSkillIndex = -1;
    /// <summary>
    /// Target stored together with the selected skill by SetMoveTileSkillAIState; read by
    /// ExecuteTakingSkill, IsUsingSkillTarget and the simulations.
    /// </summary>
    protected Character takenSkillTarget;
    /// <summary>
    /// Created once in StartGame and reused. Every step swaps in a fresh phase state, runs
    /// Execute(this) and reads IsExecuted.
    /// </summary>
    protected AIStatePhaseController aiStatePhaseCtrl;
    #endregion
    #region Consturctor DestructructureMethod
    public CharactersAI(Character owner) : base(owner) { }
    #endregion
    #region property
    /// <summary>
    /// Decides which branch Execute takes. It is written by SetTileToMove, SetMoveTileSkillAIState,
    /// SetActionPhase and AutoCastableWithCoop.
    /// </summary>
    public AIActionPhase AIPhaseAction { get; protected set; }
    public bool IsHasMovableTile { get; protected set; }
    public GameMapTile moveableTile { get; protected set; }
    /// <summary>
    /// Fallback destination toward a target, used by MovetoNearTarget when no skill can be used
    /// this turn.
    /// </summary>
    protected GameMapTile nearMoveablTile { set; get; }
    /// <summary>
    /// Tile at the far end of a portal chosen this turn; MovetoNearTarget refuses to pick that tile
    /// again.
    /// </summary>
    public GameMapTile usedPortalTile { get; protected set; }
    public CharacterAsset charAsset { get; protected set; }
    public int restorePreUsedSkillIndex {
        get { return preUsedSkillIndex; }
        set {
            preUsedSkillIndex = value;
        }
    }
    public Skill takeSkill { get; protected set; }
    public bool IsAttackEnable { get; private set; }
    /// <summary>
    /// True when the chosen move tile is the tile the owner already stands on.
    /// </summary>
    public bool isMovetileEqaulOwnerPlace { get { return owner.assets.tile.IsEqualTile(moveableTile); } }
    /// <summary>
    /// The skill search walks skill indices downward from skillFirstIndex to skillLastIndex, both
    /// inclusive.
    /// </summary>
    public int skillFirstIndex { get; protected set; }
    public int skillLastIndex { get; protected set; }
    #endregion
    #region public method
    public void LookAssetTarget(GameMapTile targetTile) {
        charAsset.LookAtWithAI(targetTile);
    }
    public void ChangeAssetTile(GameMapTile TemporaryTile) {
        charAsset.ChangedCurAssetTile(TemporaryTile);
    }
    /// <summary>
    /// Saves the asset's current tile, so that RollBackAssetTile returns to it after
    /// ChangeAssetTile has moved it temporarily. Each per-turn reset calls this again.
    /// </summary>
    public void BackUpAssetTile() {
        charAsset.BackUpOrgAssetTile();
    }
    public void RollBackAssetTile() {
        charAsset.RestoreOrgAssetTile();
    }
    #endregion
    #region Managed method
    /// <summary>
    /// The controller is created only when missing, so ResumeGame, which calls StartGame, reuses
    /// it. It must exist before InitStartGame, because the reset inside it calls
    /// aiStatePhaseCtrl.StartTurn. The cast requires owner.assets to be a CharacterAsset, or it
    /// throws InvalidCastException.
    /// </summary>
    public override void StartGame() {
        base.StartGame();
        if (aiStatePhaseCtrl == null) {
            aiStatePhaseCtrl = new AIStatePhaseController();
        }
        charAsset = (CharacterAsset)owner.assets;
        InitStartGame();
    }
    public override void GameOver() {
        base.GameOver();
    }
    /// <summary>
    /// Clears the phase and rolls this turn's random value. The full reset of search state happens
    /// in EndTurn instead.
    /// </summary>
    public override void StartTurn() {
        base.StartTurn();
        StartTurnInitAiState();
    }
    public override void EndTurn() {
        EndTurnInitAiState();
    }
    /// <summary>
    /// On the first call of a turn, InitActing fills AIPhaseAction. For example, a skill paired
    /// with a tile other than the owner's gives EnableMoveTakeSkill, which runs the move phase. If
    /// nothing was chosen, the phase stays None, no case matches, and result stays false.
    /// </summary>
    public override void Execute() {
        base.Execute();
        if (!IsInitAction) {
            IsInitAction = true;
            InitActing();
        }
        bool result = false;
        switch (AIPhaseAction) {
            case AIActionPhase.EnableMove:
            case AIActionPhase.EnablePortalMove:
            case AIActionPhase.EnableToMoveWithAttack:
            case AIActionPhase.EnableMoveTakeSkill:
                aiStatePhaseCtrl.SetState(new AIStatePhaseMove());
                aiStatePhaseCtrl.Execute(this);
                result = aiStatePhaseCtrl.IsExecuted();
                break;
            case AIActionPhase.InplaceTakeSkill:
                aiStatePhaseCtrl.SetState(new AIStatePhaseExecuteAttack());
                aiStatePhaseCtrl.Execute(this);
                result = aiStatePhaseCtrl.IsExecuted();
                break;
            // Searches again without portals, then moves or attacks at once.
            case AIActionPhase.RefindTileWithTarget:
                result = ReFindTileWithTarget();
                break;
            // After a move, looks for a support or attack target from the current tile and casts
            // only when one is found.
            case AIActionPhase.CompletedMoveEnableAttack:
                result = CompletedMoveFindAttackTarget();
                if (result) {
                    aiStatePhaseCtrl.SetState(new AIStatePhaseExecuteAttack());
                    aiStatePhaseCtrl.Execute(this);
                    result = aiStatePhaseCtrl.IsExecuted();
                }
                break;
            // Once the character has acted, only map objects are looked for as attack targets.
            case AIActionPhase.CompletedAction:
                result = EnableAttackMapObjects();
                if (result) {
                    aiStatePhaseCtrl.SetState(new AIStatePhaseExecuteAttack());
                    aiStatePhaseCtrl.Execute(this);
                    result = aiStatePhaseCtrl.IsExecuted();
                }
                break;
        }
        // Any failed step, or a phase with no case, ends the character's turn through SkipTurn.
        if (!result) {
            owner.SkipTurn(true, true);
        }
    }
    /// <summary>
    /// skillFirstIndex is the skill index held in the last active slot. For example, with
    /// activeSkillIndexList [0,1,4] and count 3 it is 4, and the search tries indices 4,3,2,1,0;
    /// IsEnableUsingSkill rejects those that are not active. With no active skills it is -1, so the
    /// loop down to 0 runs zero times.
    /// </summary>
    protected virtual void InitStartGame() {
        if (owner.activeSkillIndexList.Count > 0 && owner.activeSkillCount > 0) {
            skillFirstIndex = owner.activeSkillIndexList[owner.activeSkillCount - 1];
        } else {
            skillFirstIndex = -1;
        }
        skillLastIndex = 0;
        EndTurnInitAiState();
    }
    protected virtual void StartTurnInitAiState() {
        AIPhaseAction = AIActionPhase.None;
        randagrorate = GameRule.RandomRangeByFSR(0, 100);
    }
    /// <summary>
    /// SetActionPhase(None) runs after SetMoveTileSkillAIState, so the phase ends as None whatever
    /// the skill-index branch inside that call did. BackUpAssetTile then records the current tile
    /// as the restore point for the next turn.
    /// </summary>
    private void EndTurnInitAiState() {
        IsInitAction = false;
        usedPortalTile = null;
        nearMoveablTile = null;
        nearDistance = int.MaxValue;
        totalDistance = int.MaxValue;
        SetMoveTileSkillAIState(null, null, 0);
        SetActionPhase(AIActionPhase.None);
        BackUpAssetTile();
        aiStatePhaseCtrl.StartTurn(this);
    }
    /// <summary>
    /// Public entry to the same per-turn reset.
    /// </summary>
    public void InitAiStateAfterLordSkillOnAutoPlay() {
        EndTurnInitAiState();
    }
    /// <summary>
    /// A character in an abnormal state only runs the abnormal target search. Otherwise the occupy
    /// and item moves are tried first, and the skill search runs only if they left the phase at
    /// None.
    /// </summary>
    protected void InitActing() {
        if (!owner.effects.IsAbnormalState) {
            MoveEnableToTile();
            NormalStateFindTargetWithPath();
        } else {
            AbnormalStateFindTarget();
        }
    }
    /// <summary>
    /// A StandingAttack AI never moves here. The occupy-tile search runs first and the item-tile
    /// search only if it did not succeed; the first success wins.
    /// </summary>
    protected virtual void MoveEnableToTile() {
        if (!IsMoveableByAIType()) {
            return;
        }
        aiStatePhaseCtrl.SetState(new AIStatePhaseFindOccupyTile());
        aiStatePhaseCtrl.Execute(this);
        if (aiStatePhaseCtrl.IsExecuted()) {
            return;
        }
        aiStatePhaseCtrl.SetState(new AIStatePhaseFindItemTile());
        aiStatePhaseCtrl.Execute(this);
        if (aiStatePhaseCtrl.IsExecuted()) {
            return;
        }
    }
    /// <summary>
    /// False only for StandingAttack; a character without specialspawn always counts as movable.
    /// </summary>
    protected bool IsMoveableByAIType() {
        if (IsSameAIType(ChangeAIType.StandingAttack)) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Triggers the move button UI and starts a Teleport or Move state toward moveableTile.
    /// EndActionState is then queued behind it, so the action closes once the move finishes. The
    /// teleport branch passes no exit callback.
    /// </summary>
    public void MoveToTargetTile(bool IsTeleport = false) {
        ActionButtonGUI actionbutton = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        actionbutton.OnMoveButton(true, true);
        owner.currentAction = ActionPhase.Move;
        if (IsTeleport) {
            owner.states.ExecuteState<TeleportState>(null, moveableTile);
        } else {
            owner.states.ExecuteState<MoveState>(owner.OnExitState, moveableTile);
        }
        owner.states.PushToBack<EndActionState>(null);
    }
    private void AbnormalStateFindTarget() {
        aiStatePhaseCtrl.SetState(new AIStatePhaseAbNormalFindTarget());
        aiStatePhaseCtrl.Execute(this);
    }
    /// <summary>
    /// Skips the search if a move was already chosen. Tiles are unlocked only for the length of the
    /// search, which is allowed to use portals.
    /// </summary>
    protected void NormalStateFindTargetWithPath() {
        if (AIPhaseAction != AIActionPhase.None) {
            return;
        }
        AIManager.instance.UnLockWholeTiles();
        NormalStateFindTakeSkillTarget(true);
        AIManager.instance.LockWholeTiles();
    }
    /// <summary>
    /// Example with skillFirstIndex 4, skillLastIndex 0 and preUsedSkillIndex 2: it tries 4,3,1,0,
    /// then 2, then falls back to MovetoNearTarget. IsEnableUsingSkill selects each skill it
    /// checks, so the current skill may change even for skills that are rejected.
    /// </summary>
    protected virtual bool NormalStateFindTakeSkillTarget(bool useportal) {
        for (int skillidx = skillFirstIndex; skillidx >= skillLastIndex; skillidx--) {
            if (preUsedSkillIndex == skillidx) {
                continue;
            }
            if (!IsEnableUsingSkill(skillidx)) {
                continue;
            }
            if (!EnableUseSkillToTarget(skillidx, useportal)) {
                continue;
            }
            return true;
        }
        if ((preUsedSkillIndex != -1) && IsEnableUsingSkill(preUsedSkillIndex) && EnableUseSkillToTarget(preUsedSkillIndex, useportal)) {
            return true;
        }
        if (MovetoNearTarget()) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Support is tried before attack for the same skill; a phase reporting IsExecuted means it
    /// stored a choice and the search stops.
    /// </summary>
    protected virtual bool EnableUseSkillToTarget(int skillIdx, bool useportal) {
        aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupport(skillIdx, useportal));
        aiStatePhaseCtrl.Execute(this);
        if (aiStatePhaseCtrl.IsExecuted()) {
            return true;
        }
        aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttack(skillIdx, randagrorate, owner.opponentCamp, useportal));
        aiStatePhaseCtrl.Execute(this);
        if (aiStatePhaseCtrl.IsExecuted()) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Rejects the move when there is no near tile, when the near tile is the portal exit already
    /// used, or when it is the owner's own tile and its portal cannot be used. For a usable portal
    /// on the owner's own tile, SetTileToMove first sets None and SetActionPhase then overrides it
    /// with EnablePortalMove; any other tile gets EnableMove.
    /// </summary>
    protected bool MovetoNearTarget() {
        if (nearMoveablTile == null) {
            return false;
        }
        if (usedPortalTile != null && usedPortalTile.IsEqualTile(nearMoveablTile)) {
            return false;
        }
        bool isPortalTile = IsEnableUseLinkedPortalTile();
        if ((nearMoveablTile != null) && nearMoveablTile.IsEqualTile(owner.assets.tile) && !isPortalTile) {
            return false;
        }
        if (nearMoveablTile.linkedPortal != null) {
            usedPortalTile = nearMoveablTile.linkedPortal.tile;
        }
        bool isPortalTarget = nearMoveablTile.IsEqualTile(owner.assets.tile);
        if (isPortalTarget && isPortalTile) {
            SetMoveTileSkillAIState(nearMoveablTile);
            SetActionPhase(AIActionPhase.EnablePortalMove);
        } else {
            SetMoveTileSkillAIState(nearMoveablTile);
        }
        owner.currentAction = ActionPhase.Move;
        return true;
    }
    /// <summary>
    /// A portal can be used only if it has a linked portal, the link is not closed, the linked tile
    /// exists and no character stands on it; items on that tile are ignored.
    /// </summary>
    private bool IsEnableUseLinkedPortalTile() {
        if (nearMoveablTile.linkedPortal == null) {
            return false;
        }
        if (nearMoveablTile.portal.IsClosedLink) {
            return false;
        }
        GameMapTile linkedtile = nearMoveablTile.linkedPortal.tile;
        if (linkedtile == null) {
            return false;
        }
        if (linkedtile.HasCharacterIgnoreItem) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Unlike the first search, this one runs without portals. Whatever it chooses is carried out
    /// in the same call: a cast for InplaceTakeSkill, a move for any other phase.
    /// </summary>
    protected bool ReFindTileWithTarget() {
        bool result = false;
        AIManager.instance.UnLockWholeTiles();
        result = NormalStateFindTakeSkillTarget(false);
        AIManager.instance.LockWholeTiles();
        if (result) {
            if (AIPhaseAction == AIActionPhase.InplaceTakeSkill) {
                aiStatePhaseCtrl.SetState(new AIStatePhaseExecuteAttack());
                aiStatePhaseCtrl.Execute(this);
                result = aiStatePhaseCtrl.IsExecuted();
            } else {
                aiStatePhaseCtrl.SetState(new AIStatePhaseMove());
                aiStatePhaseCtrl.Execute(this);
                result = aiStatePhaseCtrl.IsExecuted();
            }
            return result;
        }
        return false;
    }
    /// <summary>
    /// The base result is ignored. A character under NoAttack never switches, and one already in
    /// Battle mode stays in it. IsAllSkillAlly stays true only when every selectable, non-passive
    /// active skill targets allies, and also when none qualifies. Each skill checked is selected,
    /// so the current skill changes as a side effect.
    /// </summary>
    public override bool EnableChangeAIState(byte tribalism = 0) {
        base.EnableChangeAIState(tribalism);
        if (owner.effects.IsNoAttack) {
            return false;
        }
        if (aistatemode == AIStateMode.Battle) {
            return true;
        }
        bool IsAllSkillAlly = true;
        for (int skillidx = 0; skillidx < owner.activeSkillCount; skillidx++) {
            if (!owner.skills.IsSkillSelectableInAuto(owner.activeSkillIndexList[skillidx])) {
                continue;
            }
            if (!owner.skills.IsSkillSelectable(owner.activeSkillIndexList[skillidx])) {
                continue;
            }
            owner.skills.SelectSkill(owner.activeSkillIndexList[skillidx]);
            if (owner.skills.currentSkill.IsPassive()) {
                continue;
            }
            Skill skill = owner.skills.currentSkill;
            if (skill.IsTargetTypeAlly()) {
                continue;
            }
            IsAllSkillAlly = false;
            break;
        }
        // An opponent, or a wounded ally for all-ally skill sets, inside cognition range switches
        // the mode to Battle before the occupy-tile rule is checked.
        bool PossibleCogntion = PossibleCognitionRange(IsAllSkillAlly);
        if (PossibleCogntion) {
            aistatemode = AIStateMode.Battle;
            return true;
        }
        if (ChageAIModeToFindOcuupyTile(owner)) {
            aistatemode = AIStateMode.MoveToOccupyTile;
        } else {
            // Only the MoveToOccupyTile mode is cleared here; any other mode is kept.
            if (aistatemode == AIStateMode.MoveToOccupyTile) {
                aistatemode = AIStateMode.None;
            }
        }
        if (aistatemode == AIStateMode.None) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// The owner must be a Monster for its cognitionRange. Distance minus one is compared strictly.
    /// For example, with range 3, a unit at distance 3 gives 2 &lt; 3 and counts; one at distance 4
    /// gives 3 and does not.
    /// </summary>
    protected virtual bool PossibleCognitionRange(bool IsAllSkillAlly) {
        int distance = 0;
        int cognitionDis = (owner as Monster).mdata.cognitionRange;
        int movingRange = owner.stats.movingRange;
        if (!IsAllSkillAlly) {
            foreach (Player opponent in owner.opponentCamp) {
                if (opponent.stats.IsGonnaDie() || opponent.stats.IsDead()) {
                    continue;
                }
                distance = owner.assets.tile.GetDistance(opponent.assets.tile);
                distance -= 1;
                if (distance < cognitionDis) {
                    return true;
                }
            }
        } else {
            // Cure Skill 
            foreach (Monster ally in owner.camp) {
                if (ally.stats.hpPercentage >= 100) {
                    continue;
                }
                distance = owner.assets.tile.GetDistance(ally.assets.tile);
                distance -= 1;
                if (distance < cognitionDis) {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Only occupy tiles in the finder's Y row are considered, and a camp of fewer than 4 never
    /// switches. For each tile not already held by the camp's type, the nearest member within its
    /// own cognition range is found. Ties go to the later member because of &gt;=: if A and the
    /// finder are both at distance 5 and the finder comes later, the finder is picked.
    /// </summary>
    protected virtual bool ChageAIModeToFindOcuupyTile(Character finder) {
        int yindex = finder.assets.tile.indexY;
        if (GameStage.currentMap.occupyTiles[yindex].Count == 0) {
            return false;
        }
        Camp camp = finder.camp;
        GameMap map = GameStage.currentMap;
        GameCampType campType = camp.campType;
        if (camp.Count < 4) {
            return false;
        }
        for (int occupyindex = 0; occupyindex < map.occupyTiles[yindex].Count; occupyindex++) {
            int neardis = int.MaxValue;
            Character neardisChar = (Character)null;
            GameMapTile occupytile = map.occupyTiles[yindex][occupyindex];
            if (occupytile.occupyType == campType) {
                continue;
            }
            foreach (Monster character in camp) {
                int distance = character.assets.tile.GetDistance(occupytile);
                int cognitiondis = character.mdata.cognitionRange;
                if (neardis >= distance && cognitiondis >= distance) {
                    neardisChar = character;
                    neardis = distance;
                    // Returns early when the finder becomes the running nearest while at distance
                    // 1 or less.
                    if (neardis <= 1 && neardisChar == finder) {
                        return true;
                    }
                }
            }
            if (neardisChar == finder) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Outside portal searches, a tile whose character count is above 1 is skipped. The path search
    /// is tried with true and, if that finds nothing, with false. A candidate replaces the stored
    /// one unless its total is larger, so ties replace: with a stored 7, a new 7 wins and a new 8
    /// does not.
    /// </summary>
    public void FindNearestTileNoMoreMoveTile(GameMapTile toMoveTile, GameMapTile opponentTile, bool IsFindPortal) {
        if (!IsFindPortal && toMoveTile.GetCharcterCount(owner) > 1) {
            return;
        }
        GameMapTileWithDistance newtileDistance = AIManager.instance.FindPathPortalWithDistance(toMoveTile, opponentTile, owner, true, IsFindPortal);
        if (newtileDistance == null) {
            newtileDistance = AIManager.instance.FindPathPortalWithDistance(toMoveTile, opponentTile, owner, false, IsFindPortal);
            if (newtileDistance == null) {
                return;
            }
        }
        if (totalDistance < newtileDistance.totalDistance) {
            return;
        }
        totalDistance = newtileDistance.totalDistance;
        nearMoveablTile = newtileDistance.setTileToMove;
    }
    /// <summary>
    /// Gated by the IsExecuteSkill hook. It returns true even when AutoCastableWithCoop stops at
    /// one of its guards.
    /// </summary>
    public bool ExecuteTakingSkill() {
        if (!IsExecuteSkill()) {
            return false;
        }
        AutoCastableWithCoop(takenSkillTarget);
        return true;
    }
    /// <summary>
    /// Aborts when the owner or the target is missing, destroyed or dropped out. Only player-side
    /// character types show coop and attack icons. The phase is cleared so a later Execute does not
    /// repeat the action. preUsedSkillIndex is recorded before the attack starts, and only the four
    /// listed character types actually attack.
    /// </summary>
    private void AutoCastableWithCoop(Character target) {
        if (owner == null) {
            return;
        }
        if (owner.Destroyed) {
            return;
        }
        if (owner.DropOut) {
            return;
        }
        if (target == null) {
            return;
        }
        if (target.Destroyed) {
            return;
        }
        if (target.DropOut) {
            return;
        }
        GUIManager.instance.uibattleInfo.UpdateBattleInfo(owner);
        GUIManager.instance.uiStrategyInfo.UpdateBattleInfo(owner, target);

        if (owner.characterType == CharacterType.Player
            || owner.characterType == CharacterType.TutorialPlayer
            || owner.characterType == CharacterType.NightmareNPCPlayer) {
            owner.camp.ShowCoopIconInCamp(owner, target);

            if (target != null) {
                target.assets.hud.ShowAttackIcon(true);
            }
        }
        AIPhaseAction = AIActionPhase.None;
        owner.UnsetGameObjectMarks();
        owner.assets.LookAt(target.assets.tile);
        owner.stats.csi.targetTile = target.assets.tile;
        owner.currentAction = ActionPhase.Cast;
        // Cast marks are centered on the owner's tile for skills cast from the owner, otherwise on
        // the target's tile.
        owner.SetCastMarks(target, owner.skills.currentSkill.IsCastFromOwner() ? owner.assets.tile : target.assets.tile);
        ActionButtonGUI actionbutton = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
        actionbutton.OnCastButtonShow(owner.skills.currentSkillIndex);
        preUsedSkillIndex = owner.skills.currentSkillIndex;
        switch (owner.characterType) {
            case CharacterType.Player:
            case CharacterType.Monster:
            case CharacterType.TutorialPlayer:
            case CharacterType.NightmareNPCPlayer:
                ExecuteAttack(target);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// EndActionState is queued behind the attack state, then the CompletedSetNextSkill hook runs;
    /// it is empty in this class.
    /// </summary>
    protected virtual void ExecuteAttack(Character target) {
        Attack(target);
        owner.states.PushToBack<EndActionState>(null);
        CompletedSetNextSkill();
    }
    /// <summary>
    /// With IsArrivalEffected the attack is queued behind the states already pending; otherwise it
    /// starts immediately. Both paths choose the state the same way.
    /// </summary>
    protected void Attack(Character target) {
        if (owner.IsArrivalEffected) {
            PushToBackAttackWithAwakeningSkill(target);
        } else {
            ExcuteAttackStateWithAwakeningSkill(target);
        }
    }
    /// <summary>
    /// Awakening skills whose useParameterKind is 5 use the Ver2 state, other awakening skills use
    /// AwakeningAttackState, and all other skills use AttackState. Each receives the target's tile
    /// as its only argument.
    /// </summary>
    protected void ExcuteAttackStateWithAwakeningSkill(Character target) {
        if (owner.skills.currentSkill.IsAwakeningSkill) {
            if (owner.skills.currentSkill.data.useParameterKind == 5) {
                owner.states.ExecuteState<AwakeningAttackVer2State>(owner.OnExitState, new object[] { target.assets.tile });
            } else {
                owner.states.ExecuteState<AwakeningAttackState>(owner.OnExitState, new object[] { target.assets.tile });
            }
        } else {
            owner.states.ExecuteState<AttackState>(owner.OnExitState, new object[] { target.assets.tile });
        }
    }
    protected void PushToBackAttackWithAwakeningSkill(Character target) {
        if (owner.skills.currentSkill.IsAwakeningSkill) {
            if (owner.skills.currentSkill.data.useParameterKind == 5) {
                owner.states.PushToBack<AwakeningAttackVer2State>(owner.OnExitState, new object[] { target.assets.tile });
            } else {
                owner.states.PushToBack < AwakeningAttackState > (owner.OnExitState, new object[] { target.assets.tile });
            }
        } else {
            owner.states.PushToBack<AttackState>(owner.OnExitState, new object[] { target.assets.tile });
        }
    }
    /// <summary>
    /// Uses the whole skill range and the shared random roll, trying support before attack.
    /// </summary>
    protected virtual bool CompletedMoveFindAttackTarget() {
        aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupportInPlace(skillFirstIndex, skillLastIndex, owner.camp));
        aiStatePhaseCtrl.Execute(this);
        if (aiStatePhaseCtrl.IsExecuted()) {
            return true;
        }
        aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackInPlace(skillFirstIndex, skillLastIndex, randagrorate, owner.opponentCamp));
        aiStatePhaseCtrl.Execute(this);
        if (aiStatePhaseCtrl.IsExecuted()) {
            return true;
        }
        return false;
    }
    protected bool EnableAttackMapObjects() {
        aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackMapObject(skillLastIndex, skillLastIndex, randagrorate, GameStage.instance.mapobjCamp));
        aiStatePhaseCtrl.Execute(this);
        if (aiStatePhaseCtrl.IsExecuted()) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Counts the characters the skill would affect. For skills not cast from the owner, the area
    /// is centered on the target's tile, and positionTile is replaced by it. Counted tiles hold a
    /// present character with a camp; map objects count only when IsFindMapObject is set; ally
    /// skills count only campType, other skills only other camps; and IsAffectableRange must pass.
    /// For example, a hostile area around a target with two enemies and one ally gives 2.
    /// </summary>
    public int CollectCastableTilesBySkillTarget(GameMapTile positionTile, Character targetCreature, Skill skill, GameCampType campType,
                                                 bool IsFindMapObject = false) {
        if (positionTile == null) {
            return 0;
        }
        if (targetCreature == null) {
            return 0;
        }
        if (targetCreature.Destroyed) {
            return 0;
        }
        if (targetCreature.DropOut) {
            return 0;
        }
        if (skill == null) {
            return 0;
        }
        int collectTileCount = 0;
        byte effectRange = skill.GetSkillEffectRange();
        bool isTargetAlly = skill.IsTargetTypeAlly();
        GameCampType campCheckType = GameCampType.MaxNum;
        RangeType skillrangeType = (RangeType)skill.data.skillEffectRangeType;
        AIManager aiMgr = AIManager.instance;
        GameMap map = GameStage.currentMap;
        if (map == null) {
            return 0;
        }
        
        BetterList<PathPoint> findList = null;
        PathPoint posKey;
        posKey = new PathPoint();
        if (!skill.IsCastFromOwner()) {
            positionTile = targetCreature.assets.tile;
        }
        posKey.X = positionTile.indexX;
        posKey.Y = positionTile.indexY;
        posKey.Z = positionTile.indexZ;

        findList = aiMgr.GetTypeTiles(skillrangeType, effectRange, posKey, findTileOptions.OnlyEnableTileRange);
        if (findList == null) {
            return 0;
        }
        for (int index = 0; index < findList.size; index++) {
            GameMapTile checkMapTile = map[findList[index].Y, findList[index].Z, findList[index].X];
            if (checkMapTile == null || checkMapTile.character == null) {
                continue;
            }
            if (checkMapTile.character.Destroyed) {
                continue;
            }
            if (checkMapTile.character.DropOut) {
                continue;
            }
            if (!checkMapTile.HasCharacterIgnoreItem) {
                continue;
            }
            if (checkMapTile.character.camp == null) {
                continue;
            }
            campCheckType = checkMapTile.character.camp.campType;
            // Auto Mode 포착 타일 Map Object는 찾지 않는다.
            if (campCheckType == GameCampType.MapObject) {
                if (!IsFindMapObject) {
                    continue;
                }
            }
            if (isTargetAlly) {
                if (campType != campCheckType) {
                    continue;
                }
            } else if (campType == campCheckType) {
                continue;
            }
            if (skill.IsAffectableRange(owner, positionTile, checkMapTile)) {
                collectTileCount += 1;
            }
        }
        return collectTileCount;
    }

    /// <summary>
    /// Same count, but map objects never count, and the result is 0 unless IncludeTargetCreature's
    /// tile lies among the occupied tiles in the area. The presence check runs before the camp
    /// filters, so that character need not be counted itself. It also returns 0 for a missing or
    /// gone owner or target, for a PartyWithoutCaster skill aimed at the owner, and for a target
    /// tile outside cast range.
    /// </summary>
    public int CollectCastableTilesBySkillTarget(GameMapTile positionTile, Character targetCreature, Character IncludeTargetCreature, Skill skill, GameCampType campType) {
        // 스킬의 정보를 입력해서 타일 정보 주위타일들중 Include Character가 포함되어 있는지 확인
        if (positionTile == null || IncludeTargetCreature == null) {
            return 0;
        }
        if (IncludeTargetCreature.DropOut) {
            return 0;
        }
        int collectTileCount = 0;
        bool isTargetAlly = skill.IsTargetTypeAlly();
        GameCampType campCheckType = GameCampType.MaxNum;
        if (owner == null) {
            return 0;
        }
        if (owner.Destroyed) {
            return 0;
        }
        if (owner.DropOut) {
            return 0;
        }
        if (targetCreature == null) {
            return 0;
        }
        if (targetCreature.Destroyed) {
            return 0;
        }
        if (targetCreature.DropOut) {
            return 0;
        }
        bool isPartyWithoutCaster = skill.IsEqualTargetType(SkillTargetType.PartyWithoutCaster);
        if (isPartyWithoutCaster) {
            if (owner == targetCreature) {
                return 0;
            }
        }
        if (!skill.IsCastableRange(targetCreature.assets.tile)) {
            return 0;
        }
        AIManager aiMgr = AIManager.instance;
        GameMap map = GameStage.currentMap;
        BetterList<PathPoint> findList = null;
        PathPoint posKey;
        posKey = new PathPoint();
        if (!skill.IsCastFromOwner()) {
            positionTile = targetCreature.assets.tile;
        }
        posKey.X = positionTile.indexX;
        posKey.Y = positionTile.indexY;
        posKey.Z = positionTile.indexZ;

        findList = aiMgr.GetTypeTiles((RangeType)skill.data.skillEffectRangeType, skill.GetSkillEffectRange(), posKey, findTileOptions.OnlyEnableTileRange);
        if (findList == null) {
            return 0;
        }
        bool containIncludeCharacter = false;
        GameMapTile checktile = IncludeTargetCreature.assets.tile;
        for (int index = 0; index < findList.size; index++) {
            GameMapTile checkMapTile = map[findList[index].Y, findList[index].Z, findList[index].X];
            if (checkMapTile == null || !checkMapTile.HasCharacterIgnoreItem) {
                continue;
            }
            if (!containIncludeCharacter) {
                if (checktile.Equals(checkMapTile)) {
                    containIncludeCharacter = true;
                }
            }
            if (checkMapTile == null || checkMapTile.character == null) {
                continue;
            }
            if (checkMapTile.character.Destroyed) {
                continue;
            }
            if (checkMapTile.character.DropOut) {
                continue;
            }
            campCheckType = checkMapTile.character.camp.campType;
            if (campCheckType == GameCampType.MapObject) {
                continue;
            }
            if (isTargetAlly) {
                if (campType != campCheckType) {
                    continue;
                }
            } else if (campType == campCheckType) {
                continue;
            }
            if (skill.IsAffectableRange(owner, positionTile, checkMapTile)) {
                collectTileCount += 1;
            }
        }
        if (!containIncludeCharacter) {
            return 0;
        }
        return collectTileCount;
    }
    public virtual bool IsSkipTile(GameMapTile tempTile) {
        return false;
    }
    /// <summary>
    /// Null, dead or dropped-out targets are skipped.
    /// </summary>
    public virtual bool IsSkipOpponent(Character target) {
        if (target == null) {
            return true;
        }
        if (target.stats.IsDead()) {
            return true;
        }
        if (target.DropOut) {
            return true;
        }
        return false;
    }
    public virtual bool IsExecuteSkill() {
        return true;
    }
    public void SetActionPhase(AIActionPhase actphase) {
        AIPhaseAction = actphase;
    }
    /// <summary>
    /// The tile is set first, giving None for null or the owner's own tile and EnableMove
    /// otherwise. A valid, selectable skill then selects it, stores the target, and turns
    /// EnableMove into EnableMoveTakeSkill; any other phase becomes InplaceTakeSkill. A skill that
    /// is not selectable leaves only the tile phase, with the earlier target kept.
    /// </summary>
    public void SetMoveTileSkillAIState(GameMapTile moveToTile, Character targetCreature = null, int skillIdx = -1) {
        SetTileToMove(moveToTile);
        if (Global.IsValidValue(skillIdx)) {
            if (!owner.skills.IsSkillSelectableInAuto(skillIdx)) {
                return;
            }
            if (!owner.skills.IsSkillSelectable(skillIdx)) {
                return;
            }
            owner.skills.SelectSkill(skillIdx);
            takenSkillTarget = targetCreature;
            if (AIPhaseAction == AIActionPhase.EnableMove) {
                SetActionPhase(AIActionPhase.EnableMoveTakeSkill);
            } else {
                SetActionPhase(AIActionPhase.InplaceTakeSkill);
            }
        }
    }
    private void SetTileToMove(GameMapTile maptile) {
        if (maptile == null) {
            AIPhaseAction = AIActionPhase.None;
        } else if (maptile.IsEqualTile(owner.assets.tile)) {
            AIPhaseAction = AIActionPhase.None;
        } else {
            AIPhaseAction = AIActionPhase.EnableMove;
        }
        moveableTile = maptile;
    }
    /// <summary>
    /// Checks that the current skill can reach the stored target from the owner's current tile.
    /// </summary>
    public override bool IsUsingSkillTarget() {
        if (takenSkillTarget == null) {
            return false;
        }
        if (takenSkillTarget.DropOut) {
            return false;
        }
        if (!owner.skills.currentSkill.IsCastableTo(owner, owner.assets.tile, takenSkillTarget.assets.tile)) {
            return false;
        }
        return true;
    }
    public virtual void CompletedSetNextSkill() {
    }
    /// <summary>
    /// In auto-play, Player and TutorialPlayer skills also need useInAutoMode. The skill must be
    /// active and pass GameRule.CheckSkillUsable, and it is selected before the MP check, so a
    /// skill rejected for low MP is still left selected.
    /// </summary>
    public bool IsEnableUsingSkill(int skillIdx) {
        if (GameConfig.instance.isAutoPlay) {
            if (owner.characterType == CharacterType.Player || owner.characterType == CharacterType.TutorialPlayer) {
                if (!owner.skills[skillIdx].useInAutoMode) {
                    return false;
                }
            }
        }
        if (!owner.skills[skillIdx].IsActive()) {
            return false;
        }
        if (!GameRule.CheckSkillUsable(skillIdx)) {
            return false;
        }
        owner.skills.SelectSkill(skillIdx);
        if (!owner.skills.currentSkill.IsNotEnoughMp) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Without specialspawn this is always false.
    /// </summary>
    public bool IsInifinityCondition(SpawnMoveType spawnType) {
        if (owner.specialspawn == null) { return false; }
        if (owner.specialspawn.aIStateDataType.moveType == spawnType) {
            return true;
        }
        return false;
    }
    public bool IsSameAIType(ChangeAIType aitype) {
        if (owner.specialspawn == null) { return false; }
        if (owner.specialspawn.aIStateDataType.changeAiType == aitype) {
            return true;
        }
        return false;
    }
    public virtual void ChangeAIBeheavior(ChangeAIType aitype) {
    }
    public void CancelNearTile() {
        nearMoveablTile = null;
    }
    /// <summary>
    /// Runs the move and skill search without acting, reads the result, then resets the per-turn
    /// state so no choice remains pending. The reported tile is moveableTile, else nearMoveablTile;
    /// the skill index is the current one only when a live target was found.
    /// </summary>
    public InfoDataAI ExecuteSimulateMove(int skillIndex) {
        InfoDataAI info = new InfoDataAI();
        SetSkillWithMapTile(skillIndex, null, null);
        MoveEnableToTile();
        NormalStateFindTakeSkillTargetSimulate(true);
        if (moveableTile != null) {
            info.findMapTile = moveableTile;
        } else {
            info.findMapTile = nearMoveablTile;
        }
        if ((takenSkillTarget != null) && !takenSkillTarget.DropOut) {
            info.findTarget = takenSkillTarget;
            info.findSkillIndex = owner.skills.currentSkillIndex;
        } else {
            info.findTarget = null;
            info.findSkillIndex = skillIndex;
        }
        EndTurnInitAiState();
        return info;
    }
    /// <summary>
    /// In-place preview: falls back to casterTile when no move tile was set.
    /// </summary>
    public InfoDataAI ExecuteSimulateMove(int skillIndex, GameMapTile casterTile) {
        InfoDataAI info = new InfoDataAI();
        SetSkillWithMapTile(skillIndex, casterTile, null);
        NormalStateFindTakeSkillTargetInPlace();
        if (moveableTile != null) {
            info.findMapTile = moveableTile;
        } else {
            info.findMapTile = casterTile;
        }
        if ((takenSkillTarget != null) && !takenSkillTarget.DropOut) {
            info.findTarget = takenSkillTarget;
            info.findSkillIndex = owner.skills.currentSkillIndex;
        } else {
            info.findTarget = null;
            info.findSkillIndex = skillIndex;
        }
        EndTurnInitAiState();
        return info;
    }
    /// <summary>
    /// Preview against a given creature; with no move tile, findMapTile stays as InfoDataAI left
    /// it.
    /// </summary>
    public InfoDataAI ExecuteSimulateMove(int skillIndex, Character targetCreature) {
        InfoDataAI info = new InfoDataAI();
        SetSkillWithMapTile(skillIndex, targetCreature.assets.tile, targetCreature);
        NormalStateNearFindTargetWithSkill();
        if (moveableTile != null) {
            info.findMapTile = moveableTile;
        }
        if ((takenSkillTarget != null) && !takenSkillTarget.DropOut) {
            info.findTarget = takenSkillTarget;
            info.findSkillIndex = owner.skills.currentSkillIndex;
        } else {
            info.findTarget = null;
            info.findSkillIndex = skillIndex;
        }
        EndTurnInitAiState();
        return info;
    }
    /// <summary>
    /// These hooks are empty here, so in this class only the first preview finds anything, through
    /// MoveEnableToTile.
    /// </summary>
    protected virtual void SetSkillWithMapTile(int skillid, GameMapTile mapTile, Character targetCreature) { }
    protected virtual void NormalStateFindTakeSkillTargetSimulate(bool useportal) { }
    protected virtual void NormalStateFindTakeSkillTargetInPlace() { }
    protected virtual void NormalStateNearFindTargetWithSkill() { }
    #endregion
}
/// <summary>
/// Base AI that holds the owner and the AI mode. Most members are empty hooks; StartGame and
/// GameOver reset the mode, and ResumeGame calls the virtual StartGame so a subclass's setup runs
/// again.
/// </summary>
public class DefaultAI : IBasicDataContainer, ICharacterAI {
    public DefaultAI(Character owner) {
        this.owner = owner;
    }
    #region property
    public AIStateMode aistatemode { get; set; }
    public Character owner { get; private set; }
    #endregion
    #region Managed method
    public virtual void StartGame() {
        aistatemode = AIStateMode.None;
    }
    public virtual void GameOver() {
        aistatemode = AIStateMode.None;
    }
    public virtual void StartCampTurn() { }
    public virtual void EndCampTurn() { }
    public virtual void StartTurn() {
    }
    public void ClearTurn() {
    }
    public virtual void EndTurn() {
    }
    public virtual void StartSystemTurn() {
    }
    public virtual void Update() { }
    public virtual void ResumeGame() {
        StartGame();
    }
    public virtual void Execute() {
    }
    /// <summary>
    /// The base never enables an AI mode change.
    /// </summary>
    public virtual bool EnableChangeAIState(byte tribalism = 0) {
        return false;
    }
    public virtual bool IsUsingSkillTarget() {
        return false;
    }
    #endregion
}
