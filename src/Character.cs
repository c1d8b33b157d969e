/*
 * Drives one combat unit on a tile map: it holds seven per-unit containers (data, assets, AI,
 * stats, skills, status effects, state machine) in a fixed-index array and forwards Unity's Update
 * and the game lifecycle calls (StartGame, StartCampTurn, StartTurn, EndTurn, ClearTurn, GameOver,
 * ResumeGame) to each non-null one in index order. A turn starts with StartTurn, which resets
 * per-turn data, sets the Move phase and queues StartTurnState then ReadyActionState. Selection
 * methods then paint tile attributes for movement or skill targeting through AIManager and
 * TileCache, and EndTurn applies tile arrival effects before it commits the new position.
 * TakeSkill resolves a cast once per hit frame: damage, heals and special effects on frame zero,
 * status effects through ApplySkillEffect, and forced moves and delayed immunity messages on the
 * last frame. Skill-driven movement is animated by a coroutine, and C# events report turn end,
 * death and raid scores to other systems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Base unit behaviour. Virtual hooks such as IsAlly, IsOpponent, IsControllable and opponentCamp
/// return fixed defaults here: any non-null character counts as an ally, nobody is an opponent,
/// nothing is controllable and there is no opponent camp. Subclasses override them to give a unit
/// its side.
/// </summary>
public class Character : MonoBehaviour
{
    /// <summary>
    /// Signatures for the events declared at the end of the class. RemoveAllEvents nulls every one
    /// of them, so subscribers must register again after a character drops out or is destroyed.
    /// </summary>
    public delegate void OnStartTurnHandler();
    public delegate void OnEndTurnHandler();
    public delegate void OnDieHandler(Character diedCharacter);
    public delegate void OnDeadHandler(Character diedCharacter);
    public delegate void OnExitStateHandler(Character character, GameState exitedState);
    public delegate void OnTileTriggerEndTurnHandler(Character chr);
    public delegate void OnGuildRaidScoreUIHandler(int reduceHP);
    public delegate void OnWorldBossRaidScoreUIHandler(int reduceHP, bool highLight);

    /// <summary>
    /// Fixed slot indexes into the containers array. Each container property setter writes both its
    /// backing field and its slot, and Update, StartGame, StartTurn, EndTurn and the other
    /// forwarding loops walk the array in this index order, so Data always runs before States. A
    /// new container needs its own index below MaxNum and MaxNum raised to match.
    /// </summary>
    private struct ContainerType
    {
        public const int Data = 0;
        public const int Assets = 1;
        public const int AI = 2;
        public const int Stats = 3;
        public const int Skills = 4;
        public const int Effects = 5;
        public const int States = 6;

        public const int MaxNum = 7;
    }

    /// <summary>
    /// Bit flags, but CheckExhuastion sets at most one of them through an else-if chain: low HP
    /// wins over stun, and stun wins over sleep.
    /// </summary>
    [System.Flags]
    private enum ExhaustionType : int
    {
        None = 0,
        LowHP = 1,
        Stun = 2,
        Sleep = 4,
    }

    //참조를 위해 별구 스크립트를 만들지 않음
    //테이블 구조체는 여기에 선언
    public struct ImmuneMessageData
    {
        public Character                target;
        public SkillEffectType          skillEffectType;
    }

    protected CharacterType             _characterType;
    public CharacterType                characterType
    {
        get { return _characterType; }
        protected set { _characterType = value; }
    }

    /// <summary>
    /// Sized by ContainerType.MaxNum. Slots stay null until the matching property is assigned, and
    /// every loop over this array skips null slots.
    /// </summary>
    private IDataContainer[]            containers = new IDataContainer[ContainerType.MaxNum];

    private GameTag                     _gametag = new GameTag();

    private ICharDataContainer          _data;
    /// <summary>
    /// Unlike the other container properties this setter is public, so outside code can swap the
    /// data container. Assigning null also clears the Data slot.
    /// </summary>
    public ICharDataContainer           data
    {
        get { return _data; }
        set { containers[ContainerType.Data] = _data = value; }
    }

    private ICharacterAsset             _assets;
    public ICharacterAsset              assets
    {
        get { return _assets; }
        protected set { containers[ContainerType.Assets] = _assets = value; }
    }

    private ICharacterAI                _ai;
    public ICharacterAI                 ai
    {
        get { return _ai; }
        protected set { containers[ContainerType.AI] = _ai = value; }
    }

    private StatContainer               _stats;
    public StatContainer                stats
    {
        get { return _stats; }
        protected set { containers[ContainerType.Stats] = _stats = value; }
    }

    private SkillContainer              _skills;
    public SkillContainer               skills
    {
        get { return _skills; }
        protected set { containers[ContainerType.Skills] = _skills = value; }
    }

    /// <summary>
    /// Counts the indexes gathered by InitSkillLenth, not every skill slot. Before Start has run,
    /// or when no slot holds an active skill, it is zero.
    /// </summary>
    public int                          activeSkillCount
    {
        get { return activeSkillIndexList.Count; }
    }

    private StatusEffectContainer       _effets;
    public StatusEffectContainer        effects
    {
        get { return _effets; }
        protected set { containers[ContainerType.Effects] = _effets = value; }
    }

    private GameStateMachine            _states;
    public GameStateMachine             states
    {
        get { return _states; }
        protected set { containers[ContainerType.States] = _states = value; }
    }

    /// <summary>
    /// Only readable from outside; subclasses alone can change it through the protected field.
    /// </summary>
    protected bool                      _Isolated = false;
    public bool                         Isolated
    {
        get { return _Isolated; }
    }
    public bool                         IsTutorialInProgress { get; protected set; }

    /// <summary>
    /// Set by SetSpawnSequence to this character's index in its camp. It stays 0 when the character
    /// is not found there.
    /// </summary>
    public int                          sequenceNumber { get; private set; }
    public Camp                         camp { get; set; }
    /// <summary>
    /// The base class returns null. TakeSkillFromTile passes this value to RemoveSkillOpponentCamp,
    /// which enumerates it, so occupation tiles rely on a subclass returning a real camp.
    /// </summary>
    public virtual Camp                 opponentCamp { get{ return null; } }
    public ActionPhase                  currentAction { get; set; }

    //원래 자리한 타일
    private GameMapTile                 _orgPositionTile;
    public GameMapTile                  orgPositionTile
    {
        get { return _orgPositionTile; }
    }
    /// <summary>
    /// orgPositionTile is the tile the character held when its turn began. ClearTurn puts the
    /// character back on it, EndTurn refreshes it after arrival effects, and RefreshActionMarks
    /// draws movement marks from it.
    /// </summary>
    public void                         SetOrgPositionTile(GameMapTile iOrgPositionTile)
    {
        _orgPositionTile = iOrgPositionTile;
    }

    /// <summary>
    /// Set to true by SetLastPositionTile when the same tile is recorded twice in a row. Nothing in
    /// this class sets it back to false except the public setter.
    /// </summary>
    private bool                        _haveStayedHistory = false;
    public bool                         haveStayedHistory
    {
        get { return _haveStayedHistory; }
        set { _haveStayedHistory = value; }
    }

    //저저번 턴 위치한 타일
    private GameMapTile					_lastPositionTile;
    public GameMapTile					lastPositionTile
    {
        get { return _lastPositionTile; }
    }
    /// <summary>
    /// A null tile is ignored, so the previous record is kept. Example: EndTurn records tile A, and
    /// the next EndTurn records tile A again, so haveStayedHistory becomes true; recording tile B
    /// instead only replaces the stored tile.
    /// </summary>
    public void							SetLastPositionTile(GameMapTile iLastPositionTile)
    {
        if (iLastPositionTile == null)
            return;

        //위치정보가 갱신되는지 체크
        if (_lastPositionTile != null)
        {
            if (_lastPositionTile == iLastPositionTile)
                _haveStayedHistory = true;
        }

        _lastPositionTile = iLastPositionTile;
    }

    //스탯 업데이트 Attack 또는 CalculateCastPower 에서 대상이 준 스킬을 기억
    private Skill						_lastActiveSkill;
    public Skill						lastActiveSkill
    {
        get { return _lastActiveSkill; }
    }
    /// <summary>
    /// Scans skill slots 0 to 4 for a skill whose data id matches. The loop does not stop at the
    /// first hit, so when slots 1 and 3 both match, slot 3 is the one kept. With no match the
    /// previous lastActiveSkill stays.
    /// </summary>
    public void							SetLastActiveSkill(int ilastActiveSkillId)
    {
        for (int i = 0; i < 5; i++)
        {
            if (skills[i] == null)
                continue;

            if (skills[i].data == null)
                continue;

            if (skills[i].data.skillId != ilastActiveSkillId)
                continue;

            SetLastActiveSkill(skills[i]);
        }
    }
    /// <summary>
    /// A null argument leaves the stored skill unchanged rather than clearing it.
    /// </summary>
    public void							SetLastActiveSkill(Skill ilastActiveSkill)
    {
        if (ilastActiveSkill == null)
            return;

        _lastActiveSkill = ilastActiveSkill;
    }

    public GameTag						gametag
    {
        get { return _gametag; }
    }
    private UnityEngine.Vector3			_boundsSize;
    public UnityEngine.Vector3			boundsSize
    {
        get { return _boundsSize; }
    }
    private UnityEngine.Vector3			_offsetOnTile;
    public UnityEngine.Vector3			offsetOnTile
    {
        get { return _offsetOnTile; }
    }

    /// <summary>
    /// Starts at -1, and EndCampTurn sets it back to -1. Each assignment is pushed to the HUD when
    /// both assets and its HUD exist.
    /// </summary>
    private int _turnNo = -1;
    public int                          turnNo
    {
        get { return _turnNo; }
        set
        {
            _turnNo = value;
            if (assets != null && assets.hud != null)
                assets.hud.SetTurnNo(_turnNo);
        }
    }

    /// <summary>
    /// Both delays are static, so they are shared by every character. InitDataStartTurn on any
    /// character resets them to 0, and ActionWhenArriveAtTile sets endTurnDelay to 0.2 seconds when
    /// a tile skill or a map item was taken.
    /// </summary>
    public static float					endTurnDelay { get; set; }
    public static float					completeMovingPhaseDelay { get; set; }

    public bool							isRunningAI { get; protected set; }

    /// <summary>
    /// True once ActionWhenArriveAtTile has applied a tile skill or an item this turn.
    /// InitDataStartTurn clears it.
    /// </summary>
    private bool                        _IsArrivalEffected = false;
    public bool							IsArrivalEffected
    {
        get { return _IsArrivalEffected; }
    }

    /// <summary>
    /// Recomputed only by CheckExhuastion; DecideAnimationChanging reads it through IsExhuastion to
    /// pick between the idle and CC animations.
    /// </summary>
    private ExhaustionType              exhaustionType;

    public static GameMapTile           backupOrgTile = null;
    /// <summary>
    /// Guards RemarkAdvantageDisAdvantageTiles so the map-wide advantage marking runs once per
    /// turn. InitDataStartTurn clears it.
    /// </summary>
    public bool                         didAdvantageSet = false;

    //즉시 면역으로 사라진 스킬들 저장
    protected List<SkillEffectType>	_immuneSkillEffectList = new List<SkillEffectType>();
    public List<SkillEffectType>		immuneSkillEffectList
    {
        get { return _immuneSkillEffectList; }
    }

    protected string				_creatureName = string.Empty;
    public string					creatureName
    {
        get { return _creatureName; }
    }
    
    private SoulGearPetAnimation _soulGearPetAnimation = null;
    public SoulGearPetAnimation soulGearPetAnimation
    {
        get { return _soulGearPetAnimation; }
    }

    public void						SetSoulGearPetAnimation(SoulGearPetAnimation iSoulGearPetAnimation)
    {
        _soulGearPetAnimation = iSoulGearPetAnimation;
    }

    /// <summary>
    /// Read by DestoryChildObject, which only acts on NormalOptionType spawns.
    /// </summary>
    public SpawnContainerAdditionalData	specialspawn = null;
    [System.NonSerialized]
    public float						spawningScale;

    /// <summary>
    /// Rewritten in TakeSkill after every direct-damage effect. IsDestroyed sends it with the stack
    /// trace when it reports a destroyed character.
    /// </summary>
    public string lastDamageLog = string.Empty;

    bool								destroyed;
    public bool							Destroyed
    {
        get { return destroyed; }
    }
    public void							SetDestroyed(bool value) { destroyed = value; }


    /// <summary>
    /// Only changed through SetHasDead; this class never reads it itself.
    /// </summary>
    bool								_hasDead = false;
    public bool							HasDead
    {
        get { return _hasDead; }
    }
    public void							SetHasDead(bool value) { _hasDead = value; }

    //더이상 전투에 참여 불가능
    bool								dropOut;
    public bool							DropOut
    {
        get { return dropOut; }
    }
    /// <summary>
    /// Destroyed is made to follow DropOut. On true it also unhooks the stat and status-effect
    /// handlers, nulls every event and clears both immunity lists. Setting false clears Destroyed
    /// again but does not register the handlers back.
    /// </summary>
    public void							SetDropOut(bool value)
    {
        dropOut = value;

        SetDestroyed(dropOut);

        if (dropOut == true)
        {
            UnregisterEvent();
            RemoveAllEvents();

            if (immuneMessageData != null)
                immuneMessageData.Clear();

            if (immuneSkillEffectList != null)
                immuneSkillEffectList.Clear();
        }
    }

    /// <summary>
    /// Stored as an ObscuredFloat from the anti-cheat library and converted to float when read.
    /// SetWorldBossRaidScoreOffset writes it; WorldBossRaidDamageScoreEvent applies it.
    /// </summary>
    protected CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _worldBossRaidScoreOffset = 0f;

    public float                        worldBossRaidScoreOffset
    {
        get { return _worldBossRaidScoreOffset; }
    }
    /// <summary>
    /// 월드보스 레이드 큐브에 적중했을때 점수가 얼마나 추가지급 되는지에 대한 수치를 저장한다.
    /// </summary>
    public void                         SetWorldBossRaidScoreOffset()
    {
        // Only tags containing "Boss" are parsed. The part after the first dash is read as a
        // percent: a tag "Boss-25" splits into "Boss" and "25", giving 25 * 0.01 = 0.25. A tag
        // with no dash, or a non-numeric second part, leaves the offset as it was (0 by default).
        if (gametag.IsContainName("Boss"))
        {
            string[] splitted = gametag.tagName.Split('-');

            if (splitted.Length > 1)
            {
                int iTempOffset = 0;
                if (int.TryParse(splitted[1], out iTempOffset))
                {
                    float OffsetRate = (float)iTempOffset * 0.01f;
                    _worldBossRaidScoreOffset = OffsetRate;
                }
            }
        }
    }

    /// <summary>
    /// Set by GameOver before the containers are told; nothing in this class sets it back.
    /// </summary>
    protected bool						isContainerGameOver = false;
    protected int						makeCreature { get; set; }
    /// <summary>
    /// Slot indexes into skills, not skill ids. InitSkillLenth fills it once, and
    /// CollectCastableTilesBySkillCasting walks it in order, so index 0 of this list decides which
    /// skill drives the recognized-target markers.
    /// </summary>
    public List<int>					activeSkillIndexList = new List<int>();

    public virtual bool                 IsStartTurn()
    {
        return !stats.IsDead();
    }

    /// <summary>
    /// A character cannot act while dead or while any stun, sleep or second sleep effect is takable
    /// from any container.
    /// </summary>
    public virtual bool IsActable()
    {
        return !((stats.IsDead()) || (effects.HasTakableEffect(SkillEffectType.Stun, StatusEffectContainerType.All) ||
            effects.HasTakableEffect(SkillEffectType.Sleep, StatusEffectContainerType.All) ||
            effects.HasTakableEffect(SkillEffectType.Sleep2, StatusEffectContainerType.All)));
    }

    /// <summary>
    /// True while the state machine is in a move, attack, awakening attack or cooperative play
    /// state.
    /// </summary>
    public bool                         IsActing()
    {
        return states.IsEqualState<MoveState>() || states.IsEqualState<AttackState>() || 
            states.IsEqualState<AwakeningAttackState>() || states.IsEqualState<AwakeningAttackVer2State>() ||
            states.IsEqualState<CoopPreparationState>() || states.IsEqualState<CoopOffenseState>() || states.IsEqualState<CoopDefenseState>();
    }

    //특정 행동을 해야 하는가? 조종중인지 확인하기 용
    public bool							IsMovableState()
    {
        return currentAction == ActionPhase.Move ||
            isRunningAI == true;
    }
    //이동 가능함?
    public bool							CanMove()
    {
        if (IsActable() == false)
            return false;

        return canMoveCount > 1;
    }

    //이동할 수 있는 타일임?
    public bool							IsMovableTo(GameMapTile targetTile)
    {
        if (IsMovableState() == false)
            return false;

        return targetTile.IsEnableToMove();
    }

    //캐스팅 가능함?
    public bool							IsCastable()
    {
        return skills.currentSkill.IsCastable();
    }

    public virtual bool                 IsControllable()
    {
        return false;
    }

    public virtual bool                 IsAlly(Character rhs)
    {
        return rhs != null;
    }

    public virtual bool                 IsOpponent(Character rhs)
    {
        return false;
    }

    /// <summary>
    /// BattleManager decides whether the current tile is a retract portal.
    /// </summary>
    public bool                         IsRetractPortal()
    {
        if (BattleManager.instance.IsRetractPortal(assets.tile))
            return true;

        return false;
    }

    /// <summary>
    /// A portal under the character is not usable while it is stunned or asleep. If the effects
    /// container is absent the effect check is skipped and the portal counts as usable.
    /// </summary>
    public bool                         IsPortalTile()
    {
        if (assets.tile.portal == null)
            return false;

        if (effects != null)
        {
            if (effects.HasTakableEffect(SkillEffectType.Stun, StatusEffectContainerType.All) ||
                effects.HasTakableEffect(SkillEffectType.Sleep, StatusEffectContainerType.All) ||
                effects.HasTakableEffect(SkillEffectType.Sleep2, StatusEffectContainerType.All))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Beyond IsPortalTile, the link must be open, a linked portal must exist and its tile must
    /// hold no character; items on that tile are not counted.
    /// </summary>
    public bool                         IsEnablePortal()
    {
        if (IsPortalTile() == false)
            return false;

        if (assets.tile.portal.IsClosedLink)
            return false;

        if (assets.tile.portal.linkedPortal == null)
            return false;

        if (assets.tile.portal.linkedPortal.tile.HasCharacterIgnoreItem)
            return false;

        return true;
    }

    public bool                         IsExhuastion()
    {
        return exhaustionType != ExhaustionType.None;
    }

    public void                         CheckExhuastion()
    {
        // Exits without touching exhaustionType when the character is destroyed or dropped out, so
        // the last value stays. IsDestroyed also sends a log report when it returns true.
        if (IsDestroyed() || DropOut)
            return;

        int maxHp = stats.maxHp;
        exhaustionType = ExhaustionType.None;

        // hp * 5 <= maxHp means HP is at or below 20 percent. Example: maxHp 1000 and hp 200 gives
        // 1000 <= 1000, so LowHP is set; hp 201 gives 1005 and falls through to the stun check. A
        // maxHp of 0 skips the low-HP test entirely.
        if (maxHp > 0 && stats.hp * 5 <= maxHp)
        {
            exhaustionType |= ExhaustionType.LowHP;
        }
        else if (effects.HasTakableEffect(SkillEffectType.Stun, StatusEffectContainerType.All))
        {
            exhaustionType |= ExhaustionType.Stun;
        }
        else if (effects.HasTakableEffect(SkillEffectType.Sleep, StatusEffectContainerType.All) ||
            effects.HasTakableEffect(SkillEffectType.Sleep2, StatusEffectContainerType.All))
        {
            exhaustionType |= ExhaustionType.Sleep;
        }
    }

    public virtual bool                 IsLordMapObject()
    {
        return false;
    }

    public virtual bool                 IsMapObject()
    {
        return false;
    }

    /// <summary>
    /// Adds every RangeUp effect tied to this skill's id to the table range. Each value is cast to
    /// int on its own, so 1.5 becomes 1. Example: base range 3 with two +1 RangeUp effects gives 5.
    /// </summary>
    public int                          GetSkillRange(Skill castSkill)
    {
        int range = castSkill.data.range;

        List<StatusEffect> rangeUpEffects = effects.GetTakableEffectList(SkillEffectType.RangeUp, castSkill.data.skillId, StatusEffectContainerType.All);
        foreach (StatusEffect rangeUpEffect in rangeUpEffects)
        {
            range += (int)rangeUpEffect.finalEffectValue(SkillEffectType.RangeUp);
        }

        return range;
    }

    /// <summary>
    /// Classifies one target tile for movement marking. IsIncludeBoudary widens reach by one tile
    /// so the outer ring can be shown: with movingRange 3, distance 4 is allowed with the boundary
    /// and only 3 without. Checks run in order: same tile, tile flag, enemy on target, distance,
    /// floor, upper tile, then path length.
    /// </summary>
    private TileMoveableType            IsMovableTo(GameMapTile start, GameMapTile target, byte movingRange, bool generatePathGrid, bool moveToOtherFloor, bool IsIncludeBoudary)
    {
        if (start == target)
            return TileMoveableType.Moveable;

        if (target.IsMovableTile(this, false) == false)
            return TileMoveableType.None;

        // During the player camp's turn a live monster on the target, within boundary reach, marks
        // it HasOtherCharacter; during the opponent camp's turn a live player does the same.
        switch (GameStage.instance.currentCamp.campType)
        {
            case GameCampType.Player0:
                if (target.monster != null && target.monster.stats.IsDead() == false &&
                    IsIncludeBoudary && start.GetDistance(target, false) < movingRange + 1)
                    return TileMoveableType.HasOtherCharacter;
                break;
            case GameCampType.Opponent0:
                if (target.player != null && target.player.stats.IsDead() == false &&
                    IsIncludeBoudary && start.GetDistance(target, false) < movingRange + 1)
                    return TileMoveableType.HasOtherCharacter;
                break;
        }

        int distance = start.GetDistance(target, false);
        if ((distance > movingRange && IsIncludeBoudary == false) || distance > movingRange + 1)
            return TileMoveableType.FarWay;

        if (moveToOtherFloor == false && start.indexY != target.indexY)
            return TileMoveableType.DiffHeight;

        if (GameStage.currentMap.HasUpperTile(target))
            return TileMoveableType.HasUpperTile;

        // FindPath is told whether this is a Player-type character; a character that has dropped
        // out is passed as not a player.
        bool isPlayer = (this != null && DropOut == false) ? characterType == CharacterType.Player : false;
        List<PathFinderNode> path = GameStage.currentMap.FindPath(start, target, isPlayer);
        if (path == null)
            return TileMoveableType.None;

        // The boundary pass reports a tile as FarWay when its path needs movingRange + 2 or more
        // nodes, and records it with AIManager as a boundary tile for the camp whose turn it is.
        // Example: movingRange 3 and a path of 5 nodes is stored as boundary.
        if (IsIncludeBoudary)
        {
            CharacterType boundaryCharacterType = CharacterType.None;
            switch (GameStage.instance.currentCamp.campType)
            {
                case GameCampType.Player0:
                    boundaryCharacterType = CharacterType.Player;
                    break;
                case GameCampType.Opponent0:
                    boundaryCharacterType = CharacterType.Monster;
                    break;
            }

            if (movingRange + 2 <= path.Count)
            {
                AIManager.instance.InputBoudaryTile(boundaryCharacterType, target);
                return TileMoveableType.FarWay;
            }
        }

        // Otherwise a path of at most movingRange + 1 nodes is moveable; with movingRange 3 that
        // is up to 4 nodes. Longer paths without the boundary option give None.
        if (path.Count <= movingRange + 1)
            return TileMoveableType.Moveable;

        return TileMoveableType.None;
    }

    /// <summary>
    /// Rebuilds CastableSkillDic from a given position. For each active, non-passive skill it
    /// collects the tiles in its range and records the skill id once any tile is castable from
    /// there. Only the first active skill also marks recognized targets: tiles with a live
    /// character of a fitting target type, skipped while this character is stunned or asleep. A
    /// null position still clears both results.
    /// </summary>
    public virtual void                 CollectCastableTilesBySkillCasting(GameMapTile positionTile)
    {
        BattleManager.instance.ClearReconizeTarget();

        if (CastableSkillDic != null)
            CastableSkillDic.Clear();

        if (positionTile == null)
            return;

        for (int i = 0; i < activeSkillCount; i++)
        {
            Skill skill = skills[activeSkillIndexList[i]];
            if (skill == null || skill.IsPassive())
                continue;

            int range = GetSkillRange(skill);
            RangeType rangeType = (RangeType)skill.data.skillRangeType;
            PathPoint findPathPoint = new PathPoint(positionTile.indexX, positionTile.indexY, positionTile.indexZ);

            BetterList<PathPoint> collectTiles = AIManager.instance.GetTypeTiles(rangeType, range, findPathPoint, findTileOptions.ByCharacterForSkillRange);
            if (collectTiles == null)
                continue;

            for (int j = 0; j < collectTiles.size; j++)
            {
                // The map indexer takes Y, Z, X in that order, which is why the path point fields
                // are passed in reverse.
                GameMapTile maptile = GameStage.currentMap[collectTiles[j].Y, collectTiles[j].Z, collectTiles[j].X];
                if (maptile == null)
                    continue;

                // The dictionary only ever receives true, so IsThereCastingTargetAtSkill
                // effectively asks whether the skill id was recorded at all.
                if (skill.IsCastableTo(this, positionTile, maptile) && CastableSkillDic.ContainsKey(skill.data.skillId) == false)
                    CastableSkillDic.Add(skill.data.skillId, true);

                //인식 대상 표시는 첫 번째 스킬 기준
                if (i != 0)
                    continue;

                if (maptile.HasOnlyMoveCharacter == false)
                    continue;

                if (maptile.character.stats.IsDead())
                    continue;

                if (effects.HasTakableEffect(SkillEffectType.Stun, StatusEffectContainerType.All) ||
                    effects.HasTakableEffect(SkillEffectType.Sleep, StatusEffectContainerType.All) ||
                    effects.HasTakableEffect(SkillEffectType.Sleep2, StatusEffectContainerType.All))
                    continue;

                if (skill.IsProperSkillTargetType(this, maptile.character) == false)
                    continue;

                TileAttribute targetAttribute = skill.IsTargetTypeAlly() ?
                    TileAttribute.CastableTileWithAlly : TileAttribute.CastableTileWithEnemy;
                BattleManager.instance.AddReconizeTarget(maptile, targetAttribute);
            }
        }
    }

    /// <summary>
    /// Counts moveable tiles before collecting castable skills, both from AIManager's current
    /// buffers and the current tile.
    /// </summary>
    public void                         RefreshSkillInfoInTile()
    {
        CountMoveableTiles();
        CollectCastableTilesBySkillCasting(assets.tile);
    }

    /// <summary>
    /// Reads AIManager's shared buffer size, so the value reflects whatever marking last filled
    /// that buffer, not this character's own search.
    /// </summary>
    public void                         CountMoveableTiles()
    {
        canMoveCount = AIManager.instance.enableTileBuffer.size;
    }

    /// <summary>
    /// Hands the current tile to TeleportState through ExecuteState, unlike the PushToBack calls
    /// elsewhere that queue a state behind others.
    /// </summary>
    public void                         UsePortal()
    {
        states.ExecuteState<TeleportState>(assets.tile);
    }

    public void                         RetractPortal()
    {
        states.ExecuteState<RetractTeleportState>(assets.tile);
    }

    public int							skillMoveDelta	= 0;
    private SkillMoveData _curSkillMoveData = null;

    protected int						canMoveCount = 0;

    private CapsuleCollider				meshCollider = null;

    /// <summary>
    /// Maps skill id to true for skills that had a castable tile at the last
    /// CollectCastableTilesBySkillCasting; cleared at the start of each collection.
    /// </summary>
    protected System.Collections.Generic.Dictionary<int, bool> CastableSkillDic = new Dictionary<int, bool>();

    //인게임 체크를 위함 
    public readonly long				localInstanceID = GameRule.instance.GenerateInstanceID();
    public long							instanceID = -1;

	protected virtual void              Awake()
	{
		characterType = CharacterType.None;
	}

    /// <summary>
    /// 해당 캐릭터에 대한 기본적인 변수를 생성한다.
    /// </summary>
    /// <param name="chardata"></param>
    public virtual void					Init(CreatureData chardata)
    {
        states				= new GameStateMachine(this);
        skills				= new SkillContainer(this);
        effects				= new StatusEffectContainer(this);

        if (chardata != null)
            _creatureName = chardata.name;
    }
    /// <summary>
    /// Runs after Init: builds the active skill index list, then hooks stat and status-effect
    /// updates.
    /// </summary>
    void                    Start()
    {
        makeCreature = 0;

        InitSkillLenth();
        RegisterEvent();
    }
    private void                        OnEnable()
    {

    }

    private void                        OnDisable()
    {

    }

    /// <summary>
    /// Unhooks events first so no handler runs on a half-torn-down object. Assigning null through
    /// the property setters also empties the matching containers slots, so Update stops forwarding
    /// to them. The HUD object is destroyed with the character.
    /// </summary>
    protected virtual void OnDestroy()
    {
        UnregisterEvent();
        RemoveAllEvents();

        if (assets != null)
        {
            if (assets.hud != null)
            {
                GameObject.Destroy(assets.hud.gameObject);
                assets.hud = null;
            }
        }
        data = null;
        states = null;
        assets = null;
        ai = null;
        stats = null;
        skills = null;

        if (immuneMessageData != null)
            immuneMessageData.Clear();

        if (immuneSkillEffectList != null)
            immuneSkillEffectList.Clear();

        // After this, IsDestroyed returns true both from the flag and from the null stats and
        // assets.
        SetDestroyed(true);
    }

    private List<ImmuneMessageData>     immuneMessageData = new List<ImmuneMessageData>();

    /// <summary>
    /// Every frame each assigned container gets its own Update, in ContainerType index order.
    /// </summary>
    void                    Update()
    {
        for (int i = 0; i < containers.Length; i++)
        {
            if (containers[i] != null)
            {
                containers[i].Update();
            }
        }
    }

    /// <summary>
    /// Linear search of the camp for this exact instance. If it is not found, sequenceNumber keeps
    /// its previous value.
    /// </summary>
    public void					SetSpawnSequence()
    {
        for (int i = 0; i < camp.Count; i++)
        {
            if (this != camp[i])
                continue;

            sequenceNumber = i;
            break;
        }
    }

    /// <summary>
    /// Runs once: if any index was already recorded it returns at once. It looks at slots 0 to 4
    /// and keeps those with data that report IsActive. Example: active skills in slots 0 and 3, an
    /// empty slot 1 and a passive in slot 2 give [0, 3] and an activeSkillCount of 2.
    /// </summary>
    protected virtual void		InitSkillLenth()
    {
        if (this.activeSkillCount > 0)
            return;

        for (int i = 0; i < 5; i++)
        {
            if (skills == null)
                return;

            if (skills[i] == null)
                continue;

            if (skills[i].data == null)
                continue;

            if (skills[i].IsActive() == false)
                continue;

            activeSkillIndexList.Add(i);
		}
	}

	protected virtual void		InitAI()
    {

    }

    /// <summary>
    /// A potential on the character or on its equipment adds the matching immunity. Entries are not
    /// checked for duplicates, so a second call adds them again; HasImmuneEffect answers the same
    /// either way.
    /// </summary>
    protected virtual void      InitImmuneData()
    {
        if ((data.HasPotential(PotentialType.ImmuneStune) == true) ||
            (data.HasEquipmentPotential(PotentialType.ImmuneStune) == true))
        {
            _immuneSkillEffectList.Add(SkillEffectType.Stun);
        }

        if ((data.HasPotential(PotentialType.ImmuneCharmed) == true) ||
            (data.HasEquipmentPotential(PotentialType.ImmuneCharmed) == true))
        {
            _immuneSkillEffectList.Add(SkillEffectType.Charm);
        }

        if ((data.HasPotential(PotentialType.ImmuneConfuse) == true) ||
            (data.HasEquipmentPotential(PotentialType.ImmuneConfuse) == true))
        {
            _immuneSkillEffectList.Add(SkillEffectType.Confuse);
        }
    }

    /// <summary>
    /// 들어온 SkillEffectType이 면역리스트에 있는지 확인한다.
    /// </summary>
    /// <param name="skillEffectType"></param>
    /// <returns></returns>
    public bool							HasImmuneEffect(SkillEffectType skillEffectType)
    {
        foreach (SkillEffectType effectItem in _immuneSkillEffectList)
		{
			if( skillEffectType == SkillEffectType.Target_pull &&
				effectItem == SkillEffectType.PullTarget )
			{
				return true;
			}
			if( skillEffectType == SkillEffectType.Target_push &&
				effectItem == SkillEffectType.PushTarget )
			{
				return true;
			}

            if (effectItem == skillEffectType)
                return true;
        }

        // 장비 포텐셜 중 SkillEffect 를 무시하는 효과가 있는데 ( 타겟 이펙트로 ) 이 효과까지 면역스킬리스트에 넣으면
        // 효과가 사라진다. 
        //IgnoreEffectType 일 경우 아래 for 문을 통해 체킹한다.
        List<StatusEffect> statusEffectList = effects.GetAllTakableEffects(SkillEffectType.IgnoreEffectType, StatusEffectContainerType.All);

        foreach(StatusEffect statusEffect in statusEffectList)
        {
            // 현재 가지고 있는 이펙트 중에 IgnoreEffectType 인 효과가 들어온 skillEffectType이랑 같은지 체크한다.
            if ((byte)statusEffect.statusEffectData.preconValue == (byte)skillEffectType)
                return true;
        }

        return false;
    }

	/// <summary>
	/// Each assigned container gets StartGame in index order before InitDataStartTurn, which needs
	/// assets.tile to be set.
	/// </summary>
	public virtual void					StartGame()
	{
        int iCounter = 0;

        foreach (var c in containers)
        {
            if (c == null)
                continue;

            c.StartGame();
            iCounter++;
        }

		InitDataStartTurn();

		SpeakMonsterManager.instance.CheckAwalysSpeakSelf(this);
	}

	/// <summary>
	/// Passive skills are applied after every character has run StartGame.
	/// </summary>
	public virtual void                 LateStartGame()
	{
		skills.ApplyPassiveSkill();
	}

	public virtual void                 PostStartGame()
	{
	}

    /// <summary>
    /// 던전에 필요한 패시브 이팩트를 세팅한다.
    /// </summary>
    /// <param name="characterType"></param>
    public void                         ApplyDungeonPassiveSkill(CharacterType characterType)
    {
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon ||
            GameStage.instance.stageType == GameStageType.NightMare ||
            GameStage.instance.stageType == GameStageType.TicketDungeon ||
            GameStage.instance.IsEnableDungeonPassiveSkillStage() ||
            GameStage.instance.stageType == GameStageType.Defense)
        {
            List<int> buffPassiveList = PVPManager.instance.GetDungeonBuffPassiveSkillIdList(characterType,
                DungeonManager.instance.curDungeonId);

            for (int i = 0; i < buffPassiveList.Count; i++)
            {
                skills.AddAndApplyDungeonPassiveSkill(buffPassiveList[i]);
            }
        }
        else if (GameStage.instance.stageType == GameStageType.ArcadeDungeon)
        {
            List<int> buffPassiveList = ArcadeDungeonManager.instance.GetRuleBuffPassives();

            for (int i = 0; i < buffPassiveList.Count; i++)
            {
                skills.AddAndApplyArcadeDungeonPassiveSkill(buffPassiveList[i]);
            }
        }
    }

    /// <summary>
    /// Sets isContainerGameOver before telling each container.
    /// </summary>
    public void GameOver()
    {
        isContainerGameOver = true;
        foreach (var c in containers)
        {
            if (c == null)
                continue;

            c.GameOver();
        }
    }

    public virtual void					StartCampTurn()
    {
        foreach (var c in containers)
        {
            if (c == null)
                continue;

            c.StartCampTurn();
        }
    }

    /// <summary>
    /// turnNo goes back to -1 after the containers run, and the setter pushes that to the HUD.
    /// </summary>
    public virtual void					EndCampTurn()
    {
        foreach (var c in containers)
        {
            if (c == null)
                continue;

            c.EndCampTurn();
        }

        turnNo = -1;
    }

    /// <summary>
    /// Resets per-turn flags and the shared static delays, takes the current tile as the turn's
    /// start tile, reselects the default active skill and clears BattleManager's portal tile
    /// information. lastPositionTile is only seeded when it is still null, so haveStayedHistory is
    /// not triggered here.
    /// </summary>
    protected void InitDataStartTurn()
    {
        didAdvantageSet = false;

        _IsArrivalEffected = false;

        endTurnDelay = 0;
        completeMovingPhaseDelay = 0;

        SetOrgPositionTile(this.assets.tile);

        skills.InitActiveSkill();

        ResetMemberTurn();

        BattleManager.instance.ClearPortalTileInformation();

        if (lastPositionTile == null)
            SetLastPositionTile(this.assets.tile);

        skillMoveDelta = 0;
    }

    /// <summary>
    /// The base class always starts a turn in the Move phase; subclasses can override this.
    /// </summary>
    protected virtual void		InitActionPhaseStartTurn()
    {
        currentAction = ActionPhase.Move;
    }


    protected void UpdateContainerStartTurn()
    {
        foreach (var c in containers)
        {
            if (c == null)
                continue;

            c.StartTurn();
        }
    }

    /// <summary>
    /// The order matters: per-turn data and the Move phase are set before the containers'
    /// StartTurn, then the HUD refreshes, then StartTurnState and ReadyActionState are queued to
    /// run one after the other.
    /// </summary>
    public virtual void StartTurn()
    {
        InitDataStartTurn();

        InitActionPhaseStartTurn();

        UpdateContainerStartTurn();

        if(assets.hud != null)
            assets.hud.UpdateHud();

        states.PushToBack<StartTurnState>();
        states.PushToBack<ReadyActionState>();
    }

    public virtual void ResumeStartTurn()
    {
        
    }

    /// <summary>
    /// 스태프의 턴 정보를 초기화한다.
    /// </summary>
    public virtual void ResetMemberTurn()
    {
        stats.ResetMemberTurn();
    }

    /// <summary>
    /// 소속에 따라 시작턴 캐릭터만 조종되게 한다.
    /// </summary>
    public virtual void SetStartTurnCharacter()
    {
        EnableTouch(false);
        stats.StartCharacterTurn();
    }

    /// <summary>
    /// Arrival effects run before orgPositionTile is refreshed, because ActionWhenArriveAtTile
    /// compares the turn's start tile with the current tile to decide whether to fire
    /// OnTileTriggerEndTurnEvent. The AI grid is also reset around the old start tile before it is
    /// replaced.
    /// </summary>
    public virtual void EndTurn()
    {
        BattleManager.instance.ClearReconizeTarget();
        JPVoiceTableManager.instance.JPVoiceRefresh();

        ActionWhenArriveAtTile();

        AIManager.instance.EnableResetGrid(orgPositionTile);
        AIManager.instance.LockReleaseBoundarayTile(TileLockBuffer.UnLock);

        GUIManager.instance.uiGameGUI.EndTurn();

        //원본정보 갱신
        SetOrgPositionTile(this.assets.tile);

        // End-of-turn effect invocations run after the position is committed, so they see the
        // final tile.
        effects.UpdateInvocations(UpdatingInvocationTiming.EndTurn);

        //턴 진행에 필요한 정보 갱신
        SetLastPositionTile(this.assets.tile);
        currentAction = ActionPhase.None;

        for (int i = 0; i < containers.Length; i++)
        {
            if (containers[i] != null)
            {
                containers[i].EndTurn();
            }
        }

        UnRegisterActionButton();

        // Subscribers hear about the turn end only after every container has finished EndTurn.
        if (OnEndTurnEvent != null)
            OnEndTurnEvent();
    }

    /// <summary>
    /// Undoes the turn instead of committing it: marks are cleared, the character goes back to
    /// orgPositionTile with a zero local offset, and the containers get ClearTurn rather than
    /// EndTurn.
    /// </summary>
    public virtual void ClearTurn()
    {
        UnsetGameObjectMarks();
        BattleManager.instance.ClearReconizeTarget();

        AIManager.instance.EnableResetGrid(orgPositionTile);
        AIManager.instance.LockReleaseBoundarayTile(TileLockBuffer.UnLock);

        GUIManager.instance.uiGameGUI.ClearTurn();

        this.assets.tile = orgPositionTile;
        this.transform.localPosition = Vector3.zero;
        currentAction = ActionPhase.None;

        for (int i = 0; i < containers.Length; i++)
        {
            if (containers[i] != null)
            {
                containers[i].ClearTurn();
            }
        }

        UnRegisterActionButton();
    }
    protected virtual void RegisterActionButton()
    {

    }
    protected virtual void UnRegisterActionButton()
    {

    }
    //이동 시작
    public virtual void StartAction()
    {
        if (stats.IsDead() == true)
            return;

        if (GameStage.instance.isStartGame == false)
            return;
    }

    public virtual void EndAction()
    {
    }

	//상태 머신이 끝난 시점에 호출되는 콜백 메서드
	public virtual void OnExitState(GameState exitedState)
    {
        if (exitedState is IdleState)
            return;

        states.PushToBack<IdleState>();

        if ((exitedState is SpawnState == true) ||
            (exitedState is DamageState == true) ||
            (exitedState is TeleportState == true))
        {
            return;
        }

        StartCoroutine(WaitForEndingOfAction());
	}

    private IEnumerator WaitForEndingOfAction()
    {
        yield return new WaitForSeconds(GameRule.instance.actionChangingDelay);

        EndAction();
    }

	public virtual void ProcessActionNone()
	{

	}

    public virtual void ReturnMoveAction()
    {
    }

    public virtual void ReturnTargetOnAction()
    {

    }
    
    public virtual void	ProcessCastAction(GameMapTile target, bool isClearPrevMarks = true)
	{
	}
	public virtual void ShowIconInMonsterRange()
    {

    }

    protected virtual void HideIconInMonsterRange()
    {
    }

    /// <summary>
    /// True only when the skill id was recorded by the last CollectCastableTilesBySkillCasting.
    /// </summary>
    public virtual bool IsThereCastingTargetAtSkill(int skillDataID)
    {
        bool IsThereTarget = false;

        if (CastableSkillDic.ContainsKey(skillDataID) == true)
        {
            if (CastableSkillDic[skillDataID] == true)
                IsThereTarget = true;
        }

        return IsThereTarget;
    }

    //이동 완료
    public virtual void CompleteMovingPhase(bool doesCallFromEndTurnButton=false)
    {
    }


    /// <summary>
    /// Both a tile skill and a map item can be taken on the same arrival; either one sets the 0.2
    /// second end-turn delay and the arrival flag. The tile trigger event only fires when the
    /// character ended on a different tile from where the turn began.
    /// </summary>
    protected void                      ActionWhenArriveAtTile()
    {
        if (TakeSkillFromTile(this.assets.tile) == true)
		{
            endTurnDelay = 0.2f;

            _IsArrivalEffected = true;
		}

        if (TakeItem(this.assets.tile.mapItem) == true)
		{
			endTurnDelay = 0.2f;

            _IsArrivalEffected = true;
		}

        if (orgPositionTile.IsEqualTile(this.assets.tile) == false)
        {
            if (OnTileTriggerEndTurnEvent != null)
            {
                OnTileTriggerEndTurnEvent(this);
            }
        }
    }

    /// <summary>
    /// A character in a dying state does nothing here. Otherwise its last used MP is zeroed and
    /// EndTurnState either runs at once or is queued behind current states; players and PVP
    /// monsters also play their turn-end voice.
    /// </summary>
    public virtual void SkipTurn(bool immediately = true, bool unSetMark = true)
    {
        if(GameRule.HasDyingState(this) == false)
        {
            stats.LastUsedMp = 0;

            if (immediately == true)
                states.ExecuteState<EndTurnState>(AnimationType.Idle, WrapMode.Loop, unSetMark);
            else
                states.PushToBack<EndTurnState>(AnimationType.Idle, WrapMode.Loop, unSetMark);

            if (this is Player || this is PVPMonster)
            {
                JPVoiceTableManager.instance.PlayJPVoice(data.id, JPVoiceType.TurnEnd);
            }
        }
    }

    /// <summary>
    /// Always queues EndTurnState with marks cleared, never running it at once.
    /// </summary>
    public void FinishTurn()
    {
        if(GameRule.HasDyingState(this) == false)
        {
            states.PushToBack<EndTurnState>(AnimationType.Idle, WrapMode.Loop, true);
        }
    }

    public void StartSystemTurn()
    {
        foreach (var c in containers)
        {
            if (c != null)
                c.StartSystemTurn();
        }
    }

    public virtual void OnNotUseSkillDefault()
    {

    }

    /// <summary>
    /// Mirrors StartGame for a resumed battle, without the monster speech check.
    /// </summary>
    public virtual void ResumeGame()
    {
        int iCounter = 0;
        foreach (var c in containers)
        {
            if (c == null)
                continue;

            c.ResumeGame();
            iCounter++;
        }

        InitDataStartTurn();
    }

    #region AI related

    /// <summary>
    /// Players never skip. Other characters skip only when their AI mode is None.
    /// </summary>
    public bool                         IsSkipTurnCharacter()
    {
        if (characterType == CharacterType.Player)
            return false;

        if (ai.aistatemode != AIStateMode.None)
            return false;

        return true;
    }

    public virtual CoopPlayType         GetCooperativePlayType(Character coopHost, Character coopTarget)
    {
        return CoopPlayType.None;
    }

    public virtual bool                 CooperativeOffensePlayWith(Character coopHost, Character coopTarget, GameState.OnExitHandler exitHandler)
    {
        return false;
    }

    public virtual bool                 CooperativeDefensePlayWith(Character coopHost, Character coopTarget, GameState.OnExitHandler exitHandler)
    {
        return false;
    }

    public void                         ResetOrgPosition(GameMapTile maptile)
    {
        SetOrgPositionTile(maptile);
    }


    /// <summary>
    /// Input is only forwarded while the current state is a HandleInputState; otherwise the tap is
    /// reported as not handled.
    /// </summary>
    public virtual bool                 HandleInput(GameMapTile inputTile)
    {
        if (states.IsEqualState<HandleInputState>() == true)
        {
            HandleInputState handleInputState = states.state as HandleInputState;

            if(handleInputState != null)
                return handleInputState.HandleInput(inputTile);
        }

        return false;
    }

    public virtual void                 HandleEmptyInput()
    {

    }

	/// <summary>
	/// Only for NormalOptionType spawns: each camp member whose tag equals the parent tag, or which
	/// has its own spawn data, has its createCreatureCount lowered by one, and the count is kept
	/// from going below zero.
	/// </summary>
	private void							DestoryChildObject()
    {
		if (specialspawn == null)
			return;
		if (specialspawn.spawnType != SpawnType.NormalOptionType)
			return;

		for (int i = 0; i < camp.Count; i++)
        {
			//부모 태그가 같거나 specialspawn 변수가 있다면
			if (camp[i].gametag.IsEqualTagName(specialspawn.parentTagName) == false &&
				camp[i].specialspawn == null)
				continue;

			camp[i].specialspawn.createCreatureCount -= 1;

			//계산이 잘못되더라도 값이 적지 않게
			if (camp[i].specialspawn.createCreatureCount < 0)
				camp[i].specialspawn.createCreatureCount = 0;
		}
	}
	#endregion

	/// <summary>
	/// 
	/// </summary>
	/// <param name="actionPhase">턴의 단계</param>
	/// <param name="positionTile">이동했을 때 올 타일</param>
	public void SetGameObjectMarks(ActionPhase actionPhase, GameMapTile positionTile, GameMapTile castTile, bool isCalledAtStartTurn = false, bool useDelay = true)
    {
        if (positionTile == null)
            return;

        GameMap currentMap = GameStage.currentMap;
        int cnt = 0;
        BetterList<PathPoint> collectTiles = null;

        byte movingRange = stats.movingRange;
        PathPoint findPathPoint = new PathPoint();

        findPathPoint.X = positionTile.indexX;
        findPathPoint.Y = positionTile.indexY;
        findPathPoint.Z = positionTile.indexZ;

        AIManager aiManager = AIManager.instance;

        switch (actionPhase)
        {
            case ActionPhase.None:
                //모든 캐릭의 액션이 None일때 어드밴티지 또는 디스어드밴티지 표시
                RemarkAdvantageDisAdvantageTiles();
                break;
            case ActionPhase.Move:
                aiManager.ClearTileBuffer();

                cnt = movingRange + 1;
                collectTiles = aiManager.GetTypeTiles(RangeType.Diamond, cnt, findPathPoint, this);
                aiManager.SetPasslessTiles();
                break;
            default:
                cnt = GetSkillRange(skills.currentSkill);
                RangeType rangeType = (RangeType)skills.currentSkill.data.skillRangeType;//필요하면 role에서 가져옴
                collectTiles = aiManager.GetTypeTiles(rangeType, cnt, findPathPoint, findTileOptions.ByUser);//거리, 인덱스, 
                break;
        }

        if (collectTiles == null)
        {
            return;
        }


        // Tiles are looked up on the floor of the character's own tile, not on positionTile's
        // floor.
        int findTileIndexY = this.assets.tile.indexY;

        for (int i = collectTiles.size - 1; i >= 0; i--)
        {
            //인덱스 범위를 넘어가면 skip
            GameMapTile maptile = currentMap.GetMapTileOnTheMap(findTileIndexY, collectTiles[i].Z, collectTiles[i].X);

            if (maptile == null)
                continue;

            TileAttribute mergingTileAttribute = TileAttribute.None;

            switch (actionPhase)
            {
                case ActionPhase.Move:
                    if (maptile.IsPropsMoving == false)
                        continue;

                    // Boundary and other-floor movement are both enabled, so enemy-occupied tiles
                    // within reach come back as HasOtherCharacter and are shown as blocked,
                    // Moveable tiles as movable, and every other result leaves the tile untouched.
                    TileMoveableType moveableType = IsMovableTo(positionTile, maptile, movingRange, true, true, true);
                    if (moveableType == TileMoveableType.HasOtherCharacter)
                    {
                        mergingTileAttribute |= TileAttribute.NonMovableTile;
                    }
                    else if (moveableType == TileMoveableType.Moveable)
                    {
                        mergingTileAttribute |= TileAttribute.MovableTile;
                    }
                    else
                        continue;

                    break;

                // Tiles outside the skill's castable range are skipped. In range, a tile with a
                // valid target is tagged for ally or enemy by the skill's target type; any other
                // in-range tile is plain CastableTile.
                case ActionPhase.TargetOn:
                    Skill currentSkill = skills.currentSkill;
                    if (currentSkill.IsCastableRange(maptile) == false)
                        continue;

                    if (currentSkill.IsCastableTo(this, castTile, maptile))
                    {
                        mergingTileAttribute = currentSkill.IsTargetTypeAlly() == true ?
                            TileAttribute.CastableTileWithAlly : TileAttribute.CastableTileWithEnemy;
                    }
                    else
                    {
                        mergingTileAttribute = TileAttribute.CastableTile;
                    }

                    break;
                default:
                    continue;
            }

            maptile.SetAttribute(mergingTileAttribute, useDelay);

            //이동가능 타일만 등록
            if (actionPhase == ActionPhase.Move && mergingTileAttribute == TileAttribute.None)
            {
                aiManager.SetMoveableTile(this, maptile);
            }
        }

        #region 스킬 기능 선행 UI
        //스킬 효과에 따른 기능성 스킬 범위 UI
        if (actionPhase == ActionPhase.TargetOn)
        {
            Skill currentSkill = skills.currentSkill;

            // With a Teleport effect, tiles around the cast tile are tagged: those holding a
            // member of the skill owner's camp get the ally teleport mark, all others the plain
            // teleport mark.
            if (currentSkill != null && currentSkill.GetEffect(SkillEffectType.Teleport) != null)
            {
                List<GameMapTile> nearestAroundTiles = FindNearAroundTarget(castTile, (RangeType)currentSkill.data.skillEffectRangeType, currentSkill.data.skillEffectRange, false);
                for (int i = 0; i < nearestAroundTiles.Count; i++)
                {
                    if (nearestAroundTiles[i].HasCharacterIgnoreItem &&
                        nearestAroundTiles[i].character.camp == currentSkill.owner.camp)
                        nearestAroundTiles[i].SetAttribute(TileAttribute.TeleportAffectedAlly, useDelay);
                    else
                        nearestAroundTiles[i].SetAttribute(TileAttribute.TeleportAffectedTile, useDelay);
                }
            }
        }
        #endregion

        #region 이동 가능 타일이 아닌 곳들을 NonMovableTile 처리
        // The character's own tile is marked as the selected object, and then every tile in
        // HasTiles still without an attribute becomes NonMovableTile. The order matters:
        // classified tiles keep their marks because they are no longer None.
        if (actionPhase == ActionPhase.Move)
        {
            //현재 타일을 별도 처리 외 다른 속성은 모두 제거함
            if (this.assets.tile)
            {
                this.assets.tile.SetAttribute(TileAttribute.SelectedObject, true);
            }
            {//for
                PathPoint tilePoint;
                GameMapTile tile;
                for (int i = 0; i < currentMap.HasTiles.Length; i++)
                {
                    tilePoint = currentMap.HasTiles[i];
                    tile = currentMap[tilePoint.Y, tilePoint.Z, tilePoint.X];

                    if (tile.attribute != TileAttribute.None)
                        continue;

                    tile.SetAttribute(TileAttribute.NonMovableTile, true);
                }
            }//for
        }
        #endregion

        //표식 오브젝트를 그림
        TileCache.DisplayTileAttribute(actionPhase);

        //충돌 타일도 설정
        TileCache.ClearTouchCollier();
    }

    /// <summary>
    /// A null skill falls back to the character's currently selected skill.
    /// </summary>
    public void SetCastMarks(Character castee, GameMapTile casteeTile, bool useDelay = true, bool useAddAttribute = false, Skill currentSkill = null)
    {
        if (currentSkill == null)
        {
            SetCastMarks(skills.currentSkill, castee, casteeTile, useDelay, useAddAttribute);
        }
        else
        {
            SetCastMarks(currentSkill, castee, casteeTile, useDelay, useAddAttribute);
        }
    }
    /// <summary>
    /// Paints the effect area of a skill centred on destTile. In the default mode every tile in the
    /// search range is rewritten, keeping its current attribute unless the skill can affect it; in
    /// add mode only tiles that receive a new attribute are touched. Affected tiles holding a live,
    /// fitting target are upgraded to the ally or enemy variant. The castee's touch collider is
    /// enabled at the end.
    /// </summary>
    private void SetCastMarks(Skill castSkill, Character castee, GameMapTile destTile, bool useDelay = true, bool useAddAttribute = false)
    {
        if (castSkill == null
            || castee == null
            || destTile == null)
        {
            return;
        }

        if (castee.DropOut)
            return;

        int cnt = castSkill.GetSkillEffectRange();
        bool isTargetAlly = castSkill.IsTargetTypeAlly();
        RangeType rangeType = (RangeType)castSkill.data.skillEffectRangeType;

        AIManager aiManager = AIManager.instance;

        GameMap currentMap = GameStage.currentMap;
        BetterList<PathPoint> collectTiles = null;
        PathPoint findPathPoint = new PathPoint();


        findPathPoint.X = destTile.indexX;
        findPathPoint.Y = destTile.indexY;
        findPathPoint.Z = destTile.indexZ;

        collectTiles = aiManager.GetTypeTiles(rangeType, cnt, findPathPoint, findTileOptions.ByCharacter);
        if (collectTiles == null)
            return;

        for (int i = 0; i < collectTiles.size; i++)
        {
            //인덱스 범위를 넘어가면 skip
            GameMapTile maptile = currentMap[collectTiles[i].Y, collectTiles[i].Z, collectTiles[i].X];
            if (maptile == null)
                continue;

            TileAttribute mergingTileAttribute = useAddAttribute == true ?
                TileAttribute.None : maptile.attribute;

            if (castSkill.IsAffectableRange(this, destTile, maptile))
            {
                mergingTileAttribute = TileAttribute.AffectedTile;

                if (maptile.character != null &&
                    (maptile.character.stats.IsDead() == false) &&
                    (castSkill.IsProperSkillTargetType(this, maptile.character) == true))
                {
                    mergingTileAttribute = isTargetAlly == true ?
                        TileAttribute.AffectedTileWithAlly : TileAttribute.AffectedTileWithEnemy;
                }
            }

            if (useAddAttribute == true)
            {
                if (mergingTileAttribute != TileAttribute.None)
                {
                    maptile.SetAttribute(mergingTileAttribute, useDelay);
                }
            }
            else
            {
                maptile.SetAttribute(mergingTileAttribute, useDelay);
            }

        }

        //스킬 효과에 따른 기능성 스킬 범위 UI
        if (castSkill != null && castSkill.GetEffect(SkillEffectType.Teleport) != null)
        {
            // Teleport previews here start from the skill owner's tile and only add a tile effect
            // for allies, leaving other tiles' attributes as set above.
            List<GameMapTile> nearestAroundTiles = FindNearAroundTarget(castSkill.owner.assets.tile, (RangeType)castSkill.data.skillEffectRangeType, castSkill.data.skillEffectRange, false);
            for (int i = 0; i < nearestAroundTiles.Count; i++)
            {
                if (nearestAroundTiles[i].HasCharacterIgnoreItem &&
                    nearestAroundTiles[i].character.camp == castSkill.owner.camp)
                    nearestAroundTiles[i].SetTileEffect(TileAttribute.TeleportAffectedAlly, useDelay);
            }
        }

        //표식 오브젝트를 그림
        TileCache.DisplayTileAttribute(ActionPhase.Cast);

        castee.EnableTouch(true);
    }

    public void UnsetGameObjectMarks(bool useDelay = true)
    {
        TileCache.ClearAttributeTiles(useDelay);
    }

    /// <summary>
    /// Mark는 완료 후 갱신됨
    /// </summary>
    /// <param name="afterMovingTile"></param>
    public void RefreshActionMarks(bool afterMovingTile)
    {
        //버프 등의 효과로 턴 진행중 이동하게 된다면
        //타일 정보를 맵핑이 안된 상태가 되니 턴 유지
        if (afterMovingTile && currentAction == ActionPhase.Cast)
        {
            currentAction = ActionPhase.TargetOn;
        }

        if (currentAction == ActionPhase.Move || currentAction == ActionPhase.TargetOn)
        {
            UnsetGameObjectMarks();
            SetGameObjectMarks(currentAction, this.orgPositionTile, assets.tile, false, true);
        }
        else if (currentAction == ActionPhase.Cast)
        {
            UnsetGameObjectMarks();
            SetCastMarks(stats.csi.targetTile.character, stats.csi.casteeTile, true, false);
        }
    }

    /// <summary>
    /// 캐릭터가 죽는 순간에 호출함.<br/>
    /// 죽는 순간에 대한 대처가 필요함.
    /// </summary>
    public virtual void					CallDieHandler()
    {
        if (0 >= stats.hp)
        {
            //다잉사운드재생
            DyingEffect();
            LordUserManager.instance.dungeonClientReward.CreatureReward(this.camp,this);
		}

        
        if (OnDieEvent != null)
        {
            OnDieEvent(this);
        }
    }

    /// <summary>
    /// 캐릭터가 죽은 후에 최종적으로 호출되는 콜백 메서드<br/>
    /// 죽고 난 후 처리해야 하는 작업이 필요함.
    /// </summary>
    public virtual void					CallDeadHandler()
    {
		DeadEffect();

		//마지막 이펙트 강제 초기화하기
		effects.RemoveAllEffects(StatusEffectContainerType.All, false);

        if (OnDeadEvent != null)
            OnDeadEvent(this);
    }

    /// <summary>
    /// Plays the teleport effect for players and the despawn effect for monsters; other character
    /// types get none.
    /// </summary>
    public void InstantlyDestroyEffect()
    {
        switch (characterType)
        {
            case CharacterType.Player:
                EffectManager.PlayEffect(EffectId.Teleport, base.gameObject, true);
                break;
            case CharacterType.Monster:
                EffectManager.PlayEffect(EffectId.DespawnOpponent, base.gameObject, true);
                break;
        }
    }
    
    protected virtual void DyingEffect()
    {

	}

    protected virtual void DeadEffect()
    {

    }

    /// <summary>
    /// Picking the skill that is already selected while targeting does nothing. Otherwise the phase
    /// becomes TargetOn and marks are redrawn around the current tile.
    /// </summary>
    public void SelectSkill(int skillIndex)
    {
        if (skills.IsEqualCurrentSkill(skillIndex) == true &&
            currentAction == ActionPhase.TargetOn)
            return;

        currentAction = ActionPhase.TargetOn;
        skills.SelectSkill(skillIndex);
        UnsetGameObjectMarks();
        SetGameObjectMarks(currentAction, assets.tile, assets.tile, false);
    }
    
    public virtual void SelectSkillWithId(int skillId)
    {
        if(skills.IsEqualCurrentSkillWithId(skillId) == true &&
            currentAction == ActionPhase.TargetOn)
        {
            return;
        }

        currentAction = ActionPhase.TargetOn;
        skills.SelectSkillWithId(skillId);
        UnsetGameObjectMarks();
        SetGameObjectMarks(currentAction, assets.tile, assets.tile, false);
    }

    /// <summary>
    /// The index argument is not read; the default active skill is reselected and marks are redrawn
    /// without delay for whatever phase is current.
    /// </summary>
    public virtual void DeselectSkill(int skillIndex)
    {
        skills.InitActiveSkill();

        UnsetGameObjectMarks(false);
        SetGameObjectMarks(currentAction, assets.tile, assets.tile, false);
    }

    /// <summary>
    /// Returns false when there is no item or when the item refuses to be used.
    /// </summary>
    public bool TakeItem(MapItem item)
    {
        if (item == null)
            return false;

        if (item.Use(this) == false)
            return false;

        return true;
    }

    //스킬 발동 영역 진입? > 타일에 부여된 능력
    private bool TakeSkillFromTile(GameMapTile casterTile)
    {
        Skill castSkill = casterTile.castskill;
        if (castSkill == null)
            return false;

        SkillData castSkillData = castSkill.data;

        // For an occupation tile, arriving on a tile the current camp already owns does nothing.
        // Otherwise the skill's tile effects are stripped from the opponent camp, applied to this
        // character, and the tile is claimed for the current camp.
        if (casterTile.forOccupation == true)
        {
            Camp nowCamp = GameStage.instance.currentCamp;

            if (nowCamp == null)
                return false;

            //같은 소유자면 패스
            if (this.assets.tile.occupyType == nowCamp.campType)
                return false;

            //이미 만들어진 타일 영역 정보 제거
            RemoveSkillOpponentCamp(this.opponentCamp, castSkill);

            OccupyTileAdjustSkill(casterTile, castSkill);

            //점령 처리
            assets.tile.SetOccupyType(GameStage.instance.currentCamp.campType);

            //팁 메시지 표현
            string[] messages = castSkillData.tooltip.Split('@');
            if (messages.Length < 2)
            {
                if (nowCamp.campType == GameCampType.Opponent0)
                    messages[0] = string.Format(StringTableManager.GetString(GameMessageType.OccupationByOpponent), messages[0]);
                else if (nowCamp.campType == GameCampType.Player0)
                    messages[0] = string.Format(StringTableManager.GetString(GameMessageType.OccupationByPlayer), messages[0]);

                GUIManager.instance.uiGameGUI.ShowSkillTileOccupy(messages[0], string.Empty, (this is Player) ? true : false, true);
            }
            else
            {
                if (nowCamp.campType == GameCampType.Opponent0)
                    messages[1] = string.Format(StringTableManager.GetString(GameMessageType.OccupationByOpponent), messages[1]);
                else if (nowCamp.campType == GameCampType.Player0)
                    messages[1] = string.Format(StringTableManager.GetString(GameMessageType.OccupationByPlayer), messages[1]);

                GUIManager.instance.uiGameGUI.ShowSkillTileOccupy(messages[0], messages[1], (this is Player) ? true : false, true);

            }
        }
        else
        {
            // A neutral skill tile applies its effects each time a character ends there, without
            // changing ownership.
            TakeSkillFromNobody(casterTile, castSkill, StatusEffectContainerType.ByTile);
            string[] messages = castSkillData.tooltip.Split('@');
            //팁 메시지 표현
            if (messages.Length < 2)
            {
                string stateMessage = string.Format(StringTableManager.GetString(BattleString.TakeSkillFromTile), castSkillData.skillName);
                GUIManager.instance.uiGameGUI.ShowSkillTileOccupy(string.Empty, stateMessage, (this is Player) ? true : false, true);
            }
            else
            {
                GUIManager.instance.uiGameGUI.ShowSkillTileOccupy(messages[0], messages[1], (this is Player) ? true : false, true);
            }
        }

        return true;
    }

    /// <summary>
    /// Computes cast power with this character as both caster and target, then runs TakeSkill with
    /// no caster and a single hit frame, so the damage, status and forced-move passes all run in
    /// this one call. With no caster, the drain, reflection and self-damage steps are skipped.
    /// </summary>
    public void TakeSkillFromNobody(GameMapTile casterTile, Skill castSkill, StatusEffectContainerType containerType)
    {
        List<CastPowerInfo> cpInfos =
            GameRule.CalculateCastPower(this, casterTile, castSkill, this,
            SkillAttackType.Normal);

        TakeSkill(null, castSkill, casterTile, cpInfos, containerType, 0, 1);
    }

    /// <summary>
    /// Drains HP to the caster using the target's DrainByTarget total as a rate. Example:
    /// finalPower 200 and a rate of 0.1 give 20 before heal modifiers. The cause is logged with the
    /// target as its source and the amount rounded down.
    /// </summary>
    private void DrainByTarget(CastPowerInfo cpInfo, EffectPowerInfo epInfo, Character caster, SkillEffectTable castSkillEffect)
    {
        float val = cpInfo.target.effects.GetSumOfAllTakableEffectValues(
            SkillEffectType.DrainByTarget, StatusEffectContainerType.All);

        if (val == 0)
            return;

        StatusEffect effect = cpInfo.target.effects.GetTakableEffect(SkillEffectType.DrainByTarget, StatusEffectContainerType.All);

        if (effect == null)
            return;

        float drainHP = epInfo.finalPower * val;

        caster.SetIncreaseAndDecreasedHealValue(ref drainHP);

        StatChangeSet.Change.Cause cause =
            StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, cpInfo.target, StatChangeCauseKind.StatusEffect,
            Mathf.FloorToInt(drainHP), effect.skillId, effect.statusEffectId);
        caster.stats.DrainHp(cpInfo.target, drainHP, cause, castSkillEffect.effectString);
    }

    /// <summary>
    /// Adjusts a heal in a fixed order. Example: 100 plus a constant of 20 is 120, times a rate of
    /// 1.5 is 180, times (1 - 0.5) from DecreaseHealRate is 90, times an arena factor of 1 stays
    /// 90. Negative infinity marks an absent effect and is skipped; for the constant, Max with 0
    /// turns it into adding nothing.
    /// </summary>
    public void SetIncreaseAndDecreasedHealValue(ref float healValue)
    {
        // CALC
        float val = effects.GetMaxOfAllTakableEffectValues(SkillEffectType.HealValueUpConst, StatusEffectContainerType.All);
        healValue += Mathf.Max(val, 0);

        val = effects.GetMaxOfAllTakableEffectValues(SkillEffectType.HealValueUpRate, StatusEffectContainerType.All);
        if (float.IsNegativeInfinity(val) == false)
        {
            healValue = healValue * Mathf.Max(val, 0);
        }

        val = effects.GetMaxOfAllTakableEffectValues(SkillEffectType.DecreaseHealRate, StatusEffectContainerType.All);
        if (float.IsNegativeInfinity(val) == false)
        {
            healValue = healValue * Mathf.Max(1f - val, 0);
        }

        //아레나 모드 회복량 체크
        float healAdjust = GameRule.AdjustHealRate();
        float finalHealValue = healValue * healAdjust;
        if (healAdjust != 1f)
        {
            Debug.Log(string.Format("[ArenaMode] ( {0}(healValue) * {1}(HealValueAdjust) ) = {2}(finalHealValue)",
                healValue, healAdjust, finalHealValue));
        }

        healValue = finalHealValue;
    }

    /// <summary>
    /// Reflection reads the target's ReflectionDamage total. The amount finalPower * rate is queued
    /// on the caster as a ReflectionDamageState instead of being applied at once, and zero or
    /// negative amounts are dropped.
    /// </summary>
    private void ReflectionDamage(CastPowerInfo cpInfo, EffectPowerInfo epInfo, Character caster, SkillEffectTable castSkillEffect)
    {
        float val = cpInfo.target.effects.GetSumOfAllTakableEffectValues(
            SkillEffectType.ReflectionDamage, StatusEffectContainerType.All);

        if (val == 0)
            return;

        StatusEffect effect = cpInfo.target.effects.GetTakableEffect(SkillEffectType.ReflectionDamage, StatusEffectContainerType.All);

        if (effect == null)
            return;

        float reflectionDamage = epInfo.finalPower * val;

        if (reflectionDamage <= 0)
            return;

        StatChangeSet.Change.Cause cause =
            StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, cpInfo.target, StatChangeCauseKind.StatusEffect,
            Mathf.FloorToInt(reflectionDamage), effect.skillId, effect.statusEffectId);

        caster.states.PushToBack<ReflectionDamageState>(reflectionDamage, cause, castSkillEffect.effectString);
    }

    /// <summary>
    /// 시전자 자해 대미지 효과
    /// </summary>
    private void TortureDamage(CastPowerInfo cpInfo, EffectPowerInfo epInfo, Character caster, SkillEffectTable castSkillEffect)
    {
        float val = cpInfo.caster.effects.GetSumOfAllTakableEffectValues(
            SkillEffectType.Self_Torture, StatusEffectContainerType.All);

        if (val == 0)
            return;

        StatusEffect effect = cpInfo.caster.effects.GetTakableEffect(SkillEffectType.Self_Torture, StatusEffectContainerType.All);

        if (effect == null)
            return;

        float reflectionDamage = epInfo.finalPower * val;

        if (reflectionDamage <= 0)
            return;

        StatChangeSet.Change.Cause cause =
            StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, cpInfo.target, StatChangeCauseKind.StatusEffect,
            Mathf.FloorToInt(reflectionDamage), effect.skillId, effect.statusEffectId);

        caster.states.PushToBack<ReflectionDamageState>(reflectionDamage, cause, castSkillEffect.effectString);
    }

    /// <summary>
    /// Runs up to targetNo times. Each pass asks FindNearestEmptyTile again for a free neighbour of
    /// this character, and moves candidate i there only if the candidate is currently farther away
    /// than that tile. Passes without a tile or without a candidate are skipped.
    /// </summary>
    private void RecallParty(Character caster, GameMapTile casterTile, Skill castSkill)
    {
        List<Character> candidates =
            AIManager.instance.FindMembersInSkillEffectRange(caster, casterTile, castSkill, this, false);

        for (int i = 0; i < castSkill.data.targetNo; i++)
        {
            GameMapTile toTile = FindNearestEmptyTile(
                (RangeType)castSkill.data.skillEffectRangeType, castSkill.GetSkillEffectRange());

            if (toTile == null)
                continue;

            if (i >= candidates.Count)
                continue;

            Character candidate = candidates[i];
            int candidateDistanceFromTarget = this.assets.tile.GetDistance(candidate.assets.tile, false);
            int candidateDistanceFromMemory = this.assets.tile.GetDistance(toTile, false);

            if (candidateDistanceFromTarget <= candidateDistanceFromMemory)
                continue;

            candidate.UnsetGameObjectMarks();
            candidate.assets.tile.SetAttribute(TileAttribute.None);

            candidate.assets.tile = toTile;
            candidate.transform.localPosition = Vector3.zero;
            candidate.assets.ResetPositionOnTile();
        }
    }

    /// <summary>
    /// Picks the single largest direct-damage hit across all targets: each finalPower is capped by
    /// the target's fixed damage, reduced by its damage reduction and floored. Example: hits of 120
    /// and 300 choose 300, and drain rates of 0.1 from the buff plus 0.05 from the skill give 45 HP
    /// before heal modifiers. When the skill's own drain passes its chance, its cause details
    /// replace the buff's.
    /// </summary>
    private void DrainHPBuff(Character caster, Skill castSkill, List<CastPowerInfo> castPowerInfos, bool isCoopPlay)
    {
        StatusEffect effect = caster.effects.GetTakableEffect(SkillEffectType.DrainHpBuff, StatusEffectContainerType.All);
        SkillEffectTable castSkillEffect = castSkill.GetEffect(SkillEffectType.Single_DrainHp);
        bool hasEquipmentPotential = caster.data.HasEquipmentPotential(PotentialType.DrainHp);
        float finalDamage = 0;
        int finalDamageTargetIndex = -1;

        if (effect != null || castSkillEffect != null || hasEquipmentPotential == true)
        {
            for (int i = 0; i < castPowerInfos.Count; i++)
            {
                CastPowerInfo cpInfo = castPowerInfos[i];
                for (int j = 0; j < cpInfo.epInfos.Count; j++)
                {
                    EffectPowerInfo epInfo = cpInfo.epInfos[j];
                    if (cpInfo.castSkill.effectData[epInfo.index].IsDirectDamageSkill(caster, cpInfo.target) == false)
                        continue;

                    // This writes the capped value back into the effect info, so later steps in
                    // TakeSkill see the capped power.
                    epInfo.finalPower = Mathf.Min(epInfo.finalPower, GameRule.GetFixedDamage(cpInfo.target.effects));

                    float targetReducedDamageRate =
                        1.0f - GameRule.GetTargetReduceDamageRate(
                        caster, castSkill, cpInfo.castSkill.effectData[epInfo.index], this, isCoopPlay);

                    float damage = Mathf.FloorToInt(epInfo.finalPower * targetReducedDamageRate);
                    if (damage > finalDamage)
                    {
                        finalDamage = damage;
                        finalDamageTargetIndex = i;
                    }
                }
            }
        }

        if (finalDamage > 0)
        {
            // setup info
            float drainHpAmount = 0;
            string effectString = string.Empty;
            StatChangeCauseKind causeKind = StatChangeCauseKind.Unknown;
            int skillId = 0;
            int skillEffectId = 0;

            if (effect != null)
            {
                drainHpAmount += effect.finalEffectValue(SkillEffectType.DrainHpBuff);
                effectString = effect.GetEffectString(SkillEffectType.DrainHpBuff);
                causeKind = StatChangeCauseKind.StatusEffect;
                skillId = effect.skillId;
                skillEffectId = effect.statusEffectId;
            }

            if (castSkillEffect != null)
            {
                bool passed = castSkill.HasEffectInvocationIndividualChance(castSkillEffect) ?
                    GameRule.PassProbabilityByFSR(castSkill.effectInvocationChance(castSkillEffect)) :
                    GameRule.PassProbabilityByFSR(castSkill.effectInvocationChance(null));

                if (passed == true)
                {
                    drainHpAmount += castSkill.finalEffectValue(SkillEffectType.Single_DrainHp);
                    effectString = castSkill.GetEffectString(SkillEffectType.DrainHp);
                    causeKind = StatChangeCauseKind.SkillCast;
                    skillId = castSkill.data.skillId;
                    skillEffectId = castSkillEffect.skillEffectId;
                }
            }

            if (hasEquipmentPotential == true)
            {
                float equipmentPotentialValue = caster.data.GetEquipmentPotentialValue(PotentialType.DrainHp);
                if (equipmentPotentialValue > 0)
                    drainHpAmount += equipmentPotentialValue;
            }

            float drainHp = finalDamage * drainHpAmount;

            caster.SetIncreaseAndDecreasedHealValue(ref drainHp);

            StatChangeSet.Change.Cause cause =
                StatChangeSet.CreateChangeCause(GameStage.instance.currentTurnNo, caster, causeKind,
                Mathf.FloorToInt(drainHp), skillId, skillEffectId);

            caster.stats.DrainHp(castPowerInfos[finalDamageTargetIndex].target, drainHp, cause, effectString);
        }
    }

    /// <summary>
    /// Entry point for resolving a cast against its targets, called once per hit frame. Frame zero
    /// applies damage, heals and special effects per effect, then drain, then status effects; the
    /// last frame applies pushes and pulls and shows immunity messages. A single-frame cast has
    /// frameNo 0 == hitFrameNum - 1, so both passes run in the same call. Strategy score flags are
    /// added on frame zero for the current player's cast.
    /// </summary>
    public void TakeSkill(Character caster, Skill castSkill, GameMapTile castTargetTile, List<CastPowerInfo> castPowerInfos,
        StatusEffectContainerType cpContainerType, int hitFrameNo, int hitFrameNum, bool isCoopPlay = false, bool isIntimacyCoop = false)
    {
        // A null caster is allowed (tile skills); only a dropped-out caster stops the call.
        if (caster != null && caster.DropOut)
            return;

        if (hitFrameNo == 0)
        {
            immuneMessageData.Clear();

            // These ensure that backstep or rush movement, and the teleport placement, happen at
            // most once per call even when several targets carry the same effect.
            bool useMoveSkill = false;
            bool useCallKeeper = false;

            for (int i = 0; i < castPowerInfos.Count; i++)
            {
                CastPowerInfo cpInfo = castPowerInfos[i];
                if (cpInfo == null)
                    continue;
                if (cpInfo.target == null)
                    continue;
                if (cpInfo.target.Destroyed)
                    continue;
                if (cpInfo.target.gameObject == null)
                    continue;
                if (cpInfo.caster == null)
                    continue;
                if (cpInfo.caster.Destroyed)
                    continue;
                if (cpInfo.target.DropOut == true || cpInfo.caster.DropOut == true)
                {
                    continue;
                }

                //버프 사용에 따른 상태이상 해제 타이밍
                //현재 턴 시전자를 기준으로 삼음
                if (cpInfo.epInfos.Count > 0)
                {
                    if (BattleManager.instance.currentTurnCaster == null || BattleManager.instance.currentTurnCaster.Destroyed == true)
                        return;

                    if(BattleManager.instance.currentTurnCaster.DropOut == true)
                    {
                        return;
                    }
                    bool isHP = GameRule.IsSkillEffectCastedToTarget(BattleManager.instance.currentTurnCaster, SkillEffectType.Sleep, cpInfo.target, castPowerInfos) ||
                            GameRule.IsSkillEffectCastedToTarget(BattleManager.instance.currentTurnCaster, SkillEffectType.HPRegen, cpInfo.target, castPowerInfos);


                    if (isHP == false)
                        cpInfo.target.effects.RemoveEffectWithSkillEffectType(SkillEffectType.Sleep, StatusEffectContainerType.Debuff);


                    bool isMana = GameRule.IsSkillEffectCastedToTarget(BattleManager.instance.currentTurnCaster, SkillEffectType.Sleep2, cpInfo.target, castPowerInfos) || 
                        castSkill.IsBuff();

                    if (isMana == false)
                        cpInfo.target.effects.RemoveEffectWithSkillEffectType(SkillEffectType.Sleep2, StatusEffectContainerType.Debuff);
                }

                for (int j = 0; j < cpInfo.epInfos.Count; j++)
                {
                    EffectPowerInfo epInfo = cpInfo.epInfos[j];
                    if (epInfo == null)
                        continue;

                    SkillEffectTable castSkillEffect = castSkill.effectData[epInfo.index];
                    if (castSkillEffect == null)
                        continue;
                    
                    //대미지 명중 관련 수작업 (서버와 다름)
                    if (epInfo.isImmune == true)
                    {
                        ImmuneMessageData tempImmuneMessageData = new ImmuneMessageData();
                        tempImmuneMessageData.target = cpInfo.target;
                        tempImmuneMessageData.skillEffectType = (SkillEffectType)castSkillEffect.skillEffectType;

                        immuneMessageData.Add(tempImmuneMessageData);
                    }
                    else if (epInfo.isIgnored == true)
                    {
                        cpInfo.target.stats.Ignore();
                    }
                    else if (epInfo.isDodged == true)
                    {
                        // A dodge counts toward both the target's own dodge condition and the
                        // caster's target-dodged condition.
                        cpInfo.target.stats.Dodge(caster, isCoopPlay);
                        cpInfo.target.effects.IncreaseConditionCount(EffectConditionType.PerDodgeMySelf, 1);
                        cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDodgeTarget, 1);
                    }
                    else if (castSkillEffect.IsDirectDamageSkill(caster, cpInfo.target) == true
                        || castSkillEffect.IsEqual(SkillEffectType.Single_WorldBoss_Destroy) == true
                        || epInfo.isBloodCurseAttack == true)
                    {
                        bool useFixedDamage = false;

                        // For the mana-destroying effect the damage becomes whatever LoseMana
                        // reports. An infinite power becomes the target's current HP, applied as
                        // fixed damage.
                        if (castSkillEffect.IsEqual(SkillEffectType.Single_destroy_Mana_By_Destroyed_Mana) == true)
                        {
                            epInfo.finalPower = cpInfo.target.stats.LoseMana(epInfo.finalPower, castSkillEffect.effectString, epInfo.isCritical, hitFrameNum);
                        }
                        else if (float.IsPositiveInfinity(epInfo.finalPower) == true)
                        {
                            epInfo.finalPower = cpInfo.target.stats.hp;
                            useFixedDamage = true;
                        }

                        // Drain, reflection and self-damage only apply between different
                        // characters and never to a protector; they read finalPower after the
                        // adjustments above.
                        if (caster != null && (cpInfo.target != caster) && cpInfo.targetIsProtector == false)
                        {
                            //흡혈 발동(들어온 데미지의 값이 적용되기 전에 처리해야함)
                            DrainByTarget(cpInfo, epInfo, caster, castSkillEffect);
                            ReflectionDamage(cpInfo, epInfo, caster, castSkillEffect);
                            TortureDamage(cpInfo, epInfo, caster, castSkillEffect);
                        }

                        // The target index i is passed as the effect's position in the cast.
                        cpInfo.target.stats.TakeCastenSkill(caster, castSkill, 
                            castSkillEffect, i, SkillEffectType.ApplyDamage, epInfo.finalPower, epInfo.isCritical, hitFrameNum, castSkillEffect.effectString,
                            isCoopPlay, isIntimacyCoop, useFixedDamage, cpInfo.attackType, epInfo.log);

                        if (cpInfo.target is Player || cpInfo.target is PVPMonster)
                        {
                            if (cpInfo.target.stats.hp > 0)
                            {
                                JPVoiceTableManager.instance.PlayJPVoice(cpInfo.target.data.id, JPVoiceType.Hit);
                            }
                        }

                        // The keeper passive removal is skipped when this character, not the
                        // target, carries the cooperation attack debuff.
                        if (castSkillEffect.IsEqual(SkillEffectType.Single_WorldBoss_Destroy) == true &&
                            false == effects.HasEffect(SkillEffectType.CooperationAttack_debuff, StatusEffectContainerType.Debuff))
                        {
                            int removedCount = cpInfo.target.effects.RemoveEffectWithSkillEffectType(SkillEffectType.Summon_keeper_passive, StatusEffectContainerType.All);
                        }

                    }
                    else if (castSkillEffect.IsDirectHealSkill(caster, cpInfo.target))
                    {
                        // Mana recovery and the heal-amount mana effect are applied as
                        // RecoverMana; every other direct heal as Heal.
                        SkillEffectType effectType = castSkillEffect.IsEqual(SkillEffectType.Single_Recover_mana) ||
                            castSkillEffect.IsEqual(SkillEffectType.Single_destory_Mana_By_Heal_Amount) ?
                            SkillEffectType.RecoverMana : SkillEffectType.Heal;

                        cpInfo.target.stats.TakeCastenSkill(caster, castSkill, 
                            castSkillEffect, i, effectType, epInfo.finalPower, epInfo.isCritical, hitFrameNum, castSkillEffect.effectString, 
                            isCoopPlay, isIntimacyCoop, false, cpInfo.attackType, null);
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.Party_Recall))
                    {
                        RecallParty(caster, caster.assets.tile, castSkill);
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.RemoveAllBuff))
                    {
                        // Each despell reports how many effects it removed, and the caster's
                        // PerDoDespell condition grows by that number.
                        int removed = cpInfo.target.effects.RemoveAllEffects(StatusEffectContainerType.BuffAndDebuff, true);
                        cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, removed);
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.RemoveAllBuff_Positive))
                    {
                        int removed = cpInfo.target.effects.RemoveAllEffects(StatusEffectContainerType.Buff, true);
                        cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, removed);
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.RemoveAllBuff_Negative) &&
                        effects.HasEffect(SkillEffectType.CooperationAttack_debuff, StatusEffectContainerType.Debuff) == false)
                    {
                        int removed = cpInfo.target.effects.RemoveAllEffects(StatusEffectContainerType.Debuff, true);
                        cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, removed);
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.TargetReposition))
                    {
                        // Map objects whose movable field holds a valid value show PositionSwap
                        // immunity instead. Otherwise, when the target's tile accepts the caster,
                        // the two swap tiles; only the target's start-of-turn tile is updated.
                        MapObject tempMapObj = cpInfo.target as MapObject;

                        //이동 불가 맵오브젝트는 차단
                        if (tempMapObj != null && Global.IsInvalidValue(tempMapObj.odata.movable) == false)
                        {
                            tempMapObj.stats.Immune(SkillEffectType.PositionSwap);
                        }
                        else if (cpInfo.target.assets.tile.IsMovableTile(cpInfo.caster))
                        {
                            GameMapTile tempOldTargetTile = cpInfo.target.assets.tile;

                            cpInfo.target.ResetOrgPosition(cpInfo.caster.assets.tile);

                            cpInfo.target.assets.tile = cpInfo.caster.assets.tile;
                            cpInfo.target.transform.localPosition = Vector3.zero;
                            cpInfo.target.assets.ResetPositionOnTile();


                            cpInfo.caster.assets.tile = tempOldTargetTile;
                            cpInfo.caster.transform.localPosition = Vector3.zero;
                            cpInfo.caster.assets.ResetPositionOnTile();
                        }
                    }
                    else if (castSkillEffect.IsEqual(SkillEffectType.Marking_Lock_On))
                    {
                        // Only players and monsters are turned, facing opposite the direction from
                        // caster to target.
                        if ((cpInfo.target.characterType == CharacterType.Player) ||
                            (cpInfo.target.characterType == CharacterType.Monster))
                        {
                            DirectionType dir = GameRule.GetReverseDirectionByTarget(caster.assets.tile, cpInfo.target.assets.tile,
                                cpInfo.target.assets.direction);

                            cpInfo.target.assets.ResetRotationOnTile(dir);
                        }
                    }
                    else if (castSkillEffect.IsEqual(SkillEffectType.Lord_skill_gauge_up_const))
                    {
                        if (cpInfo.target.effects.HasTakableEffect(SkillEffectType.Immune_Tile_Harry, StatusEffectContainerType.All) == false)
                        {
                            LordUserManager.instance.AddLordGause((int)castSkillEffect.effectValue, true);
                        }
                    }
                    else if (castSkillEffect.IsEqual(SkillEffectType.Lord_skill_gauge_up_by_dmg))
                    {
                        if (cpInfo.target.effects.HasTakableEffect(SkillEffectType.Immune_Tile_Harry, StatusEffectContainerType.All) == false)
                        {
                            LordUserManager.instance.AddLordGause((int)epInfo.finalPower, true);
                        }
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.Imprison_LastDamageAmount))
                    {
                        GameStage.instance.SummonObjectToTargetAround(caster, castSkill, castTargetTile, (int)castSkillEffect.effectValue);
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.ChangeTileType))
                    {
                        GameStage.instance.ChangeTileType(caster, castSkill, castTargetTile, (int)castSkillEffect.effectValue);
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.RemoveDebuffBySkillEffect) &&
                        effects.HasEffect(SkillEffectType.CooperationAttack_debuff, StatusEffectContainerType.Debuff) == false)
                    {
                        int removed = cpInfo.target.effects.RemoveEffectWithSkillEffectType(
                            (SkillEffectType)castSkillEffect.preconValue, StatusEffectContainerType.All);
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.Reactive_Recovery_Mana_From_Skill) == true)
                    {
                        var tempSkill = cpInfo.target.skills.GetSkillWithID(castSkillEffect.preconValue2);

                        if (tempSkill != null)
                        {
                            List<StatusEffect> statusEffectList = effects.GetAllEffect(tempSkill, StatusEffectContainerType.All);

                            if (statusEffectList == null || statusEffectList.Count == 0)
                            {
                                //해당하는게 없다면 들어온 효과를 넣어주어야 한다.
                                List<CastPowerInfo> tempCastPowerInfo =
                                    GameRule.CalculateCastPower(this, this.assets.tile, tempSkill, this,  SkillAttackType.Normal);

                                foreach (var tempCpInfo in tempCastPowerInfo)
                                {
                                    cpInfo.target.ApplySkillEffect(tempSkill, tempCpInfo, StatusEffectContainerType.Passive);
                                }
                            }
                            else
                            {
                                foreach (StatusEffect SE in statusEffectList)
                                {
                                    //해당하는 타입의 이펙트가 잡혀 있다면 그것을 갱신시키면 됌.
                                    SE.ResetProgressTurn();
                                }
                            }
                        }
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.RemoveRandomNumBuff))
                    {
                        int remove = cpInfo.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Buff, (int)castSkillEffect.effectValue);
                        remove += cpInfo.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Debuff, (int)castSkillEffect.effectValue);

                        cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, remove);
                    }
                    else if (castSkillEffect.IsEqual(SkillEffectType.RemoveRandomNumBuff_Positive))
                    {
                        int remove = cpInfo.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Buff, (int)castSkillEffect.effectValue);

                        cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, remove);
                    }
                    else if (castSkillEffect.IsEqual(SkillEffectType.RemoveRandomNumBuff_Negative) &&
                        effects.HasEffect(SkillEffectType.CooperationAttack_debuff, StatusEffectContainerType.Debuff) == false)
                    {
                        int remove = cpInfo.target.effects.RemoveEffectsWithNum(StatusEffectContainerType.Debuff, (int)castSkillEffect.effectValue);

                        cpInfo.caster.effects.IncreaseConditionCount(EffectConditionType.PerDoDespell, remove);
                    }
                    else if (castSkillEffect.IsEqual(SkillEffectType.SkillMove_BackStep))
                    {
                        // The caster's logical tile changes at once, and BeginSkillMoveAction then
                        // animates the body from the old tile. Backstep distance comes from the
                        // effect value at the skill level; rush uses the skill range.
                        if (useMoveSkill == false)
                        {
                            GameMapTile oldTile = cpInfo.caster.assets.tile;
                            GameMapTile destTile =
                                GameStage.instance.GetSkillMoveDestTile(cpInfo.caster, cpInfo.caster, castSkill, castTargetTile,
                                SkillMoveType.BackStep, (int)castSkillEffect.finalEffectValue(castSkill.level));

                            if (destTile != oldTile)
                            {
                                cpInfo.caster.assets.tile = destTile;
                                cpInfo.caster.transform.localPosition = Vector3.zero;
                                cpInfo.caster.assets.ResetPositionOnTile();

                                cpInfo.caster.BeginSkillMoveAction(oldTile, destTile, SkillMoveType.BackStep);
                            }
                            useMoveSkill = true;
                        }
                    }
                    else if (castSkillEffect.IsEqual(SkillEffectType.SkillMove_Rush))
                    {
                        if (useMoveSkill == false)
                        {
                            GameMapTile oldTile = cpInfo.caster.assets.tile;
                            GameMapTile destTile =
                                GameStage.instance.GetSkillMoveDestTile(cpInfo.caster, cpInfo.caster, castSkill, castTargetTile,
                                SkillMoveType.Rush, GetSkillRange(castSkill));

                            if (destTile != oldTile)
                            {
                                cpInfo.caster.assets.tile = destTile;
                                cpInfo.caster.transform.localPosition = Vector3.zero;
                                cpInfo.caster.assets.ResetPositionOnTile();

                                cpInfo.caster.BeginSkillMoveAction(oldTile, destTile, SkillMoveType.Rush);
                            }
                            useMoveSkill = true;
                        }
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.SkillMove_End))
                    {
                        cpInfo.caster.EndSkillMoveAction();
                    }

                    else if (castSkillEffect.IsEqual(SkillEffectType.Teleport)
                        && (useCallKeeper == false))
                    {
                        List<GameMapTile> nearestAroundTiles =
                            FindNearAroundTarget(cpInfo.selectedTarget.assets.tile,
                            (RangeType)castSkill.data.skillEffectRangeType,
                            castSkill.data.skillEffectRange, true);

                        StringBuilder tmpStrBlder = new StringBuilder();
                        tmpStrBlder.Append("[TELEPORT] [CASTER : " + caster.creatureName + " ( " + caster.assets.tile.name + " ) ] ");
                        tmpStrBlder.AppendLine();

                        if (nearestAroundTiles.Count > 0)
                        {
                            List<GameMapTile> needMovingTypeTile = nearestAroundTiles.FindAll(gmt => GameRule.IsMovingTypeForMoving(gmt.movingType));
                            List<GameMapTile> nomarlMovigTypeTile = nearestAroundTiles.FindAll(gmt => !GameRule.IsMovingTypeForMoving(gmt.movingType));

                            if (needMovingTypeTile.Count > 0)
                            {
                                for (int i2 = 0; i2 < needMovingTypeTile.Count; i2++)
                                {
                                    tmpStrBlder.Append("FOUND NEED MOVETYPE TILE] >> " + needMovingTypeTile[i2].name + "[ MOVINGTYPE : " + needMovingTypeTile[i2].movingType + " ]");
                                    tmpStrBlder.AppendLine();
                                }
                            }

                            if (nomarlMovigTypeTile.Count > 0)
                            {
                                for (int i2 = 0; i2 < nomarlMovigTypeTile.Count; i2++)
                                {
                                    tmpStrBlder.Append("FOUND NOMARL TILE] >> " + nomarlMovigTypeTile[i2].name + "[ MOVINGTYPE : " + nomarlMovigTypeTile[i2].movingType + " ]");
                                    tmpStrBlder.AppendLine();
                                }
                            }
                            
                            List<Character> needFindCharacter = AIManager.instance.FindMembersFromCasterAlly(caster, caster.assets.tile,
                                    true, castSkill);
                            
                            //(필드타입 * 2) + (일반타입) 으로 타일 채워줌
                            for (int m = 0; m < needMovingTypeTile.Count; m++)
                            {
                                Character chr = needFindCharacter.Find(hasChr => needMovingTypeTile[m].IsMovableTile(hasChr));
                                if (chr != null)
                                {
                                    tmpStrBlder.Append("<<[ FOUND NEED MOVETYPE TILE CHR]>> TILE [ " + needMovingTypeTile[m].name + " ] , CHR[ " + chr.creatureName + " ]");
                                    tmpStrBlder.AppendLine();

                                    needFindCharacter.Remove(chr);

                                    if(chr != caster)
                                    {
                                        chr.ResetOrgPosition(needMovingTypeTile[m]);
                                    }
                                    chr.assets.tile = needMovingTypeTile[m];
                                    chr.transform.localPosition = Vector3.zero;
                                    chr.assets.ResetPositionOnTile();
                                }
                            }

                            for (int m = 0; m < nomarlMovigTypeTile.Count; m++)
                            {
                                Character chr = needFindCharacter.Find(hasChr => nomarlMovigTypeTile[m].IsMovableTile(hasChr));
                                if (chr != null)
                                {
                                    tmpStrBlder.Append("<<[ FOUND NOMARL TILE CHR]>> TILE [ " + nomarlMovigTypeTile[m].name + " ] , CHR[ " + chr.creatureName + " ]");
                                    tmpStrBlder.AppendLine();

                                    needFindCharacter.Remove(chr);

                                    if (chr != caster)
                                    {
                                        chr.ResetOrgPosition(nomarlMovigTypeTile[m]);
                                    }
                                    chr.assets.tile = nomarlMovigTypeTile[m];
                                    chr.transform.localPosition = Vector3.zero;
                                    chr.assets.ResetPositionOnTile();
                                }
                            }
                        }
                        else
                        {
                            tmpStrBlder.Append("<<<< [NOT FOUND EMPTY TILE] >>>>>");
                        }

                        tmpStrBlder.AppendLine();
                        Debug.Log(tmpStrBlder.ToString());

                        useCallKeeper = true;
                    }

                    //최종 대미지 기록 추가하기
                    if(castSkillEffect.IsDirectDamageSkill(caster, cpInfo.target) == true)
                    {
                        lastDamageLog = string.Format("creature : {0}, current hp : {1}, log : {2}", creatureName, stats.hp, epInfo.LogToString());
                    }
                }
            }

            // drain hp buff skill
            if (caster != null)
                DrainHPBuff(caster, castSkill, castPowerInfos, isCoopPlay);
        }
        else
        {
            // 플레이어 스킬에 대한 대미지 처리
            for (int i = 0; i < castPowerInfos.Count; i++)
            {
                CastPowerInfo cpInfo = castPowerInfos[i];
                if (cpInfo == null || cpInfo.target == null || cpInfo.target.gameObject == null)
                    continue;

                if (cpInfo.target.DropOut == true || cpInfo.caster.DropOut == true)
                    continue;

                for (int j = 0; j < cpInfo.epInfos.Count; j++)
                {
                    EffectPowerInfo epInfo = cpInfo.epInfos[j];
                    if (epInfo == null)
                        continue;

                    SkillEffectTable castSkillEffect = castSkill.effectData[epInfo.index];
                    if (castSkillEffect == null)
                        continue;

                    //대미지 명중 관련 수작업 (서버와 다름)
                    if (epInfo.isHited == true)
                    {
                        if (castSkillEffect.IsDirectSkill() == true)
                            cpInfo.target.stats.TakeCastenSkill(caster, castSkill, 
                                castSkillEffect, hitFrameNo, isCoopPlay, isIntimacyCoop, false, cpInfo.attackType);
                    }
                }
            }
        }

        // On frame zero a critical hit in the first target entry plays the critical direction
        // once, only for player-camp casters and when the camera is not already zooming. Status
        // effects are then applied to every valid target.
        if (hitFrameNo == 0)
        {
            //카메라 줌인 효과.
            if (!GameCamera.instance.isSkillZooming && GameStage.instance.playerCamp.IsMember(caster) && castPowerInfos.Count > 0)
            {
                CastPowerInfo cpInfo = castPowerInfos[0];
                if (cpInfo == null)
                    return;
                foreach (EffectPowerInfo info in cpInfo.epInfos)
                {
                    if (info == null)
                        continue;
                    if (info.isCritical == true) //이 부분. 크리티컬만 처리하기.
                    {
                        DirectionManager.instance.DirectionCritical(cpInfo, isCoopPlay);
                        break;
                    }
                }
            }

            foreach (CastPowerInfo cpInfo in castPowerInfos)
            {
                if (cpInfo == null)
                    continue;
                if (cpInfo.target == null)
                    continue;
                if (cpInfo.target.Destroyed == true)
                    continue;
                if (cpInfo.target.gameObject == null)
                    continue;
                if (cpInfo.target.DropOut == true)
                {
                    continue;
                }

                cpInfo.target.ApplySkillEffect(castSkill, cpInfo, cpContainerType);
            }
        }

        // Forced moves run on the last hit frame, and only for effects that hit and were not
        // dodged.
        if (hitFrameNo == (hitFrameNum - 1))
        {
            foreach (CastPowerInfo cpInfo in castPowerInfos)
            {
                if (cpInfo == null)
                    continue;
                if (cpInfo.target == null)
                    continue;
                if (cpInfo.caster == null)
                    continue;
                if (cpInfo.target.Destroyed || cpInfo.caster.Destroyed)
                    continue;
                if (cpInfo.target.gameObject == null)
                    continue;
                if (cpInfo.target.DropOut == true || cpInfo.caster.DropOut == true)
                {
                    continue;
                }
                for (int j = 0; j < cpInfo.epInfos.Count; j++)
                {
                    EffectPowerInfo epInfo = cpInfo.epInfos[j];
                    if (epInfo == null)
                        continue;

                    SkillEffectTable castSkillEffect = castSkill.effectData[epInfo.index];
                    if (castSkillEffect == null)
                        continue;

                    if (epInfo.isHited == false)
                        continue;

                    if (cpInfo.isDirectSkillEffectDodged == true)
                        continue;

                    // Each ResistForcedMove effect on the target lowers the tile count, never
                    // below 0. Example: a push of 3 against resists of 1 and 1 moves 1 tile; a
                    // resist of 5 cancels it.
                    int moveTileCnt = (int)castSkillEffect.effectValue;

                    if (castSkillEffect.IsEqual(SkillEffectType.Single_Pull) ||
                        castSkillEffect.IsEqual(SkillEffectType.Single_Push) ||
                        castSkillEffect.IsEqual(SkillEffectType.PullTarget) ||
                        castSkillEffect.IsEqual(SkillEffectType.PushTarget))
                    {
                        List<StatusEffect> resistEffectList =
                            cpInfo.target.effects.GetAllTakableEffects(SkillEffectType.ResistForcedMove, StatusEffectContainerType.All);

                        if (resistEffectList != null)
                        {
                            foreach (StatusEffect se in resistEffectList)
                            {
                                moveTileCnt = Math.Max(moveTileCnt - (int)se.statusEffectValue, 0);
                            }
                        }
                    }


                    if (castSkillEffect.IsEqual(SkillEffectType.Single_Pull) == true ||
                        castSkillEffect.IsEqual(SkillEffectType.PullTarget))
                    {
                        if ((cpInfo.target.characterType == CharacterType.Player) ||
                            (cpInfo.target.characterType == CharacterType.Monster))
                        {
                            GameMapTile oldTile = cpInfo.target.assets.tile;

                            // Single_Pull pulls toward the caster; PullTarget pulls toward whoever
                            // stands on the cast target tile. Only players and monsters can be
                            // moved.
                            GameMapTile tempTile = GameStage.instance.GetSkillMoveDestTile(castSkillEffect.IsEqual(SkillEffectType.Single_Pull) ? cpInfo.caster : castTargetTile.character, cpInfo.target, castSkill, castTargetTile,
                                SkillMoveType.Pull, moveTileCnt);

                            if (tempTile != oldTile)
                            {
                                // The target's start-of-turn tile moves with it, so a later
                                // ClearTurn does not put it back where it stood before.
                                cpInfo.target.ResetOrgPosition(tempTile);

                                cpInfo.target.assets.tile = tempTile;
                                cpInfo.target.transform.localPosition = Vector3.zero;
                                cpInfo.target.assets.ResetPositionOnTile();
                                cpInfo.target.BeginSkillMoveAction(oldTile, tempTile, SkillMoveType.Pull);
                            }
                        }
                    }
                    else if (castSkillEffect.IsEqual(SkillEffectType.Single_Push) ||
                        castSkillEffect.IsEqual(SkillEffectType.PushTarget))
                    {
                        if ((cpInfo.target.characterType == CharacterType.Player) ||
                            (cpInfo.target.characterType == CharacterType.Monster))
                        {
                            GameMapTile oldTile = cpInfo.target.assets.tile;

                            GameMapTile tempTile =
                                GameStage.instance.GetSkillMoveDestTile(castSkillEffect.IsEqual(SkillEffectType.Single_Push) ? cpInfo.caster : castTargetTile.character, cpInfo.target, castSkill,
                                castTargetTile,
                                SkillMoveType.Push, moveTileCnt);

                            if (tempTile != oldTile)
                            {
                                cpInfo.target.ResetOrgPosition(tempTile);

                                cpInfo.target.assets.tile = tempTile;
                                cpInfo.target.transform.localPosition = Vector3.zero;
                                cpInfo.target.assets.ResetPositionOnTile();
                                cpInfo.target.BeginSkillMoveAction(oldTile, tempTile, SkillMoveType.Push);
                            }
                        }
                    }
                }
            }

            //면역 메세지 지연
            foreach (ImmuneMessageData immuneMessage in immuneMessageData)
            {
                if (immuneMessage.target == null)
                    continue;

                if (immuneMessage.target.Destroyed)
                    continue;

                if(immuneMessage.target.DropOut == true)
                {
                    continue;
                }
                immuneMessage.target.stats.Immune(immuneMessage.skillEffectType);
            }
        }

        if (GameStage.instance.currentMember == null || GameStage.instance.currentMember.Destroyed == true)
            return;

        if(GameStage.instance.currentMember.DropOut == true)
        {
            return;
        }
        //맨 처음에 단!
        if (hitFrameNo == 0 && (caster is Player) && caster == GameStage.instance.currentMember)
        {
            ScoreType optionTypes = ScoreType.None;

            foreach (CastPowerInfo cpInfo in castPowerInfos)
            {
                if (cpInfo == null)
                    continue;

                for (int j = 0; j < cpInfo.epInfos.Count; j++)
                {
                    EffectPowerInfo epInfo = cpInfo.epInfos[j];
                    if (epInfo == null)
                        continue;

                    SkillEffectTable castSkillEffect = castSkill.effectData[epInfo.index];
                    if (castSkillEffect == null)
                        continue;

                    if (epInfo.isHited == true &&
                        castSkillEffect.IsDirectDamageSkill(caster, cpInfo.target) == true)
                    {
                        if (epInfo.movingTypeFactor > 0)
                        {
                            optionTypes |= ScoreType.Topography;
                        }

                        if (epInfo.directionFactor > 1)
                        {
                            optionTypes |= ScoreType.Direction;
                        }

                        if (epInfo.jobFactor > 1)
                        {
                            optionTypes |= ScoreType.Synastry;
                        }
                    }
                }
            }

            if (caster.camp.IsCoopPlay == true)
            {
                optionTypes |= ScoreType.Cooperation;
            }
               ScoreManager.instance.AddStrategyBonus(optionTypes);
        }
    }

    /// <summary>
    /// True if any target's stats predict its death. Targets without stats are skipped.
    /// </summary>
    public bool						IsThereGonnaDyingCreatureByTakenSkill(List<CastPowerInfo> castPowerInfos)
    {
        foreach (CastPowerInfo cpInfo in castPowerInfos)
        {
            if (cpInfo.target.stats == null)
                continue;

            if (cpInfo.target.stats.IsGonnaDie() == true)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 범위가 제한되는 계산에 대한 시스템
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    private List<GameMapTile> FindNearAroundTarget(GameMapTile target, RangeType rangeType, int range, bool checkEmptyTile)
    {
        PathPoint basePoint = new PathPoint(target.indexX, target.indexY, target.indexZ);
        BetterList<PathPoint> findTilelist = AIManager.instance.GetTypeTiles(rangeType, range, basePoint, findTileOptions.ByUserForSkillRange);
       List<GameMapTile> result = new List<GameMapTile>();

        for (int i = 0; i < findTilelist.size; i++)
        {
            GameMapTile findtile = GameStage.currentMap[findTilelist[i].Y, findTilelist[i].Z, findTilelist[i].X]; ;
            if (checkEmptyTile)
            {
                if (findtile.HasCharacterIgnoreItem)
                    continue;
            }
            if (result.Contains(findtile))
                continue;

            result.Add(findtile);
        }

        result.Sort((lhs, rhs) =>
        {
            int leftDis = target.GetDistance(lhs, false);
            int rightDis = target.GetDistance(rhs, false);

            return leftDis < rightDis ? -1 : (leftDis > rightDis ? 1 : 0);
        });

        return result;
    }

    /// <summary>
    /// Checks the four side neighbours of this character's tile on map layer 0, in the order +X,
    /// -X, +Z, -Z, and returns the first one that exists and holds no character; null if none do.
    /// </summary>
    private GameMapTile FindNearestEmptyTile(RangeType rangeType, byte range)
    {
        GameMapTile caseterTile = assets.tile;
        GameMapTile[] aroundTiles = new GameMapTile[] 
        {GameStage.currentMap[0, caseterTile.indexZ, caseterTile.indexX + 1],
        GameStage.currentMap[0, caseterTile.indexZ, caseterTile.indexX - 1],
        GameStage.currentMap[0, caseterTile.indexZ + 1, caseterTile.indexX],
        GameStage.currentMap[0, caseterTile.indexZ - 1, caseterTile.indexX] };

        foreach (GameMapTile aroundTile in aroundTiles)
        {
            if (aroundTile != null && !aroundTile.HasCharacterIgnoreItem)
                return aroundTile;
        }

        return null;
    }

	/// <summary>
	/// Redraws movement marks from the turn's start tile with no cast tile.
	/// </summary>
	public void RemarkCurrentPosition()
	{
		SetGameObjectMarks(ActionPhase.Move, orgPositionTile, null, false, true);
	}

	/// <summary>
	/// Runs once per turn because of didAdvantageSet. Every tile in the map is marked Advantage
	/// when this character's stats support its moving type, and Disadvantage otherwise.
	/// </summary>
	protected void RemarkAdvantageDisAdvantageTiles()
	{
		if (didAdvantageSet == false)
		{
			didAdvantageSet = true;
			GameMap currentMap = GameStage.currentMap;

			for (int i = 0; i<currentMap.HasTiles.Length; i++)
			{
				PathPoint tilePoint = currentMap.HasTiles[i];
				GameMapTile tile = currentMap[tilePoint.Y, tilePoint.Z, tilePoint.X];

				if (stats.HasMovingType(tile.movingType))
				{
					tile.SetMovingTypeAdvantage(BattleAdvantageType.Advantage);
				}
				else
				{
					tile.SetMovingTypeAdvantage(BattleAdvantageType.Disadvantage);
				}
			}
		}
	}

    /// <summary>
    /// Applies the non-damage side of a cast to this character. Dodged casts do nothing; failed or
    /// immune effect entries are skipped. Status effects go to ApplyStatusEffect; other effects
    /// only add their visuals and buff titles. All attached visuals are refreshed once at the end.
    /// </summary>
    public void ApplySkillEffect(Skill takenSkill, CastPowerInfo cpInfo, StatusEffectContainerType cpContainerType)
    {
        if (takenSkill == null)
            return;

        if (cpInfo == null)
            return;

        if (cpInfo.isDirectSkillEffectDodged == true)
            return;

        //추가 확률 최대 돌림 않하기 위한 처리
        float additionChance = float.MinValue;
        bool additionProbabilility = false;

        for (int i = 0; i < cpInfo.epInfos.Count; i++)
        {
            if (cpInfo.epInfos[i].isFailed == true ||
                cpInfo.epInfos[i].isImmune == true)
                continue;

            int epIdx = cpInfo.epInfos[i].index;
            SkillEffectTable seData = takenSkill.effectData[epIdx];

			//사망의 권세 이펙트 적용 (101886)
			if ((takenSkill.owner != null) && (takenSkill.owner.DropOut == false) && (seData.IsDebuff() == true) &&
				(effects.IsReflectDebuff))
			{
				float val = effects.GetMaxOfAllTakableEffectValues(SkillEffectType.Reflect_debuff, StatusEffectContainerType.All);
				bool prob = false;

				if (float.IsNegativeInfinity(val) == false)
				{
					prob = GameRule.PassProbabilityByFSR(val);

					if ((prob == true) && (takenSkill.owner.HasImmuneEffect((SkillEffectType)seData.skillEffectType) == false))
					{
						StatusEffectContainer effectConain = takenSkill.owner.effects;

						effectConain.PushEffect(StatusEffectContainerType.Debuff, takenSkill, epIdx, 
                            cpInfo.epInfos[i].finalPower);
					}
				}
			}
			//END 사망의 권세


			//간접 스킬에 대한 저항(면역) 예외처리
			if (HasImmuneEffect((SkillEffectType)seData.skillEffectType))
            {
                continue;
            }

            if (seData.IsStatusEffect() == true)
            {
                ApplyStatusEffect(takenSkill, cpInfo, cpContainerType, ref additionChance, ref additionProbabilility, i, epIdx, seData);
            }
            else
            {
                // Add FX
                AddSkillEffectVFX(seData.effectFxPrefab);
                // A panel type of 1 shows the title as one kind of buff title; any other non-zero
                // type shows the other kind; zero shows none.
                if (seData.panelType != 0)
                    GUIManager.instance.uiGameGUI.AddBuffTitle(seData.panelType == 1, seData.effectString, seData.skillEffectId);

                // Add epInfoFX
                AddSkillEffectVFX(cpInfo.epInfos[i].vfxName);
                if (cpInfo.epInfos[i].panelType != 0)
                    GUIManager.instance.uiGameGUI.AddBuffTitle(cpInfo.epInfos[i].panelType == 1, cpInfo.epInfos[i].hudText, cpInfo.epInfos[i].skillEffectId);

            }
        }


        // Add FX
        if (assets == null)
            Debug.LogError(string.Format("{0}'s assets is null", creatureName));
        else
            assets.UpdateAllVFXs();
    }

    /// <summary>
    /// 스킬 이펙트 타입에 대한 상태이상을 부여할때 진입하는 메서드
    /// </summary>
    /// <param name="takenSkill"></param>
    /// <param name="cpInfo"></param>
    /// <param name="cpContainerType"></param>
    private void ApplyStatusEffect(Skill takenSkill, CastPowerInfo cpInfo, StatusEffectContainerType cpContainerType, ref float addtionChance, ref bool additionProbabilility,
        int i, int epIdx, SkillEffectTable seData)
    {
        StatusEffectContainerType containerType = cpContainerType;

        if (containerType == StatusEffectContainerType.BuffAndDebuff)
        {
            containerType = seData.IsBuff() == true ? StatusEffectContainerType.Buff : StatusEffectContainerType.Debuff;
        }
		
		StatusEffect pushedEffect = null;

        if(seData.skillEffectType == (byte)SkillEffectType.Trap_CounterAttackTrore &&
            cpInfo.caster != null &&
            cpInfo.caster.DropOut == false &&
            cpInfo.caster.effects.HasTakableEffect(SkillEffectType.StealEnemyPassive, StatusEffectContainerType.All) == false)
        {
            return;
        }

        bool useAdditionSkill = true;

		// Only effects of active skills marked with effectDuplicate 1 can be added twice. The
		// owner's highest Addition_buff or Addition_debuff value is rolled on the first such
		// effect, and the stored result is reused for the rest.
		if (takenSkill.owner != null && takenSkill.owner.DropOut == false && takenSkill.IsActive() == true && seData.effectDuplicate == 1)
		{
            //1회만 이전에 체크하여서 사용 여부를 판단한다
            if (addtionChance == float.MinValue)
			{
                SkillEffectType effectType = (containerType == StatusEffectContainerType.Buff) ?
                    SkillEffectType.Addition_buff : SkillEffectType.Addition_debuff;

                addtionChance = takenSkill.owner.effects.GetMaxOfAllTakableEffectValues(effectType, StatusEffectContainerType.All);

				if (addtionChance != float.MinValue)
				{
                    //값이 있다면 해당 값으로 체크
                    additionProbabilility = GameRule.PassProbabilityByFSR(addtionChance);
                    useAdditionSkill = !additionProbabilility ? true : false;
				}
			}
            else
			{
                //boolean으로 확률처리를 대체
                useAdditionSkill = !additionProbabilility ? true : false;
            }
		}
        // When the addition roll passes, the effect is pushed twice, the second push with its
        // extra flag set; otherwise it is pushed once and kept for the trap step below.
        if (useAdditionSkill)
        {
		    pushedEffect = effects.PushEffect(containerType, takenSkill, epIdx, cpInfo.epInfos[i].finalPower);
		}
		else
		{
		    effects.PushEffect(containerType, takenSkill, epIdx, cpInfo.epInfos[i].finalPower);

		    effects.PushEffect(containerType, takenSkill, epIdx, cpInfo.epInfos[i].finalPower, true);
		}

        //디버프일 경우 디버프가 가중됨
        if(containerType == StatusEffectContainerType.Debuff)
        {
            Character selfCharacter = takenSkill.owner;
            StatusEffectContainer selfContainer = takenSkill.owner.effects;

            bool IsChurse = selfContainer.IsCursed;

            if(IsChurse == true)
            {
                if (selfCharacter.HasImmuneEffect((SkillEffectType)seData.skillEffectType) == false)
                {
                    bool hasEffect = selfContainer.HasTakableEffectWithSkillEffectId((SkillEffectType)seData.skillEffectType, seData.skillEffectId, containerType);
                    //이펙트가 없을 경우만 추가하자
                    if (hasEffect == false)
                    {
                        selfContainer.PushEffect(containerType, takenSkill, epIdx, cpInfo.epInfos[i].finalPower);
                        selfCharacter.assets.UpdateAllVFXs();
                    }
                }
            }
        }

        // Stigma stacks are counted both in the owner's effect container and through GameRule.
        if(seData.skillEffectType == (byte)SkillEffectType.StackStigma)
        {
            if ((takenSkill.owner != null) && (!takenSkill.owner.DropOut))
            {
                takenSkill.owner.effects.SetStigmaCount(seData);
            }

            if ((takenSkill.owner != null) && (!takenSkill.owner.DropOut))
            {
                Character selfCharacter = takenSkill.owner;
                GameRule.SetStigmaCountWithCaster(selfCharacter ,seData);
            }
        }
        //트랩 스킬인지 판독
        if (seData.skillEffectType == (byte)SkillEffectType.Trap_CounterAttackTrore &&
            pushedEffect != null && cpInfo.selectedTarget != null && cpInfo.selectedTarget.DropOut == false)
        {
            //기믹타입 타일에 필드턴 이펙트를 삽입
            pushedEffect.SetTrapTileForTrapSkill(cpInfo.selectedTarget.assets.tile);
        }
    }

	/// <summary>
	/// Reuses a visual already registered under this name. Otherwise it loads the prefab,
	/// instantiates it, restores its shaders, parents it to this character at zero offset with the
	/// prefab's rotation, and wraps it with its head-or-feet placement. The visual is registered in
	/// both cases.
	/// </summary>
	public void							AddSkillEffectVFX(string vfxName)
	{
		if (Global.IsInvalidValue(vfxName))
			return;

		AttachedVFX assetedVfx = assets.GetRegisteredVFX(vfxName);

		if (assetedVfx == null)
		{
            GameObject vfxPrefab = EffectManager.LoadEffect(vfxName, false);

			if (vfxPrefab == null)
				return;

			GameObject vfxObject = Instantiate(vfxPrefab) as GameObject;

			if(vfxObject == null)
			{
				return;
			}
			ResourceManager.RestoreShader(vfxObject);

			bool vfxAttachHead = IsSkillEffectVFXAttachToHead(vfxPrefab);

			Transform vfxObjectTransform = vfxObject.transform;
            vfxObject.name = string.Format("VFX - {0} - ({1})", vfxName, ((vfxAttachHead == true) ? "Head" : "Bottom"));

			vfxObjectTransform.parent = transform;
			vfxObjectTransform.localPosition = Vector3.zero;
			vfxObjectTransform.localRotation = vfxPrefab.transform.localRotation;

			assetedVfx = new AttachedVFX(vfxObject, vfxAttachHead);
		}

		assets.RegisterVFX(assetedVfx);
	}

	public void							RemoveSkillEffectVFX(string effectFxPrefab)
	{
		if (Global.IsInvalidValue(effectFxPrefab))
			return;

        assets.UnregisterVFX(effectFxPrefab);
	}

	/// <summary>
	/// A prefab whose root sits at a world height of 2.0 or more is treated as a head visual.
	/// </summary>
	private bool						IsSkillEffectVFXAttachToHead(GameObject vfxPrefab)
	{
		return (vfxPrefab.transform.position.y >= 2.0f) ? true : false;
	}

	/// <summary>
	/// A trap ignition effect fires first. Then a start-turn cast-other-skill effect builds its
	/// linked skill and, if it can target the character on this tile, queues a passive attack
	/// followed by Idle. Returns true when either queued something.
	/// </summary>
	public virtual bool					CastStartTurnTimingSkill()
	{
		GameMapTile currentTargetTile = this.assets.tile;
        bool hasTrap = false;
        
        //기물의 경우 독점 스킬이므로 effects 에서 이펙트를 검출
        StatusEffect effect = effects.GetTakableEffect(SkillEffectType.StealEnemyPassive, StatusEffectContainerType.All);
        if(effect != null)
        {
            hasTrap = CastTrapSkill(effect);
        }

        StatusEffect seTimmingSkill = effects.GetTakableCastOtherSkillEffect(CastOtherSkillTiming.StartTurn);

		if (seTimmingSkill != null)
        {
            SkillData castableSkilldData = SkillDataOverlappedManager.GetData(seTimmingSkill.statusEffectData.linkSkillId, instanceID);
            if (castableSkilldData != null)
            {
                Skill castableSkill = new Skill(this, castableSkilldData, seTimmingSkill.triggerSkillId, SkillFromType.Character);

                if (GameRule.IsCastableSkillToTarget(this, castableSkill, currentTargetTile.character, false))
                {
                    if (castableSkill.IsDirectDamageSkill(this, currentTargetTile.character))
                    {
                        states.PushToBack<PassiveAttackState>(BattleManager.instance.OnPassiveAttackStateExit, currentTargetTile, castableSkill, SkillAttackType.Passive);
                    }
                    else
                    {
                        states.PushToBack<PassiveAttackState>(BattleManager.instance.OnPassiveAttackStateExit, currentTargetTile, castableSkill, SkillAttackType.PassiveNotAttack);
                    }
                    states.PushToBack<IdleState>();
                    return true;
                }
            }
        }
        if (hasTrap)
            return true;
		return false;
	}

    /// <summary>
    /// The number of TrapBuff effects decides how many trap attacks are queued, one per effect. A
    /// destination tile without a live character gets a map object summoned there first. If a
    /// destination still has no character, or the skill cannot target it, the method returns false
    /// at once and any object summoned for it is removed.
    /// </summary>
    private bool CastTrapSkill(StatusEffect trapIgnitionEffect)
    {
        List<StatusEffect> trapList = effects.GetAllTakableEffects(SkillEffectType.TrapBuff, StatusEffectContainerType.All);

        if (trapList == null || trapList.Count == 0)
            return false;
        
        //이펙트는 SkillEffectType.TrapBuff 이펙트의 리스트만큼 있어야 함 : 필드 턴 수만큼 존재
        int cnt = trapList.Count;

        //다음 스킬 정보가 들어있음
        SkillData castableSkilldData = SkillDataOverlappedManager.GetData(trapIgnitionEffect.statusEffectData.linkSkillId, instanceID);
        if (castableSkilldData == null)
            return false;

        Skill castableSkill = new Skill(this, castableSkilldData, trapIgnitionEffect.triggerSkillId, SkillFromType.Character);

        for (int q = 0; q < cnt; q++ )
        {
            StatusEffect trapEffect = trapList[q];
            if (trapEffect == null)
                continue;
            GameMapTile destinationTile = trapEffect.TrapTileForTrapSkill;

            //기물이 파괴되었다면 다시 소환해서 목표 가게 함
            Character tempMapObjChr = null;
            if (destinationTile.character == null || destinationTile.character.DropOut == true)
            {
                tempMapObjChr = GameStage.instance.SummonMapObjToTargetPosition(destinationTile, trapIgnitionEffect.statusEffectData.preconValue2);
            }

            //기물이 파괴가 된 상황이라면 리턴
            if (destinationTile.character == null)
            {
                return false;
            }

            //없으면 취소
            Character target = destinationTile.character;
            if (target == null || target.IsDestroyed())
                return false;

            GameMapTile currentTargetTile = target.assets.tile;
            if (GameRule.IsCastableSkillToTarget(this, castableSkill, currentTargetTile.character, false) == false)
            {
                //타게팅이 안되었다면 소환된 맵오브젝트를 파괴시키고 리턴
                    if (tempMapObjChr != null && !tempMapObjChr.IsDestroyed() && 
                        tempMapObjChr.characterType == CharacterType.MapObject)
                    {
                        GameStage.instance.mapobjCamp.RemoveMember(tempMapObjChr, true);
                    }
                            
                return false;
            }

            if (castableSkill.IsDirectDamageSkill(this, currentTargetTile.character))
            {
                states.PushToBack<PassiveAttackState>(BattleManager.instance.OnPassiveAttackStateExit, currentTargetTile, castableSkill, SkillAttackType.Passive);
            }
            else
            {
                states.PushToBack<PassiveAttackState>(BattleManager.instance.OnPassiveAttackStateExit, currentTargetTile, castableSkill, SkillAttackType.PassiveNotAttack);
            }
       }

        states.PushToBack<IdleState>();
        return true;
    }

    /// <summary>
    /// A before-death effect whose linked skill can target the character on this tile is queued as
    /// a passive attack and returns true. Otherwise the BeforeDeathNoAni skills are cast at once,
    /// and the method returns false even if some of them were cast.
    /// </summary>
    public virtual bool					CastBeforeDeathTimingSkill()
    {
        GameMapTile currentTargetTile = assets.tile;

        StatusEffect cosot = effects.GetTakableCastOtherSkillEffect(CastOtherSkillTiming.BeforeDeath);
		if (null != cosot)
		{
			SkillData castableSkilldData = SkillDataOverlappedManager.GetData(cosot.statusEffectData.linkSkillId, instanceID);
			if (castableSkilldData != null)
			{
				Skill castableSkill = new Skill(this, castableSkilldData, cosot.triggerSkillId, SkillFromType.Character);

				if (GameRule.IsCastableSkillToTarget(this, castableSkill, currentTargetTile.character, false, true, true))
				{
					if (castableSkill.IsDirectDamageSkill(this, currentTargetTile.character))
					{
                        states.PushToBack<PassiveAttackState>(BattleManager.instance.OnPassiveAttackStateExit, currentTargetTile, castableSkill, SkillAttackType.Passive);
                    }
					else
					{
                        states.PushToBack<PassiveAttackState>(BattleManager.instance.OnPassiveAttackStateExit, currentTargetTile, castableSkill, SkillAttackType.PassiveNotAttack);
                    }

					return true;
				}
			}
        }

        CastOtherTimingSkill(currentTargetTile, CastOtherSkillTiming.BeforeDeathNoAni);

        return false;
    }

    /// <summary>
    /// Casts every linked skill for the given timing at once through a one-frame TakeSkill, without
    /// queuing states. Direct-damage-only targeting applies to every timing except ReadyAction,
    /// AllyIsKilled and HitByEnemy. A null tile means this character's own tile.
    /// </summary>
    public virtual bool CastOtherTimingSkill(GameMapTile castTargetTile, CastOtherSkillTiming castTiming)
    {
        if (castTargetTile == null)
            castTargetTile = assets.tile;

        bool castedSkill = false;
        List<StatusEffect> trapList = effects.GetTakableCastOtherSkillEffects(castTiming);

        foreach (StatusEffect effect in trapList)
        {
            SkillData castableSkilldData = SkillDataOverlappedManager.GetData(effect.statusEffectData.linkSkillId, instanceID);

            if(castableSkilldData != null)
            {
                Skill castableSkill = new Skill(this, castableSkilldData, effect.triggerSkillId, SkillFromType.Character);
                bool directDamageOnly = 
                    castTiming != CastOtherSkillTiming.ReadyAction && castTiming != CastOtherSkillTiming.AllyIsKilled;

                if (castTiming == CastOtherSkillTiming.HitByEnemy)
                {
                    directDamageOnly = false;
                }

                if (GameRule.IsCastableSkillToTarget(this, castableSkill, castTargetTile.character, false, directDamageOnly))
                {
                    List<CastPowerInfo> cpInfos = null;
                    if (castableSkill.IsDirectDamageSkill(this, castTargetTile.character))
                    {
                        cpInfos =
                            GameRule.CalculateCastPower(this, assets.tile, castableSkill,
                            castTargetTile.character, SkillAttackType.Passive);
                    }
                    else
                    {
                        cpInfos =
                            GameRule.CalculateCastPower(this, assets.tile, castableSkill,
                            castTargetTile.character, SkillAttackType.PassiveNotAttack);
                    }


                    TakeSkill(this, castableSkill, castTargetTile, cpInfos, StatusEffectContainerType.BuffAndDebuff, 0, 1);
                    castedSkill = true;
                }
            }
        }

        return castedSkill;
    }

    /// <summary>
    /// Hit-by-enemy skills fire first whatever happens next. A counter then needs a live,
    /// non-allied attacker that is still in play, this character not charmed, and a pass of its
    /// counter-attack rate; it always uses skill slot 0.
    /// </summary>
    public virtual bool CastCounterAttackSkill(GameMapTile castTargetTile)
    {
        //대미지를 받고 살아있고 내 팀이 아닌 상대가 있고 동의하에 공격할 수 있으면
        CastOtherTimingSkill(assets.tile, CastOtherSkillTiming.HitByEnemy);

        //살아서 반격할 수 있으면
        if (castTargetTile == null || castTargetTile.character == this)
            return false;

        if (IsAlly(castTargetTile.character) == true || effects.IsCharmed == true)
            return false;

        if (castTargetTile.character.IsDestroyed())
            return false;

        if (castTargetTile.character.DropOut == true)
        {
            return false;
        }
        if (GameRule.IsDeadCharacter(castTargetTile.character))
            return false;

        if (castTargetTile.character.stats.IsDead())
            return false;

        if (GameRule.PassProbabilityByFSR(stats.CalculateCAR()) == false)
            return false;

        //카운터 공격은 strikerSkill = 캐릭의 0번 스킬을 우선으로 한다
        Skill attackSkill = skills[0];
        if (attackSkill != null && GameRule.IsCastableSkillToTarget(this, attackSkill, castTargetTile.character, false))
        {
            states.ExecuteState<CounterAttackState>(castTargetTile, attackSkill);
            return true;
        }

        return false;
    }

    //소생, 행동 타이밍에 호출 됨
    public virtual bool ProcessRevive()
    {
		// The revive effect only plays when the stats container reports that a revive happened.
		if (stats.ProcessRevive())
		{
			EffectManager.PlayEffect(EffectId.Revive, this.gameObject, true);
			return true;
		}

		return false;
    }

    /// <summary>
    /// 스킬 발동가능한 지에 대한 체크용 콜라이더 체크
    /// </summary>
    /// <param name="isEnabled"></param>
    private void					EnableTouch(bool isEnabled)
    {
        if (meshCollider == null)
        {
            SkinnedMeshRenderer bodyMeshRenderer = FindBodyMeshRenderer();

            if (bodyMeshRenderer != null)
            {
                meshCollider = bodyMeshRenderer.gameObject.GetComponent<CapsuleCollider>();
                if (meshCollider == null)
                    meshCollider = bodyMeshRenderer.gameObject.AddComponent<CapsuleCollider>();
            }
        }
        TileCache.ClearTouchCollier();
        if (meshCollider != null)
        {
            meshCollider.enabled = isEnabled;
        
            TileCache.SetTouchCollier(meshCollider);                
        }
    }

    /// <summary>
    /// Prefers the first skinned mesh whose object name contains "body" or "Body"; otherwise the
    /// first skinned mesh found; null when there is none.
    /// </summary>
    private SkinnedMeshRenderer		FindBodyMeshRenderer()
    {
        SkinnedMeshRenderer[] meshRenderers = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (meshRenderers == null || meshRenderers.Length <= 0)
        {
            return null;
        }
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            if (true == meshRenderers[i].gameObject.name.Contains("body") ||
                true == meshRenderers[i].gameObject.name.Contains("Body"))
            {
                return meshRenderers[i];
            }
        }

        return meshRenderers[0];
    }

    protected void					OccupyTileAdjustSkill(GameMapTile occupiedTile, Skill castSkill)
    {
        if (occupiedTile == null || castSkill == null)
            return;
        //다시 만들어 줌

        TakeSkillFromNobody(occupiedTile, castSkill, StatusEffectContainerType.ByTile);
    }

    /// <summary>
    /// Strips only the ByTile effects that came from this skill's id from each member of the given
    /// camp.
    /// </summary>
    protected void					RemoveSkillOpponentCamp(Camp targetCamp, Skill castSkill)
    {
        foreach (Character character in targetCamp)
        {
            character.effects.RemoveEffectWithSkillDataId(castSkill.data.skillId, StatusEffectContainerType.ByTile);
        }
    }

	/// <summary>
	/// Unions the bounds of mesh and skinned mesh renderers, skipping names that contain Weapon,
	/// Shadow, AutoEye or VFX in any letter case. The first renderer seeds the box while its size
	/// is still zero. The tile offset uses h1 = (z / 2)^2 and h2 = sqrt(y^2 + h1): for y 4 and z 6,
	/// h1 is 9, h2 is 5 and the offset height is (5 - 9 / 5) * 0.25 = 0.8. A zero h2 uses a height
	/// of 21.
	/// </summary>
	public void CalculateBounds()
	{
		Bounds boundsBox = new Bounds(Vector3.zero, Vector3.zero);
		Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers)
		{
			if (renderer is MeshRenderer || renderer is SkinnedMeshRenderer)
			{
                if (renderer.name.IndexOf("Weapon", StringComparison.OrdinalIgnoreCase) >= 0 ||
                    renderer.name.IndexOf("Shadow", StringComparison.OrdinalIgnoreCase) >= 0 ||
                    renderer.name.IndexOf("AutoEye", StringComparison.OrdinalIgnoreCase) >= 0 ||
                    renderer.name.IndexOf("VFX", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					continue;
				}

				if (boundsBox.size == Vector3.zero)
					boundsBox = new Bounds(renderer.bounds.center, renderer.bounds.size);
				else
					boundsBox.Encapsulate(renderer.bounds);
			}
		}

		_boundsSize = boundsBox.size;

		float h1 = Mathf.Pow((_boundsSize.z * 0.5f), 2.0f); //h1
		float h2 = Mathf.Sqrt(Mathf.Pow(_boundsSize.y, 2.0f) + h1); //h2

		if (UtilFunc.IsEqualFloat(h2, 0f))
			_offsetOnTile.Set(0, 21f, 0);
		else
			_offsetOnTile.Set(0, ((h2 - h1 / h2) * 0.25f), 0);
	}

	/// <summary>
	/// Switches to the looping CC animation while exhausted, and back to idle when not, but only
	/// when the other of the two is the one currently playing; other animations are left alone. The
	/// soul gear pet is told every time. Nothing here recomputes exhaustionType.
	/// </summary>
	private void DecideAnimationChanging()
	{
        if (GameStage.instance.isStartGame == false)
            return;
        if (assets.template == null)
            return;

		if (IsExhuastion())
		{
			if (GameStateWithAsset.IsPlaying(gameObject, assets.template.GetAnimationName(AnimationType.Idle)))
			{
				GameStateWithAsset.PlayAnimation(gameObject, assets.template.GetAnimationName(AnimationType.CC), WrapMode.Loop, true);
			}
            CheckSoulGearPetAnimation(AnimationType.CC, WrapMode.Loop);
		}
		else
		{
			if (GameStateWithAsset.IsPlaying(gameObject, assets.template.GetAnimationName(AnimationType.CC)))
			{
				GameStateWithAsset.PlayAnimation(gameObject, assets.template.GetAnimationName(AnimationType.Idle), WrapMode.Loop, true);
			}
            CheckSoulGearPetAnimation(AnimationType.Idle, WrapMode.Loop);
		}
	}

    private void CheckSoulGearPetAnimation(AnimationType animationType, WrapMode warpMode)
    {
        if (soulGearPetAnimation == null)
            return;

        soulGearPetAnimation.PlayAnimation(animationType, warpMode); 
    }

	public virtual bool				IsLimitActionBySubMission(MISSIONTYPE missiontype, int skillIndex = -1, int messageIdx = -1)
	{
		return false;
	}

    /// <summary>
    /// Snaps back onto the tile, jumps 40 units straight away from the caster, then eases back to
    /// the tile over two tiles' moving time after a 0.2 second delay.
    /// </summary>
    public void PlayDodge(Character caster)
    {
        transform.localPosition = Vector3.zero;
        assets.ResetPositionOnTile();

        Vector3 direction = transform.position - caster.transform.position;
        Vector3 origen = transform.localPosition;
        transform.localPosition = origen + direction.normalized * 40.0f;

        HOTween.To(transform, GameRule.instance.movingTimePerTile * 2, 
            new TweenParms().Prop("localPosition", origen).Ease(EaseType.EaseInCubic).Delay(0.2f));
    }

    /// <summary>
    /// Any running skill move is finished first. The start position is the start tile's position
    /// minus the destination's, and both z values become -45 times the tile's indexX + indexZ (0.2
    /// when that sum is 0): from (2, 3) to (0, 0) that is -225 and -9. The distance in tiles is
    /// Euclidean, so (0, 0) to (3, 4) is 5. Only moves of the character itself set skillMoveDelta.
    /// </summary>
    public void BeginSkillMoveAction(GameMapTile startTile, GameMapTile destTile, SkillMoveType skillMoveType)
    {
        EndSkillMoveAction();

        _curSkillMoveData = new SkillMoveData();
        _curSkillMoveData.type = skillMoveType;

        int pos = startTile.indexX + startTile.indexZ;
        _curSkillMoveData.startPos = startTile.transform.position - destTile.transform.position;
        _curSkillMoveData.startPos.z = -45f * (pos > 0 ? pos : 0.2f);

        pos = destTile.indexX + destTile.indexZ;
        _curSkillMoveData.destPos = new Vector3(0, 0, -45f * (pos > 0 ? pos : 0.2f));

        _curSkillMoveData.tileDistance = Mathf.Sqrt(Mathf.Pow(destTile.indexZ - startTile.indexZ, 2.0f) + Mathf.Pow(destTile.indexX - startTile.indexX, 2.0f));    


        if (SkillMoveSelf(skillMoveType) == true)
        {
            skillMoveDelta = (int)_curSkillMoveData.tileDistance;
        }

        // Started by name so that EndSkillMoveAction can stop it by the same name.
        StartCoroutine("CoSkillMoveAction");
    }

    static private bool SkillMoveSelf(SkillMoveType skillMoveType)
    {
        //스킬로 나를 움직이는 것만 영향 줌 (끌려가거나 끌려오는 것들은 X)
        return (skillMoveType != SkillMoveType.Pull) && (skillMoveType != SkillMoveType.Push);
    }

    /// <summary>
    /// Does nothing when no skill move is active. The coroutine passes false because it is already
    /// ending itself. Afterwards the body snaps onto its tile and passive effects and stand-on-tile
    /// conditions are refreshed for the new position.
    /// </summary>
    public void EndSkillMoveAction(bool isStopCoroutine = true)
    {
        if (_curSkillMoveData != null)
        {
            if (isStopCoroutine == true)
                StopCoroutine("CoSkillMoveAction");

            transform.localPosition = Vector3.zero;
            assets.ResetPositionOnTile();

            _curSkillMoveData = null;
            GameStage.instance.UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
            GameStage.instance.UpdatePerAllyStandOnTilePrecondition(camp);
        }
    }

    /// <summary>
    /// Duration is min(0.07 * tiles, 0.49) seconds of real time and arc height is min(30 * tiles,
    /// 210): for 5 tiles, 0.35 seconds and 150. Dividing deltaTime by timeScale keeps the move at
    /// real speed under slow motion. Rush keeps the feet on the ground, pull eases in, push eases
    /// out, and any other type, such as backstep, moves linearly.
    /// </summary>
    private IEnumerator CoSkillMoveAction()
    {
        float distance = Vector3.Distance(_curSkillMoveData.startPos, _curSkillMoveData.destPos);
        float height = Math.Min(30.0f * _curSkillMoveData.tileDistance, 210.0f);
        
        float elapsedTime = 0;
        float nonscaledElapsedTime = 0;
        float nonscaledDuration = Math.Min(0.07f * _curSkillMoveData.tileDistance, 0.49f);
        
        float easeDistance = 0.0f;
        Vector3 easeHeight = Vector3.zero;

        SkillMoveActionFunc moveFunc = new SkillMoveActionFunc(LinearMoveFunc);
        SkillMoveActionFunc heightFunc = new SkillMoveActionFunc(LinearMoveFunc);

        switch (_curSkillMoveData.type)
        {
            case SkillMoveType.Rush:
                moveFunc = new SkillMoveActionFunc(EaseInMoveFunc);
                heightFunc = new SkillMoveActionFunc(NoneMoveFunc); // 발이 땅에 붙어 있음
                break;
            case SkillMoveType.Pull:
                moveFunc = new SkillMoveActionFunc(EaseInMoveFunc);
                heightFunc = new SkillMoveActionFunc(LinearMoveFunc);
                break;
            case SkillMoveType.Push:
                moveFunc = new SkillMoveActionFunc(EaseOutMoveFunc);
                heightFunc = new SkillMoveActionFunc(LinearMoveFunc);
                break;
        }
        
        transform.localPosition = _curSkillMoveData.startPos;
        
        do
        {
            yield return null;

            elapsedTime += Time.deltaTime;
            nonscaledElapsedTime += Time.deltaTime / Time.timeScale; // 실.제.시.간.

            easeDistance = moveFunc(0f, distance, nonscaledElapsedTime, nonscaledDuration);

            // The linear height runs from 0 to height along the path, and taking the smaller of it
            // and its mirror makes a triangle peaking at half the height midway: at half distance
            // with height 150 both sides are 75.
            easeHeight.y = heightFunc(0f, height, easeDistance, distance);
            easeHeight.y = Math.Min(easeHeight.y, height - easeHeight.y);

            // The loop always runs at least one frame and ends at the destination offset before
            // EndSkillMoveAction snaps the body onto the tile.
            transform.localPosition = Vector3.MoveTowards(_curSkillMoveData.startPos, _curSkillMoveData.destPos, easeDistance) + easeHeight;
        } while (nonscaledElapsedTime < nonscaledDuration);

        EndSkillMoveAction(false);
    }

    /// <summary>
    /// Quintic ease-in: progress t becomes t^5 of the distance, so at t 0.5 only 0.03125 of the way
    /// is covered.
    /// </summary>
    private float EaseInMoveFunc(float start, float distance, float elapsedTime, float duration)
    {
        elapsedTime = elapsedTime > duration ? 1f : elapsedTime / duration;
        return distance * (elapsedTime) * (elapsedTime) * (elapsedTime) * (elapsedTime) * (elapsedTime) + start;
    }

    /// <summary>
    /// Quintic ease-out: (t - 1)^5 + 1, so at t 0.5 the character is already 0.96875 of the way.
    /// </summary>
    private float EaseOutMoveFunc(float start, float distance, float elapsedTime, float duration)
    {
        elapsedTime = elapsedTime > duration ? 1f : elapsedTime / duration;
        elapsedTime--;

        return distance * ((elapsedTime) * (elapsedTime) * (elapsedTime) * (elapsedTime) * (elapsedTime) + 1f) + start;
    }

    /// <summary>
    /// Time is clamped to the duration, so the result never passes start + distance.
    /// </summary>
    private float LinearMoveFunc(float start, float distance, float elapsedTime, float duration)
    {
        if (elapsedTime > duration)
            elapsedTime = duration;
        return distance * (elapsedTime / duration) + start;
    }

    private float NoneMoveFunc(float start, float distance, float elapsedTime, float duration)
    {
        return start;
    }
    // 버그가 발생할 수 있는 부분에 대해서 로그를 저장해서 리포트 하도록 한다.
    public bool IsDestroyed()
    {
        bool bResult = false;

        if (Destroyed == true)
            bResult = true;
        if (stats == null)
            bResult = true;
        if (assets == null)
            bResult = true;

        if (bResult == true)
        {
            string log = lastDamageLog;
            DebugUI.SendLogAndStackToServer(log, false, false);
        }

        return bResult;
    }

    /// <summary>
    /// Needs stats to be assigned. TagIn calls this again after TagOut removed the handlers;
    /// calling it twice without an unregister adds each handler twice.
    /// </summary>
    private void RegisterEvent()
    {
        stats.OnUpdateStat += OnUpdateStat;
        EventGenerator.instance.OnStatusEffectUpdate += OnStatusEffectUpdate;
    }


    private void UnregisterEvent()
    {
        if (stats != null)
        {
            stats.OnUpdateStat -= OnUpdateStat;
        }
        EventGenerator.instance.OnStatusEffectUpdate -= OnStatusEffectUpdate;
    }

    /// <summary>
    /// Only HP changes of this same character lead to an animation check.
    /// </summary>
    private void OnUpdateStat(StatUpdateFlag flag, Character owner)
    {
        // hp 갱신시에만 새 에니메이션 검색
        if (this != owner)
            return; // 나 자신이 갱신한 것이 아닌 경우
        if (!UtilFunc.HasFlag<StatUpdateFlag>(StatUpdateFlag.HP, flag))
            return;

        DecideAnimationChanging();
    }

    private void OnStatusEffectUpdate(StatusEffectEventType statusEffectEventType, Character owner, SkillEffectType skillEffectType)
    {
        if (this != owner)
            return;
        DecideAnimationChanging();
    }

    /// <summary>
    /// 타겟 타일의 방향 정보와 현재 캐릭터의 방향에 대한 일치 여부를 체크 가능한 각도로 전환해주는 메서드
    /// </summary>
    /// <param name="indexZ"></param>
    /// <param name="indexX"></param>
    /// <returns></returns>
    public int GetAngleFromTileCoord(int indexZ, int indexX)
    {
        GameMapTile caseterTile = assets.tile;
        int curRotAngle = (int)assets.angle;
        int mapLength = GameStage.currentMap.mapLength;

        if (Mathf.Abs(caseterTile.indexX - indexX) == 0 &&
            Mathf.Abs(caseterTile.indexZ - indexZ) == 0)
            return 0;
        
        int destAngle = (int)UtilFunc.GetAngle(new Vector2(caseterTile.indexX,mapLength - caseterTile.indexZ),
            new Vector2(indexX, mapLength- indexZ));

        destAngle = (360 - destAngle - 225) % 360; // 여기까지는 미쿡각
        destAngle = (360 + destAngle - curRotAngle) % 360; // 캐릭터의 현재각과의 차이
        destAngle = destAngle > 180 ? 360 - destAngle : destAngle;

        return Mathf.Abs(destAngle);
    }


	// raidmonster : 레이드 몬스터를 tag out, tag in 할 수 있도록 관련 함수 추가
	public void TagOut()
	{
        UnregisterEvent();
        
        gameObject.SetActive(false);
    }

	public void TagIn()
	{
        RegisterEvent();

        gameObject.SetActive(true);

        if (false == gametag.IsEqualTagName("MercenaryTag"))
        {
            skills.RemovePassiveSkillsOfTagIn();
        }
	}

    public void DamageScoreEvent(int score)
    {
        if (OnGuildRaidScoreEvent != null)
            OnGuildRaidScoreEvent(score);
    }

    /// <summary>
    /// The score is raised by the boss offset before it is reported: 100 with an offset of 0.25
    /// becomes 125 and is highlighted. Nothing is computed when no one listens.
    /// </summary>
    public void WorldBossRaidDamageScoreEvent(int score)
    {
        if (OnWorldBossRaidScoreEvent != null)
        {
            score += (int)((float)score * worldBossRaidScoreOffset);

            bool highLight = (float)_worldBossRaidScoreOffset > 0f ? true : false; 
            OnWorldBossRaidScoreEvent(score, highLight);
        }
    }

    /// <summary>
    /// Called both when dropping out and on destroy, so no subscriber keeps a reference to a
    /// finished character.
    /// </summary>
    protected virtual void RemoveAllEvents()
    {
        OnStartTurnEvent        = null;
        OnEndTurnEvent          = null;
        OnDieEvent              = null;
        OnDeadEvent             = null;
        OnExitStateEvent        = null;
        OnTileTriggerEndTurnEvent   = null;
        OnGuildRaidScoreEvent               = null;
        OnWorldBossRaidScoreEvent           = null;
    }

    #region 고스트 키퍼 관련
    public virtual event OnStartTurnHandler OnStartTurnEvent;
    public event OnEndTurnHandler OnEndTurnEvent;
    public event OnDieHandler OnDieEvent;
    public event OnDeadHandler OnDeadEvent;
    public event OnExitStateHandler OnExitStateEvent;
    public event OnTileTriggerEndTurnHandler OnTileTriggerEndTurnEvent;
    public event OnGuildRaidScoreUIHandler OnGuildRaidScoreEvent;
    public event OnWorldBossRaidScoreUIHandler OnWorldBossRaidScoreEvent;

    #endregion
}
