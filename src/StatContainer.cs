/*
 * Holds one character's battle stats and computes its derived stats from an ICharDataContainer.
 * Most stats follow one pipeline: a base value at the current level, plus a bonus constant, times
 * a bonus rate, then extra constants and a phase multiplier. Each instance wrapper feeds the
 * owner's data and status effects into a static overload, and callers can also pass any data
 * container with optional effect sets. StartGame must run before play: it snapshots start values,
 * fills HP and MP, and turns on stat events. Damage, healing and mana changes all end in the
 * clamping hp and mp setters, while TakeCastenSkill spreads a skill's power over its hit frames.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Per-character stat store owned by one Character. The static Calculate and Get methods read only
/// their arguments and singletons, while the instance members read and write the owner's live HP,
/// MP and skill history. Several lifecycle hooks further down, such as GameOver, EndTurn and
/// Update, have empty bodies here.
/// </summary>
public class StatContainer : IBasicDataContainer, IDataContainer{

	#region Fields
	/// <summary>
	/// False until StartGame or ResumeGame finishes. While it is false, the level, exp, hp and mp
	/// setters skip CallEventStat, so the many assignments made during setup raise no per-stat
	/// events. StartGame then raises a single ALL event and sets this flag.
	/// </summary>
	bool isStartGame;
    /// <summary>
    /// ObscuredInt, from the CodeStage anti-cheat library, keeps its value encoded in memory and
    /// converts implicitly to and from int. The getters and setters below cast at every boundary,
    /// so the rest of the code only ever sees plain ints.
    /// </summary>
    ObscuredInt _maxHp;
    ObscuredInt _hp;
    ObscuredInt _maxMp;
    ObscuredInt _mp;
    ObscuredInt _mpRegen;
	/// <summary>
	/// Holds 255 until the first write. StartGame assigns level from the data container, so this
	/// starting value only shows if level is read before StartGame runs.
	/// </summary>
	ObscuredInt _level = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)255;
	/// <summary>
	/// Starts at -1, which the exp setter can never produce because it clamps to 0 or above. A
	/// reading of -1 therefore means exp has not been assigned yet.
	/// </summary>
	ObscuredInt _exp = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(-1);

    /// <summary>
    /// Snapshot of the stats computed once in StartGame, before any in-battle change. The public
    /// start properties expose them with plain setters and no clamping.
    /// </summary>
    int _maxStartHP;
    int _maxStartMP;
    float _startAP;
    float _startDR;
    float _startDGR;
    float _startHR;
    float _startCR;
	float _startMastery;
	float _startMovingRange;
    float _startCAR;
    float _startCADR;

    bool _awakeningSkillUsed;

    /// <summary>
    /// OverloadDamage multiplies this by the effect power to size its damage. Nothing in this class
    /// writes it, so its value comes from outside the class.
    /// </summary>
    public int LastUsedMp;

	/// <summary>
	/// Set by Damaged when a SaveFromDeath effect catches a lethal hit and HP is held at 1. While
	/// it is set, Damaged leaves HP untouched. ProcessRevive clears it and performs the revive.
	/// </summary>
	bool isReviveReserved;
	/// <summary>
	/// Set the first time Damaged pushes a dying state for this character. Later lethal hits then
	/// reset the current top state instead of pushing another one. Nothing in this class clears it.
	/// </summary>
	bool isDeathSentenced;

	/// <summary>
	/// Tracks HP changes. The hp setter commits every change here with the old and new value.
	/// Callers call SetLastChangeCause first, so each commit is tagged with the cause of that
	/// change.
	/// </summary>
	StatChangeSet _hpChangeSet = new StatChangeSet();

	/// <summary>
	/// Per-turn skill history. ClearHistory empties all three collections and StartCharacterTurn
	/// advances them. TakeCastenSkill reads the taken-skill info to spread damage over hit frames.
	/// </summary>
	CastSkillInfos _csi = new CastSkillInfos();
	TakenSkillInfos _tsi = new TakenSkillInfos();
	/// <summary>
	/// Built in the constructor rather than at declaration because TakenDamagesInfo needs the
	/// owner.
	/// </summary>
	TakenDamagesInfo _tdi;

	public static GameLogObject statLogObject;
	/// <summary>
	/// Both flags are static, so once any StatContainer has sent its one-time error report, no
	/// other instance in the process sends one again.
	/// </summary>
	static bool sended;
	static bool sendedInnerLog;
	#endregion

	#region Properties
	/// <summary>
	/// Set once by the constructor. Nearly every instance member reads owner.data, owner.effects or
	/// owner.states, so a StatContainer is unusable without an owner.
	/// </summary>
	public Character owner { get; private set; }

	/// <summary>
	/// Level as a plain int, backed by the obscured field.
	/// </summary>
	public int level
	{
		get
        {
			return (int)_level;
        }
		set
        {
            // The raw value is stored first and then clamped for players only. Monster and other
            // levels keep whatever value is assigned.
            _level = value;
            if (owner.characterType == CharacterType.Player)
            {
                // For players, the level is clamped to 1 at the low end and to the table maximum
                // from GameRule.GetMaxLevelAsRebirthFromTable(5) at the high end. For example,
                // assigning 0 stores 1.
                _level = (ObscuredInt)UtilFunc.MinMax<int>(1, _level, GameRule.GetMaxLevelAsRebirthFromTable(5));
            }
            // Events fire only after StartGame, so the level assignment inside StartGame itself
            // stays silent.
            if (isStartGame)
            {
                CallEventStat(StatUpdateFlag.Level);
            }
        }
	}
	
	public int exp
    {
        get
        {
            return (int)_exp;
        }
        set
        {
            // Clamps to 0 at the low end, so a negative assignment stores 0. The upper bound
            // int.MaxValue changes nothing, because an int cannot be larger.
            _exp = UtilFunc.MinMax(0, value, (int)int.MaxValue);
            if (isStartGame)
            {
                CallEventStat(StatUpdateFlag.EXP);
            }
        }
    }
    
    /// <summary>
    /// Virtual so that subclasses can override it. Assigning a lower maxHp does not change hp until
    /// the next write through the hp setter clamps it.
    /// </summary>
    public virtual int maxHp
    {
        get
        {
            return (int)_maxHp;
        }
        set
        {
            // Negative values become 0. No event fires here, unlike the hp and mp setters.
            _maxHp = UtilFunc.MinMax(0, value, (int)int.MaxValue);
        }
    }

	public StatChangeSet hpChangeSet
	{
		get
		{
			return _hpChangeSet;
		}
	}

	/// <summary>
	/// Current HP. Every damage, heal, regen and revive path in this class ends in this setter.
	/// </summary>
	public int hp
	{
		get
		{
			return (int)_hp;
		}
		set
		{
			// Clamps to the range 0 to maxHp. For example, with maxHp 1000, assigning 1200 stores
			// 1000 and assigning -50 stores 0.
			int val = UtilFunc.MinMax(0, value, maxHp);

			// Commit runs before the store because it needs the previous value, read from _hp,
			// next to the new clamped value.
			_hpChangeSet.Commit(owner, HeroStatType.HP, (int)_hp, val);

			_hp = val;

			// Runs after the store, so the exhaustion check sees the new HP.
			owner.CheckExhuastion();

            if (isStartGame)
            {
                CallEventStat(StatUpdateFlag.HP);
            }

			// Sets the owner's PerLossHP condition to the whole percent of HP lost. For example,
			// with maxHp 1000 and hp 250: (750 * 100) / 1000 = 75.
			owner.effects.SetConditionCount(EffectConditionType.PerLossHP, Mathf.FloorToInt(((maxHp - hp) * 100f) / maxHp));
		}
	}
	
	/// <summary>
	/// Virtual like maxHp. Lowering it does not trim mp until mp is next assigned.
	/// </summary>
	public virtual int maxMp
	{
		get
		{
			return (int)_maxMp;
		}
		set
		{
			_maxMp = UtilFunc.MinMax(0, value, (int)int.MaxValue);
		}
	}

	public int mp
	{
		get
		{
			return (int)_mp;
		}
		set
		{
			// Clamps to the range 0 to maxMp, then raises the MP event once the game has started.
			_mp = UtilFunc.MinMax(0, value, maxMp);

            if (isStartGame)
            {
                CallEventStat(StatUpdateFlag.MP);
            }
		}
	}

	/// <summary>
	/// Always 0, so the regen step in StartTurn passes through the hp setter without changing HP.
	/// </summary>
	public int hpRegen
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// Filled by CalculateMPR in StartGame and ResumeGame, and added to mp in each StartTurn.
    /// </summary>
    public int mpRegen
    {
        get
        {
            return (int)_mpRegen;
        }
    }

    /// <summary>
    /// The start properties below are plain accessors over the snapshot fields that StartGame
    /// fills.
    /// </summary>
    public int maxStartHP
    {
        get
        {
            return _maxStartHP;
        }
        set
        {
            _maxStartHP = value;
        }
    }

    public int maxStartMP
    {
        get
        {
            return _maxStartMP;
        }
        set
        {
            _maxStartMP = value;
        }
    }

    public float startAP
    {
        get
        {
            return _startAP;
        }
        set
        {
            _startAP = value;
        }
    }

    public float startDR
    {
        get
        {
            return _startDR;
        }
        set
        {
            _startDR = value;
        }
    }

    public float startDGR
    {
        get
        {
            return _startDGR;
        }
        set
        {
            _startDGR = value;
        }
    }

    public float startHR
    {
        get
        {
            return _startHR;
        }
        set
        {
            _startHR = value;
        }
    }

    public float startCR
    {
        get
        {
            return _startCR;
        }
        set
        {
            _startCR = value;
        }
    }

	public float startMastery
	{
		get
		{
			return _startMastery;
		}
		set
		{
			_startMastery = value;
		}
	}

	public float startMovingRange
	{
		get
		{
			return _startMovingRange;
		}
		set
		{
			_startMovingRange = value;
		}
	}

    public float startCAR
    {
        get
        {
            return _startCAR;
        }
        set
        {
            _startCAR = value;
        }
    }

    public float startCADR
    {
        get
        {
            return _startCADR;
        }
        set
        {
            _startCADR = value;
        }
    }

    public bool awakeningSkillUsed
    {
        get
        {
            return _awakeningSkillUsed;
        }
        set
        {
            _awakeningSkillUsed = value;
        }
    }

    /// <summary>
    /// Multiplier for mana cost. It starts at 1 and adds both the ManaCostUpRate and
    /// ManaCostDownRate effect sums. Because both sums are added, a reduction lowers the rate only
    /// if its effect values are stored as negatives. For example, sums of 0.2 and -0.1 give 1.1.
    /// </summary>
    public float castPointRate
	{
		get
		{
			float rate = 1.0f;

			rate += owner.effects.GetSumOfAllTakableEffectValues(SkillEffectType.ManaCostUpRate, StatusEffectContainerType.All);
			rate += owner.effects.GetSumOfAllTakableEffectValues(SkillEffectType.ManaCostDownRate, StatusEffectContainerType.All);

			return rate;
		}
	}

	/// <summary>
	/// Same value as maxMovingRange, recomputed on every read.
	/// </summary>
	public byte movingRange
    {
		get
		{
			return maxMovingRange;
		}
	}

	/// <summary>
	/// Moving range for the current move, recomputed on every read from owner data, portal state
	/// and bonuses.
	/// </summary>
	public byte maxMovingRange
	{
		get
		{
			// While a portal is in use, the distance already travelled is subtracted from the base
			// range. For example, a base of 5 with 2 used leaves 3.
			int movingRange = BattleManager.instance.IsUsingPortal() ? 
				owner.data.movingRange - BattleManager.instance.GetUsedDistance() : owner.data.movingRange;

			// The bonus constant is added, the sum is floored at 0, cast to byte, and then
			// adjusted by GameRule. Continuing the example, 3 plus a bonus of 1 gives 4 before the
			// adjustment.
			byte retValue = GameRule.GetAdjustedMoveRange((byte)Mathf.Max(0, movingRange + GetMovingRangeBonusConstant(owner.data, owner.effects, owner)));
			return retValue;
		}
	}

    /// <summary>
    /// Extra move points from the tile's moving type. StartGame and ResumeGame reset it to 0 and
    /// StartTurn sets it. GetMovingRangeBonusConstant reads it from the owner character.
    /// </summary>
    public byte movingRangeBonusConstantWithMovingType
    {
        get;
        set;
    }

    /// <summary>
    /// Static, so every StatContainer reads and writes this one counter. ResetMemberTurn sets it to
    /// 0, and the moving-range buffs read it as movedRangeNum.
    /// </summary>
    private static int _movedRangeNum = 0;	
	public int movedRangeNum
	{
		get
		{
			return _movedRangeNum;
		}
		set
		{
			_movedRangeNum = value;
		}
	}

	/// <summary>
	/// Recomputed through CalculateMastery on every read. Nothing is cached.
	/// </summary>
	public float mastery
	{
		get
		{
			return CalculateMastery();
		}
	}

	public float hpRegenRate
	{
		get
		{
			return 1.0f;
		}
	}

	/// <summary>
	/// Aggro effect sum minus AggroDown effect sum, floored at 0. For example, 3 - 5 gives 0.
	/// </summary>
	public float aggro
	{
		get
		{
			return Mathf.Max(owner.effects.GetSumOfAllTakableEffectValues(SkillEffectType.Agrro, StatusEffectContainerType.All)
				             - owner.effects.GetSumOfAllTakableEffectValues(SkillEffectType.AggroDown, StatusEffectContainerType.All), 
				             0);
		}
	}

	/// <summary>
	/// True only when hp equals maxHp exactly.
	/// </summary>
	public bool isHpfull
	{
        get
        {
            return (hp == maxHp) ? true : false;
        }
	}

	/// <summary>
	/// True at or below 0 HP. Otherwise true below 50 whole percent, so hp 499 of 1000 gives 49 and
	/// true, and hp 500 gives 50 and false.
	/// </summary>
	public bool isHpHalfless
	{
		get
		{
			if (hp <= 0)
				return true;

			return (hpPercentage < 50) ? true : false;
		}
	}

	/// <summary>
	/// The percentage is truncated toward zero by the int cast, so 333 of 1000 gives 33.
	/// </summary>
	public int hpPercentage
	{
		get
		{
			// NOTE : 여기있는 값을 계산하는 부분에서 형변환이 필요함 Calc부분에 얕게 고쳐두지 않으면 버그남.
			return (int)(((float)hp / (float)maxHp) * 100);
		}
	}
	
	/// <summary>
	/// The same CastSkillInfos instance for the container's whole life. ClearHistory empties it
	/// rather than replacing it.
	/// </summary>
	public CastSkillInfos csi
	{
		get
		{
			return _csi;
		}
	}

	/// <summary>
	/// Read by TakeCastenSkill and IsGonnaDie. Entries are added by the damage entry points before
	/// TakeCastenSkill runs.
	/// </summary>
	public TakenSkillInfos tsi
	{
		get
		{
			return _tsi;
		}
		private set
		{
			_tsi = value;
		}
	}

	/// <summary>
	/// Created in the constructor. TakeCastenSkill adds each hit's total damage here on frame 0.
	/// </summary>
	public TakenDamagesInfo tdi
	{
		get
		{
			return _tdi;
		}
		private set
		{
			_tdi = value;
		}
	}
	#endregion

	#region Events
	/// <summary>
	/// Subscribers receive the flag of the stat that changed and the owning character.
	/// </summary>
	public delegate void DelegateUpdateStat(StatUpdateFlag flag, Character owner);
	/// <summary>
	/// Raised through CallEventStat. StartGame subscribes the world boss ship handler here for
	/// crystal-tagged owners.
	/// </summary>
	public event DelegateUpdateStat OnUpdateStat;
	#endregion

	#region Types
	/// <summary>
	/// Chooses which BuffEvent field GetBuffSystem adds to its multiplier.
	/// </summary>
	public enum StatBuffType
	{
		HP = 0,
		AP = 1,
	}
	#endregion

	#region Constructors
	/// <summary>
	/// Stores the owner first, because the TakenDamagesInfo built next is tied to it.
	/// </summary>
	public StatContainer(Character owner)
	{
		this.owner = owner;

		tdi = new TakenDamagesInfo(this.owner);
	}
	#endregion

	#region Methods

	/// <summary>
	/// Max HP for this owner. Crystal-tagged owners return the world boss ship's max HP directly,
	/// which skips the formula and the stage adjustment.
	/// </summary>
	public int CalculateMaxHp(GameLogObject log = null)
    {
		if (owner.gametag.IsEqualTagName("crystal"))
		{
			return WorldBossRaidManager.instance.worldBossShipInfo.maxShipHp;
		}

		// The static formula runs without bonus effects, using only the owner's data and status
		// effects.
		int val = CalculateMaxHp(owner.data, owner.effects, null, log);
		float hpAdjustRate = GameRule.instance.GetStatHPAdjustByStage();
		// The stage HP multiplier is applied after all bonuses and the result is truncated. For
		// example, 1000 * 1.5 = 1500, and 1001 * 0.5 = 500.
		int adjustedHp = (int)(val * hpAdjustRate);

		GameLogObject.Log(log, "[MaxHP] {0}(MaxHP) * {1}(hpAdjust) = {2}(adjustHp)", val, hpAdjustRate, adjustedHp);

        return adjustedHp;
    }

	/// <summary>
	/// Max HP pipeline: floor((base + bonus constant) * bonus rate), plus the HP-from-MP extra
	/// constants, then the buff event multiplier. For example: base 800, constant 200 and rate 1.1
	/// give 1100; adding 50 gives 1150; a 0.2 HP buff gives 1380.
	/// </summary>
	public static int CalculateMaxHp(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null, BonusEffectContainer bonusEffects = null, GameLogObject log = null)    
	{
		GameLogObject.Log(log, "  <MaxHP>");

		// The three parts are computed independently and each appends its own line to the log.
		float baseMaxHPAtLevel = GetBaseMaxHPAtLevel(dataContainer, log);
		float maxHPBonusConstant = GetMaxHPBonusConstant(dataContainer, statusEffects, bonusEffects, log);
		float maxHPBonusRate = GetMaxHPBonusRate(dataContainer, statusEffects, bonusEffects, log);
		// The floor is taken before the extra constants are added, so the fractional part of the
		// rate step is dropped.
		int interMaxHP = Mathf.FloorToInt((baseMaxHPAtLevel + maxHPBonusConstant) * maxHPBonusRate);
		GameLogObject.Log(log, "    [MaxHP] ({0}" + 
		                  "(BaseMaxHPAtLevel) + {1}(MaxHPBC)) * {2}(MaxHPBR) = {3}(interMaxHP)", 
		                  baseMaxHPAtLevel, maxHPBonusConstant, maxHPBonusRate, interMaxHP);

		// The extra constant starts from the data container's own hpConstUpFromMP, which is always
		// added whatever its sign.
		int hpBonusConstant = 0;
		hpBonusConstant += dataContainer.hpConstUpFromMP;
        GameLogObject.LogAppend(log, "    [MaxHPXBC (MaxHPExtraBonusConstant)] {0}(Pt:hpConstUpFromMP) ", dataContainer.hpConstUpFromMP);
        int hpConstUpFromMPByEquip = 0;
		// Equipment indices 0 to 14 and rune indices 0 to 2 are summed, and empty slots return
		// null and are skipped.
		for (int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;

			hpConstUpFromMPByEquip += (int)invenEquipmentData.hpConstUpFromMP;
		}

		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;

			hpConstUpFromMPByEquip += (int)runeData.hpConstUpFromMP;
		}

		// The equipment and rune total is added only when it is positive, so a zero or negative
		// total contributes nothing.
		if (hpConstUpFromMPByEquip > 0)
		{
			hpBonusConstant += hpConstUpFromMPByEquip;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:hpConstUpFromMP) ", hpConstUpFromMPByEquip);
        }

        GameLogObject.Log(log, "= {0}", hpBonusConstant);

		int resultMaxHP = interMaxHP + hpBonusConstant;
		GameLogObject.Log(log, "    [MaxHP] {0}(interMaxHP) + {1}(HRXBC) = {2}(resultMaxHP)", 
		                  interMaxHP, hpBonusConstant, resultMaxHP);

		// The buff event can scale the final value for player characters only. See
		// GetEnableBuffSystem.
		resultMaxHP = GetBuffSystem(resultMaxHP, StatBuffType.HP, dataContainer);

		// The first log argument recomputes the pre-buff value, because resultMaxHP was already
		// overwritten.
		GameLogObject.Log(log, "    [MaxHP] GetBuffSystem({0}(resultMaxHP), ...)  = {1}(resultMaxHP)", 
		                  interMaxHP + hpBonusConstant, resultMaxHP);

		return resultMaxHP;
	}

	/// <summary>
	/// Multiplies by 1 plus the matching BuffEvent rate and floors. For example, 1000 with buffHp
	/// 0.2 gives 1200. With no active buff event, the input comes back unchanged.
	/// </summary>
	public static int GetBuffSystem(int result, StatBuffType buffType, ICharDataContainer dataContainer)
	{
		BuffEvent buffEventInfo = GetEnableBuffSystem(dataContainer);
		if(buffEventInfo == null)				
			return result;

		// An unlisted buff type leaves the multiplier at 1.
		float divCount = 1.0f;
		switch(buffType)
		{
		case StatBuffType.HP:
			divCount += buffEventInfo.buffHp;
			break;

		case StatBuffType.AP:
			divCount += buffEventInfo.buffAp;
			break;

		default:
			break;
		}
			
		return Mathf.FloorToInt(result * divCount);
	}

	/// <summary>
	/// Float form of the same multiplier with no flooring. CalculateAP uses it, so AP keeps its
	/// fraction.
	/// </summary>
	public static float GetBuffSystem(float result, StatBuffType buffType, ICharDataContainer dataContainer)
	{
		BuffEvent buffEventInfo = GetEnableBuffSystem(dataContainer);
		if (buffEventInfo == null)
			return result;

		float divCount = 1.0f;
		switch (buffType)
		{
			case StatBuffType.HP:
				divCount += buffEventInfo.buffHp;
				break;

			case StatBuffType.AP:
				divCount += buffEventInfo.buffAp;
				break;

			default:
				break;
		}

		return result * divCount;
	}


	/// <summary>
	/// Returns the active buff event, or null when none applies. Null comes back when no region is
	/// loaded or the character is not a Player.
	/// </summary>
	static BuffEvent GetEnableBuffSystem(ICharDataContainer dataContainer)
	{
		if (DungeonManager.instance.CurRegion == null)
			return null;

		if (dataContainer.characterType != CharacterType.Player)
			return null;

		// The region data is looked up from the dungeon's current region id, and its type,
		// together with the character's numbering, selects the event.
		RegionData CurRegionData = RegionDataManager.GetData(DungeonManager.instance.curRegionId);
		int numbering = dataContainer.numbering;
		BuffEvent buffEvent = EventManager.instance.GetCurrentBuffEvent(numbering, (RegionType)CurRegionData.regionType);

		return buffEvent;
	}

	/// <summary>
	/// Base max HP at the current level, before any bonuses.
	/// </summary>
	public static float GetBaseMaxHPAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
	{
		CreatureDataContainer creatureDataContainer = null;
		// Monsters whose data has a valid hp return that value directly, skipping the level
		// formula and the hpRate multiplier.
		if (dataContainer.characterType == CharacterType.Monster)
		{
			creatureDataContainer = dataContainer as CreatureDataContainer;
			if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.hp))
			{
				GameLogObject.Log(log, "    [BaseMaxHPAtLevel] {0}(BaseHP) = {1}", creatureDataContainer.mdata.hp, creatureDataContainer.mdata.hp);
				return creatureDataContainer.mdata.hp;
			}
		}

		// Otherwise: baseHp + level * hpf + hpGradeBonus. For example, base 100, hpf 10 and level
		// 20 give 300 plus the grade bonus.
		float baseHP = dataContainer.baseHp;
		float hpf = dataContainer.hpf;
		int level = CheckLevelErrorAndGetFixedValue(dataContainer);
		int tempLevel = level;
		// Player levels above 70 are computed as 70.
		if(dataContainer.characterType == CharacterType.Player)
		{
			if (level > 70)
				level = 70;
		}
		float value = baseHP + (level * hpf) + dataContainer.hpGradeBonus;

		// tempLevel differs from level only for a player above 70. The limit-break bonus is then
		// added on top of the capped value.
		if(tempLevel != level)
		{
			value += LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.HP, value , dataContainer);
		}	

		// creatureDataContainer is assigned only in the Monster branch above, so only monsters can
		// reach the hpRate multiplier. The log lines print dataContainer.level, not the capped
		// level.
		if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.hpRate))
		{
			value *= creatureDataContainer.mdata.hpRate;
			GameLogObject.Log(log, "    [BaseMaxHPAtLevel] ({0}(BaseHP) + ({1}(level) * {2}(HPF)) + {3}(hpGradeBonus)) * {4}(hpRate) = {5}",
							  baseHP, dataContainer.level, hpf, dataContainer.hpGradeBonus, creatureDataContainer.mdata.hpRate, value);
			return value;
		}
		else
		{
			GameLogObject.Log(log, "    [BaseMaxHPAtLevel] {0}(BaseHP) + ({1}(level) * {2}(HPF)) + {3}(hpGradeBonus) = {4}", 
			      baseHP, dataContainer.level, hpf, dataContainer.hpGradeBonus, value);
			return value;
		}
	}

	/// <summary>
	/// Returns the data container's level and reports a level outside 0 to 999999. The value
	/// returned is not clamped: an out-of-range level still flows into every formula that calls
	/// this method.
	/// </summary>
	public static int CheckLevelErrorAndGetFixedValue(ICharDataContainer dataContainer)
	{
		int level = dataContainer.level;

		// level값은 심각하다.. 절대 이상하면 안됨.
		// level 비정상적 오류체크용 코드.
		if (level < 0 || level > 999999)
		{
			string errorLog = string.Format("error level : {0}", level.ToString());
			// For the two concrete types, the level is re-read through the concrete type and the
			// error text gains its prefab name and instance details.
			if (dataContainer is InventoryCreatureData)
			{
				InventoryCreatureData test = dataContainer as InventoryCreatureData;
				level = test.level;
				errorLog += string.Format("\n creature+instanceId : {0}, InventoryCreatureData.level: {1}", test.prefabName + "_instanceId_" + test.instanceId, test.level);
			}
			else if (dataContainer is CreatureDataContainer)
			{
				CreatureDataContainer test = dataContainer as CreatureDataContainer;
				level = test.level;
				errorLog += string.Format("\n creature+instanceId : {0}, CreatureDataContainer.level: {1}", test.prefabName, test.level);
			}

			// If the re-read value is still out of range, the error is written to the console and
			// sent to the server once per process. Afterwards the sendedInnerLog flag, shared by
			// all instances, suppresses further reports.
			if (level < 0 || level > 999999)
			{
				if (!sendedInnerLog)
				{
					Debug.LogError(errorLog);
					if (LogReporter.instance != null)
					{
						LogReporter.instance.SendLogToServer("SetLevelLog", errorLog, LogType.Exception);
					}
					sendedInnerLog = true;
				}
			}
		}

		return level;
	}

	/// <summary>
	/// Sums flat max HP bonuses. The sources, in order, are: HPUpConst from status effects and
	/// bonus effects, equipment and rune HP bonuses, creature and equipment HPConstUp potentials,
	/// held costumes, the lord's costumes, and held soul gear.
	/// </summary>
	protected static float GetMaxHPBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
		BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float targetValue = 0f;
		float sumOfValues = 0f;

        GameLogObject.LogAppend(log, "    [MaxHPBC (MaxHPBonusConstant)] 0(DefaultConstant) ");

		// Effect sums are added whenever they are non-zero, so negative values lower the total.
		if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HPUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:HPUpConst) ", targetValue);
            }
		}
			
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HPUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:HPUpConst) ", targetValue);
            }
		}

		// targetValue is reset before the slot loops so the effect sums above are not counted
		// again.
		targetValue = 0f;
		for(int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null)
				continue;
			
			targetValue += (float)invenEquipmentData.hpEquipBonus;
		}

		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;

			targetValue += runeData.hpRuneBonus;
		}

		if (targetValue != 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Equip:hpEquipBonus) ", targetValue);
        }

		// Potential values count only when positive. A zero or negative potential adds nothing.
		targetValue = dataContainer.GetPotentialValue(PotentialType.HPConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:HPConstUp) ", targetValue);
        }
			
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.HPConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:HPConstUp) ", targetValue);
        }

        // Each held costume adds its costumeHp when Global.IsValidValue accepts it. Rejected
        // values are skipped without logging.
        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            int hp = costume.data.costumeHp;
            if (Global.IsValidValue(hp))
            {
                sumOfValues += hp;
                GameLogObject.LogAppend(log, "+ {0}(costumeHp) ", hp);
            }
        }

        // The lord comes from GameRule for this data container. When it returns null, the lord
        // costumes are skipped.
        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                int hp = costume.costumeHp;
                if (Global.IsValidValue(hp))
                {
                    sumOfValues += hp;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeHp) ", hp);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            int hp = soulGear.data.hp;
            if (Global.IsValidValue(hp))
            {
                sumOfValues += hp;
                GameLogObject.LogAppend(log, "+ {0}(soulGearHp) ", hp);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// Sums the max HP multiplier, starting at 1. Up and down rates are both added, so a down rate
	/// lowers the multiplier only when its values are negative. For example, 1 + 0.1 + (-0.05) =
	/// 1.05.
	/// </summary>
	protected static float GetMaxHPBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                   BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		float targetValue = 0f;
		float sumOfValues = 1.0f;

        GameLogObject.LogAppend(log, "    [MaxHPBR (MaxHPBonusRate)] 1(DefaultRate) ");
        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HPUpRate, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:HPUpRate) ", targetValue);
            }
		}

		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HPUpRate);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:HPUpRate) ", targetValue);
            }
		}

		if (statusEffects != null)
        {
            targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HPDownRate, StatusEffectContainerType.All);
            if (targetValue != 0f)
            {
                sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:HPDownRate) ", targetValue);
            }
        }

		if (bonusEffects != null)
        {
            targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HPDownRate);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:HPDownRate) ", targetValue);
            }
		}

		// Potential rates count only when positive, like the constants.
		targetValue = dataContainer.GetPotentialValue(PotentialType.HPRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:HPRateUp) ", targetValue);
        }

		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.HPRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:HPRateUp) ", targetValue);
        }

        // The lord's hpMasteryBonus is added whenever it is non-zero.
        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            targetValue = lord.lordMasteryPower.hpMasteryBonus;
            if (targetValue != 0f)
            {
                sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Lord:hpMasteryBonus) ", targetValue);
            }
		}

		// The ship-part HP rate applies only in world boss stages, to players, and only when
		// statusEffects is passed, because the owner is read from it.
		if (statusEffects != null && GameStage.instance.stageType == GameStageType.WorldBoss && statusEffects.owner.characterType == CharacterType.Player)
		{
			targetValue = WorldBossRaidManager.instance.worldBossShipInfo.partsMasteryPower.playerHPUpRate;
			if(targetValue != 0f)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Ship Part:" + 
				                        "playerHPUpRate) ", targetValue);
			}
		}
		GameLogObject.LogAppend(log, "= {0}", sumOfValues);
        return sumOfValues;
    }

	/// <summary>
	/// Unlike CalculateMaxHp, there is no crystal branch and no stage adjustment.
	/// </summary>
	public int CalculateMaxMp(GameLogObject log = null)
    {
        return CalculateMaxMp(owner.data, owner.effects, null, log);
    }

	/// <summary>
	/// Max MP pipeline: floor((base + constant) * rate) plus the MP-from-HP extra constants. Unlike
	/// max HP, no buff event is applied. MapItem and MapObject characters return 0 before any
	/// logging.
	/// </summary>
	public static int CalculateMaxMp(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		if (dataContainer.characterType == CharacterType.MapItem ||
		           dataContainer.characterType == CharacterType.MapObject)
			return 0;
		
		GameLogObject.Log(log, "  <MaxMP>");

		float baseMaxMPAtLevel = GetBaseMaxMPAtLevel(dataContainer, log);
		float maxMPBonusConstant = GetMaxMPBonusConstant(dataContainer, statusEffects, bonusEffects, log);
		float maxMPBonusRate = GetMaxMPBonusRate(dataContainer, statusEffects, bonusEffects, log);
		// Same flooring as max HP, so for example (300 + 25) * 1.1 = 357.5 becomes 357.
		int interMaxMP = Mathf.FloorToInt((baseMaxMPAtLevel + maxMPBonusConstant) * maxMPBonusRate);
		GameLogObject.Log(log, "    [MaxMP] ({0}(MaxMPAtLevel) + {1}(MaxMPBC)) * {2}(MaxMPBR) = {3}(interMaxMP)", 
		                  baseMaxMPAtLevel, maxMPBonusConstant, maxMPBonusRate, interMaxMP);

		// Starts from the data container's mpConstUpFromHP, then adds equipment and rune
		// mpConstUpFromHP only when their total is positive.
		int MpBonusConstant = 0;
		
		MpBonusConstant += dataContainer.mpConstUpFromHP;
        GameLogObject.LogAppend(log, "    [MaxMPXBC (MaxMPExtraBonusConstant)] {0}(Pt:mpConstUpFromHP) ", dataContainer.mpConstUpFromHP);

        int mpConstUpFromHPByEquip = 0;
		for (int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			mpConstUpFromHPByEquip += (int)invenEquipmentData.mpConstUpFromHP;
		}

		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			mpConstUpFromHPByEquip += (int)runeData.mpConstUpFromHP;
		}

		// A zero or negative equipment total is ignored, as in the HP version.
		if (mpConstUpFromHPByEquip > 0)
		{
			MpBonusConstant += mpConstUpFromHPByEquip;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:mpConstUpFromHP) ", mpConstUpFromHPByEquip);
        }
        GameLogObject.Log(log, "= {0}", MpBonusConstant);

        int resultMaxMP = interMaxMP + MpBonusConstant;
		GameLogObject.Log(log, "    [MaxMP] {0}(interMaxMP) + {1}(HRXBC) = {2}(resultMaxMP)", 
		                  interMaxMP, MpBonusConstant, resultMaxMP);

		return resultMaxMP;
	}
	
	/// <summary>
	/// Base max MP at the current level. It follows the HP shape, but for monsters there is no
	/// mpRate multiplier.
	/// </summary>
	public static float GetBaseMaxMPAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
    {
		if (dataContainer.characterType == CharacterType.MapItem ||
		           dataContainer.characterType == CharacterType.MapObject)
			return 0;

		// A monster's valid mp value replaces the formula entirely.
		if (dataContainer.characterType == CharacterType.Monster)
		{
			CreatureDataContainer creatureDataContainer = dataContainer as CreatureDataContainer;
			if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.mp))
			{
				GameLogObject.Log(log, "    [BaseMaxMPAtLevel] {0}(BaseMP) = {1}", creatureDataContainer.mdata.mp, creatureDataContainer.mdata.mp);
				return creatureDataContainer.mdata.mp;
			}
		}

		float baseMp = dataContainer.baseMp;
		float mpf = dataContainer.mpf;
		int level = CheckLevelErrorAndGetFixedValue(dataContainer);
		int tempLevel = level;
		if (dataContainer.characterType == CharacterType.Player)
		{
			if (level > 70)
				level = 70;
		}

		// baseMp + level * mpf + mpGradeBonus, with players capped at level 70 and the limit-break
		// bonus added when the cap applied.
		float value = baseMp + (level * mpf) + dataContainer.mpGradeBonus;

		if(tempLevel != level)
		{
			value += LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.MP, value , dataContainer);
		}	

		GameLogObject.Log(log, "    [BaseMaxMPAtLevel] {0}(BaseMP) + ({1}(level) * {2}(MPF)) + {3}(mpGradeBonus) = {4}", 
		                  baseMp, dataContainer.level, mpf, dataContainer.mpGradeBonus, value);
        return value;
	}

	/// <summary>
	/// Flat max MP bonuses. Unlike the HP version, there is no per-slot equipment or rune bonus
	/// loop, only effects, potentials, costumes, lord costumes and soul gear.
	/// </summary>
	protected static float GetMaxMPBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
		BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		if (dataContainer.characterType == CharacterType.MapItem ||
		           dataContainer.characterType == CharacterType.MapObject)
			return 0f;
		
		float targetValue = 0f;
		float sumOfValues = 0f;

        GameLogObject.LogAppend(log, "    [MaxMPBC (MaxMPBonusConstant)] 0(DefaultConstant) ");
        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MPUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MPUpConst) ", targetValue);
            }
		}
		
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MPUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MPUpConst) ", targetValue);
            }
		}
		
		// Potentials count only when positive.
		targetValue = dataContainer.GetPotentialValue(PotentialType.MPConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:MPConstUp) ", targetValue);
        }
			
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.MPConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:MPConstUp) ", targetValue);
        }

        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            int mp = costume.data.costumeMp;
            if (Global.IsValidValue(mp))
            {
                sumOfValues += mp;
                GameLogObject.LogAppend(log, "+ {0}(costumeMp) ", mp);
            }
        }

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                int mp = costume.costumeMp;
                if (Global.IsValidValue(mp))
                {
                    sumOfValues += mp;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeMp) ", mp);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            int mp = soulGear.data.mp;
            if (Global.IsValidValue(mp))
            {
                sumOfValues += mp;
                GameLogObject.LogAppend(log, "+ {0}(soulGearMp) ", mp);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// Max MP multiplier starting at 1, with MPUpRate effects and positive MPRateUp potentials
	/// added. There is no down-rate or lord term. MapItem and MapObject return 0, but
	/// CalculateMaxMp already returns before calling this for those types.
	/// </summary>
	protected static float GetMaxMPBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
		BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		if (dataContainer.characterType == CharacterType.MapItem ||
		            dataContainer.characterType == CharacterType.MapObject)
			return 0f;
		
		float targetValue = 0f;
		float sumOfValues = 1.0f;

        GameLogObject.LogAppend(log, "    [MaxMPBR (MaxMPBonusRate)] 1(DefaultRate) ");

        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MPUpRate, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MPUpRate) ", targetValue);
            }
		}
		
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MPUpRate);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MPUpRate) ", targetValue);
            }
		}
		
		targetValue = dataContainer.GetPotentialValue(PotentialType.MPRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:MPRateUp) ", targetValue);
        }
			
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.MPRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:MPRateUp) ", targetValue);
        }
		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

    public int CalculateMPR(GameLogObject log = null)
    {
        // Passes the owner's data and status effects without bonus effects.
        return CalculateMPR(owner.data, owner.effects, null, log);
    }
    /// <summary>
    /// MP regen: floor(base * phaseMPRegen + costume, lord costume and soul gear regen). For
    /// example, base 10, phase 1.5 and a bonus of 2 give 17. Effects and potentials play no part in
    /// this stat.
    /// </summary>
    public static int CalculateMPR(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
        if (dataContainer.characterType == CharacterType.MapItem ||
                   dataContainer.characterType == CharacterType.MapObject)
            return 0;

        GameLogObject.Log(log, "  <MPR (MPRegen)>");

        // No bonus rate step applies, so interMPR equals the base value.
        float baseMPR = GetBaseMPRAtLevel(dataContainer, log);
        float interMPR = baseMPR;
        GameLogObject.Log(log, "    [MPR] {0}(BaseMPRAtLevel) = {1}(interMPR)", baseMPR, interMPR);

        float mprBonusConstant = 0.0f;
        GameLogObject.LogAppend(log, "    [MPRBC (MPRExtraBonusConstant)] 0(DefaultConstant) ");

        // Costume regen values are floats and are added without rounding until the final floor.
        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            float mprBonus = costume.data.costumeMpRegen;
            if (Global.IsValidValue(mprBonus))
            {
                mprBonusConstant += mprBonus;
                GameLogObject.LogAppend(log, "+ {0}(costumeMpRegen) ", mprBonus);
            }
        }

        // The lord's costumes add their regen as well, when a lord is found.
        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                float mprBonus = costume.costumeMpRegen;
                if (Global.IsValidValue(mprBonus))
                {
                    mprBonusConstant += mprBonus;
                    GameLogObject.LogAppend(log, " + {0}(Lord:costumeMpRegen) ", mprBonus);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            float mpRegen = soulGear.data.mpRegen;
            if (Global.IsValidValue(mpRegen))
            {
                mprBonusConstant += mpRegen;
                GameLogObject.LogAppend(log, "+ {0}(soulGearMpRegen) ", mpRegen);
            }
        }
        GameLogObject.Log(log, "= {0}", mprBonusConstant);

        // The phase multiplies only the base, not the flat bonuses, and the sum is floored.
        int resultMPR = Mathf.FloorToInt(interMPR * dataContainer.phaseMPRegen + mprBonusConstant);
        GameLogObject.Log(log, "    [MPR] ({0}(interMPR) * {1}(phaseMPRegen)) + {2}(MPRXBC) = {3}(resultMPR)",
                          interMPR, dataContainer.phaseMPRegen, mprBonusConstant, resultMPR);

        return resultMPR;
    }

    /// <summary>
    /// baseRegenMp + level * mprf. Unlike the other bases, there is no level-70 cap, no limit
    /// break, no grade bonus and no monster override. MapItem and MapObject return 0.
    /// </summary>
    public static float GetBaseMPRAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
    {
        if (dataContainer.characterType == CharacterType.MapItem ||
                   dataContainer.characterType == CharacterType.MapObject)
            return 0;

        float baseRegenMp = dataContainer.baseRegenMp;
        float mprf = dataContainer.mprf;
        int level = CheckLevelErrorAndGetFixedValue(dataContainer);
        float value = baseRegenMp + (level * mprf);

        GameLogObject.Log(log, "    [BaseMPRAtLevel] {0}(BaseMPR) + ({1}(level) * {2}(MPRF)) = {3}",
                          baseRegenMp, dataContainer.level, mprf, value);

        return value;
    }

    protected static float GetMPRBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
        if (dataContainer.characterType == CharacterType.MapItem ||
                   dataContainer.characterType == CharacterType.MapObject)
            return 0f;

        float sumOfValues = 0.0f;
        GameLogObject.LogAppend(log, "    [CDRBC (MPRBonusConstant)] 0(DefaultConstant) ");
        GameLogObject.Log(log, "= {0}", sumOfValues);

        return sumOfValues;
    }

    protected static float GetMPRBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
        if (dataContainer.characterType == CharacterType.MapItem ||
                    dataContainer.characterType == CharacterType.MapObject)
            return 0f;

        float sumOfValues = 1.0f;

        GameLogObject.LogAppend(log, "    [MPRBR (MPRegenBonusRate)] 1(DefaultRate) ");

        GameLogObject.Log(log, "= {0}", sumOfValues);
        return sumOfValues;
    }

    /// <summary>
    /// Applies the arcade stage AP multiplier on top of the static result, which already includes
    /// the buff event. The two skill bonuses go into the constant and the rate respectively.
    /// </summary>
    public float CalculateAP(float apConstUpBonusBySkill = 0f, float apRateUpBonusBySkill = 0f, GameLogObject log = null)
    {
		float val = CalculateAP(owner.data, owner.effects, apConstUpBonusBySkill, apRateUpBonusBySkill, null, log);
		val *= GameRule.instance.GetStatAPAdjustByArcadeStage();

        return val;
    }
    /// <summary>
    /// AP pipeline: (base + constant) * rate, plus the HP- and MP-derived extra constants, times
    /// phaseAP, then the buff event multiplier. For example: (100 + 20) * 1.5 = 180; adding 10
    /// gives 190; phaseAP 1 and no buff leave 190.
    /// </summary>
    public static float CalculateAP(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        float apConstUpBonusBySkill = 0f, float apRateUpBonusBySkill = 0f, BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		GameLogObject.Log(log, "  <AP (AttackPoint)>");

        // A tutorial player is detected through the status effects' owner. The flag drops the
        // lord's contributions from both the constant and the rate.
        bool IsTutorailPlayer = statusEffects != null && statusEffects.owner != null && statusEffects.owner.characterType == CharacterType.TutorialPlayer;

        float baseAPAtLevel = GetBaseAPAtLevel(dataContainer, log);
		float apBonusConstant = GetAPBonusConstant(dataContainer, statusEffects, apConstUpBonusBySkill, bonusEffects, log, IsTutorailPlayer);
		float apBonusRate = GetAPBonusRate(dataContainer, statusEffects, apRateUpBonusBySkill, bonusEffects, log, IsTutorailPlayer);
		// AP stays a float throughout and is never floored here.
		float interAP = (baseAPAtLevel + apBonusConstant) * apBonusRate;
		GameLogObject.Log(log, "    [AP] ({0}(BaseAP) + {1}(APBC)) * {2}(APBR) = {3}(interAP)", baseAPAtLevel, apBonusConstant, apBonusRate, interAP);

		float apBonusConstant2 = 0.0f;
		// The extra constant always includes the data container's HP- and MP-derived AP. Equipment
		// and rune amounts are added only when their total is positive.
		apBonusConstant2 += dataContainer.apConstUpFromHP + dataContainer.apConstUpFromMP;
        GameLogObject.LogAppend(log, "    [APXBC (APExtraBonusConstant)] {0}(Pt:apConstUpFromHP+apConstUpFromMP) ", dataContainer.apConstUpFromHP + dataContainer.apConstUpFromMP);

        float apConstUpByEquip = 0.0f;
		for (int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;

			apConstUpByEquip += invenEquipmentData.apConstUpFromHP + invenEquipmentData.apConstUpFromMP;
		}

		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			apConstUpByEquip += runeData.apConstUpFromHP + runeData.apConstUpFromMP;
		}

		if (apConstUpByEquip > 0f)
		{
			apBonusConstant2 += apConstUpByEquip;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:apConstUpFromHP+apConstUpFromMP) ", apConstUpByEquip);
        }
        GameLogObject.Log(log, "= {0}", apBonusConstant2);

        // phaseAP multiplies the extra constants too, unlike MP regen, where the phase touches
        // only the base.
        float resultAP = (interAP + apBonusConstant2) * dataContainer.phaseAP;
		GameLogObject.Log(log, "    [AP] ({0}(interAP) + {1}(APXBC)) * {2}(phaseAP) = {3}(resultAP)",
		                  interAP, apBonusConstant2, dataContainer.phaseAP, resultAP);

		// The float overload is used, so the buffed AP keeps its fraction.
		resultAP = GetBuffSystem(resultAP, StatBuffType.AP, dataContainer);

	    GameLogObject.Log(log, "    [AP] (GetBuffSystem({0}(resultAP), ...) = {1}(resultAP)",
	                      (interAP + apBonusConstant2) * dataContainer.phaseAP, resultAP); 
		return resultAP;
	}

	/// <summary>
	/// Base AP at the current level. A monster's valid ap overrides it. Otherwise attackPoint +
	/// level * apf + apGradeBonus, with the player level-70 cap, the limit break, and then the
	/// monster apRate when valid.
	/// </summary>
	public static float GetBaseAPAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
    {
		CreatureDataContainer creatureDataContainer = null;
		if (dataContainer.characterType == CharacterType.Monster)
		{
			creatureDataContainer = dataContainer as CreatureDataContainer;
			if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.ap))
			{
				GameLogObject.Log(log, "    [BaseAPAtLevel] {0}(BaseAP) = {1}", creatureDataContainer.mdata.ap, creatureDataContainer.mdata.ap);
				return creatureDataContainer.mdata.ap;
			}
		}

		float attackPoint = dataContainer.attackPoint;
		float apf = dataContainer.apf;
		int level = CheckLevelErrorAndGetFixedValue(dataContainer);
		int tempLevel = level;
		if(dataContainer.characterType == CharacterType.Player)
		{
			if (level > 70)
				level = 70;
		}
		float value = attackPoint + (level * apf) + dataContainer.apGradeBonus;

		if(tempLevel != level)
		{
			value += LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.AP, value , dataContainer);
		}	
		
		if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.apRate))
		{
			value *= creatureDataContainer.mdata.apRate;
			GameLogObject.Log(log, "    [BaseAPAtLevel] ({0}(BaseAP) + ({1}(level) * {2}(APF)) + {3}(apGradeBonus)) * {4}(apRate) = {5}",
			                  attackPoint, dataContainer.level, apf, dataContainer.apGradeBonus, creatureDataContainer.mdata.apRate, value);
			return value;
		}
		else
		{
			GameLogObject.Log(log, "    [BaseAPAtLevel] {0}(BaseAP) + ({1}(level) * {2}(APF)) + {3}(apGradeBonus) = {4}", 
			      attackPoint, dataContainer.level, apf, dataContainer.apGradeBonus, value);
			return value;
		}
	}

	/// <summary>
	/// Flat AP bonuses. Beyond the usual effect, equipment, potential, costume and soul gear
	/// sources, this adds movement-scaled buffs, HP-scaled buffs, an equipment set bonus and the
	/// caller's skill constant.
	/// </summary>
	protected static float GetAPBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                    float apUpBonusBySkill = 0f, 
	                                                        BonusEffectContainer bonusEffects = null, GameLogObject log = null, bool IsTutorailPlayer = false)
    {
		float targetValue = 0f;
		float sumOfValues = 0f;

        GameLogObject.LogAppend(log, "    [APBC (APBonusConstant)] 0(DefaultConstant) ");

        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.APUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:APUpConst) ", targetValue);
            }

			// The moving buff is limited by the owner's movedRangeNum, which is a static counter
			// shared by all StatContainers. It is added even when zero.
			if (statusEffects.owner != null && !statusEffects.owner.DropOut && statusEffects.owner.stats != null)
			{
				targetValue = statusEffects.GetSumOfAllTakeableEffectValuesLimitMaxByMoveRange(SkillEffectType.APUpWithMovingConstBuff,
					StatusEffectContainerType.All, statusEffects.owner.stats.movedRangeNum);
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Buff:APUpWithMovingConstBuff) ", targetValue);
			}

			// Each APUpByCurrentHpPercent effect's value is multiplied by its own owner's current
			// HP and then limited by the effect. When that owner is missing or has dropped out,
			// the raw effect value is added unscaled.
			List<StatusEffect> apUpList = statusEffects.GetAllTakableEffects(SkillEffectType.APUpByCurrentHpPercent, StatusEffectContainerType.All);
			for(int i = 0; i < apUpList.Count; i++)
			{
				StatusEffect statusEffect = apUpList[i];
				targetValue = statusEffect.finalEffectValue(SkillEffectType.APUpByCurrentHpPercent);
				if(targetValue != 0f)
				{
					if (statusEffect.owner != null && !statusEffect.owner.DropOut && statusEffect.owner.stats != null)
					{
						// For example, a value of 0.05 and an owner with 4000 HP give 200 before
						// LimitFinalEffectValue.
						targetValue *= statusEffect.owner.stats.hp;
						targetValue = statusEffect.LimitFinalEffectValue(targetValue);
					}
					
					sumOfValues += targetValue;
					GameLogObject.LogAppend(log, "+ {0}(Buff:APUpByCurrentHpPercent) count {1}", targetValue, i);
				}
			}

			// The max-HP variant works the same way but scales by maxHp.
			apUpList = statusEffects.GetAllTakableEffects(SkillEffectType.APUpByMaxHpPercent, StatusEffectContainerType.All);
			for (int i = 0; i < apUpList.Count; i++)
			{
				StatusEffect statusEffect = apUpList[i];
				targetValue = statusEffect.finalEffectValue(SkillEffectType.APUpByMaxHpPercent);
				if (targetValue != 0f)
				{
					if (statusEffect.owner != null && !statusEffect.owner.DropOut && statusEffect.owner.stats != null)
					{
						targetValue *= statusEffect.owner.stats.maxHp;
						targetValue = statusEffect.LimitFinalEffectValue(targetValue);
					}

					sumOfValues += targetValue;
					GameLogObject.LogAppend(log, "+ {0}(Buff:APUpByCurrentHpPercent) count {1}", targetValue, i);
				}
			}
			
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.APDownConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:APDownConst) ", targetValue);
            }
		}

		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.APUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:APUpConst) ", targetValue);
            }

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.APDownConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:APDownConst) ", targetValue);
            }
		}

		// Counts occupied equipment slots for the set bonus lookup. Rune slots are not counted.
		int equipSetCount = 0;
		targetValue = 0.0f;
		for(int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;

			targetValue += (float)invenEquipmentData.apEquipBonus;
			equipSetCount++;
		}

		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;

			targetValue += runeData.apRuneBonus;
		}

		if (targetValue != 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Equip:apEquipBonus) ", targetValue);
        }

		// The set bonus table is queried with 0 and the occupied slot count. A null result adds
		// nothing.
		EquipSetBonusTable equipSetData = EquipSetBonusTableManager.GetDataWithValue(0, equipSetCount);
		if (equipSetData != null)
		{
			sumOfValues += equipSetData.apBonus;
            GameLogObject.LogAppend(log, "+ {0}(EquipSetCount:apBonus) ", equipSetData.apBonus);
        }

		targetValue = dataContainer.GetPotentialValue(PotentialType.APConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:APConstUp) ", targetValue);
        }
			
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.APConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:APConstUp) ", targetValue);
        }

		// The skill constant passed by CalculateAP is added whenever it is non-zero.
		if (apUpBonusBySkill != 0f)
		{
			sumOfValues += apUpBonusBySkill;
            GameLogObject.LogAppend(log, "+ {0}(apUpBonusBySkill) ", apUpBonusBySkill);
        }

        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            int attack = costume.data.costumeAttack;
            if (Global.IsValidValue(attack))
            {
                sumOfValues += attack;
                GameLogObject.LogAppend(log, "+ {0}(costumeAttack) ", attack);
            }
        }

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
		// Lord costume attack is skipped for tutorial players, but held costumes and soul gear
		// still count.
		if (lord != null && IsTutorailPlayer == false)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                int attack = costume.costumeAttack;
                if (Global.IsValidValue(attack))
                {
                    sumOfValues += attack;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeAttack) ", attack);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            float ap = soulGear.data.attack;
            if (Global.IsValidValue(ap))
            {
                sumOfValues += ap;
                GameLogObject.LogAppend(log, "+ {0}(soulGearAp) ", ap);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// AP multiplier starting at 1. It adds up and down effect rates, the moving-range buff,
	/// crystal skill rates, positive potentials, lord bonuses (skipped for tutorial players) and
	/// the caller's skill rate.
	/// </summary>
	protected static float GetAPBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
		float apUpBonusBySkill = 0f, BonusEffectContainer bonusEffects = null, GameLogObject log = null, bool IsTutorialPlayer = false)
	{
		float targetValue = 0f;
		float sumOfValues = 1.0f;

        GameLogObject.LogAppend(log, "    [APBR (APBonusRate)] 1(DefaultRate) ");

        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.APUpRate, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:APUpRate) ", targetValue);
            }

			// The moving rate buff is limited by the shared movedRangeNum and added even when
			// zero.
			if (statusEffects.owner != null && !statusEffects.owner.DropOut && statusEffects.owner.stats != null)
			{
				targetValue = statusEffects.GetSumOfAllTakeableEffectValuesLimitMaxByMoveRange(SkillEffectType.APUpWithMovingRateBuff,
					StatusEffectContainerType.All, statusEffects.owner.stats.movedRangeNum);
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Buff:APUpWithMovingRateBuff) ", targetValue);
			}

            targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.APDownRate, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:APDownRate) ", targetValue);
            }

			// The crystal skill rates are read only when statusEffects is given, because its owner
			// identifies the character.
			targetValue = CrystalSkillManager.instance.GetSumOfEffectValues(CrystalSkillEffectId.APUpRate, statusEffects.owner);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(CrystalSkill Buff:APUpRate) ", targetValue);
			}

			targetValue = CrystalSkillManager.instance.GetSumOfEffectValues(CrystalSkillEffectId.APUpRate2, statusEffects.owner);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(CrystalSkill Buff:APUpRate2) ", targetValue);
			}
		}

		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.APUpRate);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:APUpRate) ", targetValue);
            }

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.APDownRate);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:APDownRate) ", targetValue);
            }
		}

		targetValue = dataContainer.GetPotentialValue(PotentialType.APRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:APRateUp) ", targetValue);
        }
			
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.APRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:APRateUp) ", targetValue);
        }

		// 특수 대상에 대해 가지는 포텐셜
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.APRateUpWithSpecificCreatue);
		if(targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:APRateUpWithSpecificCreatue) ", targetValue);
        }

		LordData lord = GameRule.instance.GetProperLordData(dataContainer);
		// Each lord AP bonus is scaled by 1 plus the Showbuff_Reverse effect sum before it is
		// added. For example, a bonus of 0.1 with a sum of 0.5 adds 0.15.
		if (lord != null && IsTutorialPlayer == false)
        {
            targetValue = lord.lordMasteryPower.lordBonusAP;
            if (targetValue != 0f)
            {
                if (statusEffects != null)
                {
                    targetValue *= (1 + statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.Showbuff_Reverse, StatusEffectContainerType.All));
                }
                sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}((lordBounsAP)) ", targetValue );
            }
            targetValue = lord.lordMasteryPower.apMasteryBonus;
            if (targetValue != 0f)
            {
                if (statusEffects != null)
                {
                    targetValue *= (1 + statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.Showbuff_Reverse, StatusEffectContainerType.All) );
                }
                sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Lord:apMasteryBonus) ", targetValue);
            }
		}

		// This is the rate argument from CalculateAP, distinct from the constant added in
		// GetAPBonusConstant.
		if (apUpBonusBySkill != 0f)
		{
			sumOfValues += apUpBonusBySkill;
            GameLogObject.LogAppend(log, "+ {0}(apUpBonusBySkill) ", apUpBonusBySkill);
        }

		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

    /// <summary>
    /// DR for the owner. drIgnoreBySkill is subtracted before the phase multiplier.
    /// </summary>
    public float CalculateDR(float drIgnoreBySkill = 0f, GameLogObject log = null)
    {
        return CalculateDR(owner.data, owner.effects, drIgnoreBySkill, null, log);
    }

	/// <summary>
	/// Inverse of ReviseDRValue. For example, 0.475 maps back to 0.62 / (1 - 0.5) - 0.62 = 0.62.
	/// </summary>
	public static float InverceDRValue(float dr)
	{
		return 0.62f / (1f - (dr / 0.95f)) - 0.62f;
	}

	/// <summary>
	/// Maps a raw DR onto a curve that starts at 0 and stays below 0.95. For example, 0.62 becomes
	/// (1 - 0.5) * 0.95 = 0.475.
	/// </summary>
	public static float ReviseDRValue(float dr)
	{
		return (1f - (0.62f / (0.62f + dr))) * 0.95f;
	}

	/// <summary>
	/// DR pipeline: (base + constant) * rate, minus the skill ignore, times phaseDR, floored at 0.
	/// The optional revised curve follows, then the final lord constant and rate, a clamp to 0 to
	/// 1, and finally an inversion when buffs and debuffs are switched.
	/// </summary>
	public static float CalculateDR(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null, float drIgnoreBySkill = 0f,
	                                BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		GameLogObject.Log(log, "  <DR (DefenseRate)>");
		
		float baseDRAtLevel = GetBaseDRAtLevel(dataContainer, log);
		float drBonusConstant = GetDRBonusConstant(dataContainer, statusEffects, bonusEffects, log);
		float drBonusRate = GetDRBonusRate(dataContainer, statusEffects, bonusEffects, log);
		float interDR = (baseDRAtLevel + drBonusConstant) * drBonusRate;
		GameLogObject.Log(log, "    [DR] ({0}(BaseDRAtLevel) + {1}(DRBC)) * {2}(DRBR) = {3}(interDR)",
						  baseDRAtLevel, drBonusConstant, drBonusRate, interDR);
		
		// The ignore is subtracted before phaseDR multiplies, and the product is floored at 0. For
		// example, (0.4 - 0.1) * 1.2 = 0.36.
		float finalDR = Mathf.Max(((interDR - drIgnoreBySkill) * dataContainer.phaseDR), 0.0f);
		GameLogObject.Log(log, "    [DR] ({0}(interDR) - {1}(drIgnoreBySkill)) * {2}(phaseDR) = {3}(finalDR)",
						  interDR, drIgnoreBySkill, dataContainer.phaseDR, finalDR);


		float revisedFinalDR = finalDR;
		// GameRule decides whether the revised curve replaces the linear value. Otherwise the raw
		// final value passes through unchanged.
		if (GameRule.instance.IsUsingRevisedDR())
		{
			revisedFinalDR = ReviseDRValue(finalDR);
			GameLogObject.Log(log, "    [DR] (1.0f - (0.62f / (0.62f + {0}(finalDR)))) * 0.95f = {1}(revisedFinalDR)",
				finalDR, revisedFinalDR);
		}
        float finalDRBonusConstant = GetFinalDRBonusConstant(dataContainer, statusEffects, bonusEffects, log);
        float finalDRBonusRate = GetFinalDRBonusRate(dataContainer, statusEffects, bonusEffects, log);
        float resultDR = (revisedFinalDR + finalDRBonusConstant) * finalDRBonusRate;
        // Clamped to the range 0 to 1 after the final bonuses.
        float finalResultDR = UtilFunc.MinMax<float>(0f, resultDR, 1f);
		GameLogObject.Log(log, "    [DR] ({0}(revisedFinalDR) + {1}(FDRBC)) * {2}(FDRBR) = {3}(resultDR) => {4}(MinMaxDR)",
		                  revisedFinalDR, finalDRBonusConstant, finalDRBonusRate, resultDR, finalResultDR);
        
		// SwitchBuffAndDebuffEffect inverts the clamped value, so for example 0.3 becomes 0.7.
		if (statusEffects != null && statusEffects.HasEffect(SkillEffectType.SwitchBuffAndDebuffEffect, StatusEffectContainerType.All))
		{
			finalResultDR = 1.0f - finalResultDR;
		}

		return finalResultDR;
	}

	/// <summary>
	/// Base DR at the current level. A monster's valid dr overrides it. Otherwise defenceRate +
	/// level * drf + drGradeBonus, with the player level-70 cap and the limit break, and no monster
	/// rate multiplier.
	/// </summary>
	public static float GetBaseDRAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
    {
		if (dataContainer.characterType == CharacterType.Monster)
		{
			CreatureDataContainer creatureDataContainer = dataContainer as CreatureDataContainer;
            if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.dr))
			{
				GameLogObject.Log(log, "    [BaseDRAtLevel] {0}(BaseDR) = {1}", creatureDataContainer.mdata.dr, creatureDataContainer.mdata.dr);
				return creatureDataContainer.mdata.dr;
			}
		}

		float defenceRate = dataContainer.defenceRate;
		float drf = dataContainer.drf;
		int level = CheckLevelErrorAndGetFixedValue(dataContainer);
		int tempLevel = level;
		if(dataContainer.characterType == CharacterType.Player)
		{
			if (level > 70)
				level = 70;
		}
		float value = defenceRate + (level * drf) + dataContainer.drGradeBonus;
		
		if(tempLevel != level)
		{
			value += LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.DR, value , dataContainer);
		}	
		
		GameLogObject.Log(log, "    [BaseDRAtLevel] {0}(BaseDR) + ({1}(level) * {2}(DRF)) + {3}(drGradeBonus) = {4}", 
		                  defenceRate, dataContainer.level, drf, dataContainer.drGradeBonus, value);
		return value;
	}

	/// <summary>
	/// Flat DR bonuses from effects, HP-scaled effects, equipment, runes, potentials, costumes,
	/// lord costumes and soul gear.
	/// </summary>
	protected static float GetDRBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                    BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float targetValue = 0f;
		float sumOfValues = 0f;

        GameLogObject.LogAppend(log, "    [DRBC (DRBonusConstant)] 0(DefaultConstant) ");

        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DRUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:DRUpConst) ", targetValue);
            }

			// HP-scaled DR is multiplied by the effect owner's current HP, limited, and then
			// scaled by 0.0001. For example, 0.1 * 5000 = 500 gives 0.05 if the limit leaves it
			// unchanged. Without a valid owner, the raw value is added.
			List<StatusEffect> apUpList = statusEffects.GetAllTakableEffects(SkillEffectType.DRUpByCurrentHpPercent, StatusEffectContainerType.All);
			for(int i = 0; i < apUpList.Count; i++)
			{
				StatusEffect statusEffect = apUpList[i];
				targetValue = statusEffect.finalEffectValue(SkillEffectType.DRUpByCurrentHpPercent);
				if(targetValue != 0f)
				{
					if (statusEffect.owner != null && !statusEffect.owner.DropOut && statusEffect.owner.stats != null)
					{
						targetValue *= statusEffect.owner.stats.hp;
						targetValue = statusEffect.LimitFinalEffectValue(targetValue) * 0.0001f;
					}

					sumOfValues += targetValue;
					GameLogObject.LogAppend(log, "+ {0}(Buff:DRUpByCurrentHpPercent) count {1}", targetValue, i);
				}
			}

			// The max-HP variant follows the same steps with maxHp.
			apUpList = statusEffects.GetAllTakableEffects(SkillEffectType.DRUpByMaxHpPercent, StatusEffectContainerType.All);
			for (int i = 0; i < apUpList.Count; i++)
			{
				StatusEffect statusEffect = apUpList[i];
				targetValue = statusEffect.finalEffectValue(SkillEffectType.DRUpByMaxHpPercent);
				if (targetValue != 0f)
				{
					if (statusEffect.owner != null && !statusEffect.owner.DropOut && statusEffect.owner.stats != null)
					{
						targetValue *= statusEffect.owner.stats.maxHp;
						targetValue = statusEffect.LimitFinalEffectValue(targetValue) * 0.0001f;
					}

					sumOfValues += targetValue;
					GameLogObject.LogAppend(log, "+ {0}(Buff:DRUpByMaxHpPercent) count {1}", targetValue, i);
				}
			}
				
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DRDownConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:DRDownConst) ", targetValue);
            }
		}

		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DRUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:DRUpConst) ", targetValue);
            }

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DRDownConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:DRDownConst) ", targetValue);
            }
		}

		targetValue = 0.0f;
		for(int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			targetValue += (float)invenEquipmentData.drEquipBonus;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			targetValue += runeData.drRuneBonus;
		}
		
		if (targetValue != 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Equip:drEquipBonus) ", targetValue);
        }
			
		targetValue = dataContainer.GetPotentialValue(PotentialType.DRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:DRConstUp) ", targetValue);
        }
		
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.DRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:DRConstUp) ", targetValue);
        }

        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            float dr = costume.data.costumeDr;
            if (Global.IsValidValue(dr))
            {
                sumOfValues += dr;
                GameLogObject.LogAppend(log, "+ {0}(costumeDr) ", dr);
            }
        }

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                float dr = costume.costumeDr;
                if (Global.IsValidValue(dr))
                {
                    sumOfValues += dr;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeDr) ", dr);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            float dr = soulGear.data.dr;
            if (Global.IsValidValue(dr))
            {
                sumOfValues += dr;
                GameLogObject.LogAppend(log, "+ {0}(soulGearDr) ", dr);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// DR multiplier starting at 1, with up and down effect rates and positive potentials added.
	/// The specific-creature potential is added without a log line.
	/// </summary>
	protected static float GetDRBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		float targetValue = 0f;
		float sumOfValues = 1.0f;

        GameLogObject.LogAppend(log, "    [DRBR (DRBonusRate)] 1(DefaultRate) ");

        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DRUpRate, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:DRUpRate) ", targetValue);
            }

			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DRDownRate, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:DRDownRate) ", targetValue);
            }
		}

		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DRUpRate);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:DRUpRate) ", targetValue);
            }

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DRDownRate);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:DRDownRate) ", targetValue);
            }
		}
		
		targetValue = dataContainer.GetPotentialValue(PotentialType.DRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:DRRateUp) ", targetValue);
        }
		
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.DRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:DRRateUp) ", targetValue);
        }

		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.DRRateUpWithSpecificCreature);
		if(targetValue > 0f)
		{
			sumOfValues += targetValue;
		}

		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// Final flat DR from the lord's bonus and DR mastery. It is then scaled by 1 plus the
	/// Showbuff_Reverse sum when status effects are given.
	/// </summary>
	protected static float GetFinalDRBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                       BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		float targetValue = 0f;
		float sumOfValues = 0f;
		
		GameLogObject.LogAppend(log, "    [FDRBC (FinalDRBonusConstant)] 0(DefaultConstant) ");

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
		if (lord != null)
		{
			targetValue = lord.lordMasteryPower.lordBonusDR;
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(lordBonusDR) ", targetValue);
            }
			targetValue = lord.lordMasteryPower.drMasteryBonus;
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Lord:drMasteryBonus) ", targetValue);
            }
		}
		
		// The sum is logged before the Showbuff_Reverse scaling, so the log shows the unscaled
		// total.
		GameLogObject.Log(log, "= {0}", sumOfValues);

        if (statusEffects != null)
        {
            sumOfValues *= (1 + statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.Showbuff_Reverse, StatusEffectContainerType.All));
        }

        return sumOfValues;
	}
	
	/// <summary>
	/// Always 1. The effect and data parameters are not read.
	/// </summary>
	protected static float GetFinalDRBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                 BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		float sumOfValues = 1.0f;
		
		GameLogObject.LogAppend(log, "    [FDRBR (FinalDRBonusRate)] 1(DefaultRate) ");
		
		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

    /// <summary>
    /// Dodge rate for the owner, with no bonus effects.
    /// </summary>
    public float CalculateDGR(GameLogObject log = null)
    {
        return CalculateDGR(owner.data, owner.effects, null, log);
    }

	/// <summary>
	/// Inverse of ReviseDGRValue, with 0.7 in place of DR's 0.62. For example, 0.475 maps back to
	/// 0.7.
	/// </summary>
	public static float InverceDGRValue(float dgr)
	{
		return 0.7f / (1f - (dgr / 0.95f)) - 0.7f;
	}

	/// <summary>
	/// Revised dodge curve, below 0.95. For example, 0.7 becomes (1 - 0.5) * 0.95 = 0.475.
	/// </summary>
	public static float ReviseDGRValue(float dgr)
	{
		return (1f - (0.7f / (0.7f + dgr))) * 0.95f;
	}

	/// <summary>
	/// DGR pipeline: (base + constant) * rate, plus the DR-derived extra constant, times phaseDGR
	/// and floored at 0, then the optional revised curve, then the final constant and rate, clamped
	/// to 0 to 1. Unlike DR, there is no ignore term and no buff/debuff inversion.
	/// </summary>
	public static float CalculateDGR(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		GameLogObject.Log(log, "  <DGR (DodgeRate)>");
		
		float baseDGRAtLevel = GetBaseDGRAtLevel(dataContainer, log);
		float dgrBonusConstant = GetDGRBonusConstant(dataContainer, statusEffects, bonusEffects, log);
		float dgrBonusRate = GetDGRBonusRate(dataContainer, statusEffects, bonusEffects, log);
		float interDGR = (baseDGRAtLevel + dgrBonusConstant) * dgrBonusRate;
		GameLogObject.Log(log, "    [DGR] ({0}(BaseDGRAtLevel) + {1}(DGRBC)) * {2}(DGRBR) = {3}(interDGR)", 
		                  baseDGRAtLevel, dgrBonusConstant, dgrBonusRate, interDGR);
        // The extra constant always includes the data container's dgrConstUpFromDR, while the
        // equipment and rune totals count only when positive.
        float dgrBonusConstant2 = 0.0f;
		dgrBonusConstant2 += dataContainer.dgrConstUpFromDR;
        GameLogObject.LogAppend(log, "    [DGRXBC (DGRExtraBonusConstant)] {0}(Pt:dgrConstUpFromDR) ", dataContainer.dgrConstUpFromDR);
        float dgrConstUpByEquip = 0.0f;
		for (int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			dgrConstUpByEquip += invenEquipmentData.dgrConstUpFromDR;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			dgrConstUpByEquip += runeData.dgrConstUpFromDR;
		}
		
		if (dgrConstUpByEquip > 0f)
		{
			dgrBonusConstant2 += dgrConstUpByEquip;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:dgrConstUpFromDR) ", dgrConstUpByEquip);
        }
        GameLogObject.Log(log, "= {0}", dgrBonusConstant2);

        // The extra constant is added before phaseDGR multiplies, and the product is floored at 0.
        float finalDGR = Mathf.Max(((interDGR + dgrBonusConstant2) * dataContainer.phaseDGR), 0.0f);
		GameLogObject.Log(log, "    [DGR] ({0}(interDGR) + {1}(DGRXBC)) * {2}(phaseDGR) = {3}(finalDGR)",
						  interDGR, dgrBonusConstant2, dataContainer.phaseDGR, finalDGR);

		float revisedFinalDGR = finalDGR;
		// As with DR, GameRule decides whether the revised curve applies.
		if (GameRule.instance.IsUsingRevisedDGR())
		{
			revisedFinalDGR = ReviseDGRValue(finalDGR);
			GameLogObject.Log(log, "    [DGR] (1.0f - (0.7f / (0.7f + {0}(finalDGR)))) * 0.95f = {1}(revisedFinalDGR)",
				finalDGR, revisedFinalDGR);
		}

        float finalDGRBonusConstant = GetFinalDGRBonusConstant(dataContainer, statusEffects, bonusEffects, log);
        float finalDGRBonusRate = GetFinalDGRBonusRate(dataContainer, statusEffects, bonusEffects, log);
        float resultDGR = (revisedFinalDGR + finalDGRBonusConstant) * finalDGRBonusRate;
        // The log line labelled resultDGR prints the clamped value, not the pre-clamp one.
        float finalResultDGR = UtilFunc.MinMax<float>(0f, resultDGR, 1f);
        GameLogObject.Log(log, "    [DGR] ({0}(revisedFinalDGR) + {1}(FDGRBC)) * {2}(FDGRBR) = {3}(resultDGR)",
		                  revisedFinalDGR, finalDGRBonusConstant, finalDGRBonusRate, finalResultDGR);
		
		return finalResultDGR;
	}

	/// <summary>
	/// Base DGR at the current level. A monster's valid dodge overrides it. Otherwise dodgeRate +
	/// level * dgrf + dgrGradeBonus, with the player cap and the limit break.
	/// </summary>
	public static float GetBaseDGRAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
    {
		if (dataContainer.characterType == CharacterType.Monster)
		{
			CreatureDataContainer creatureDataContainer = dataContainer as CreatureDataContainer;
            if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.dodge))
			{
				GameLogObject.Log(log, "    [BaseDGRAtLevel] {0}(BaseDGR) = {1}", creatureDataContainer.mdata.dodge, creatureDataContainer.mdata.dodge);
				return creatureDataContainer.mdata.dodge;
			}
		}

		float dodgeRate = dataContainer.dodgeRate;
		float dgrf = dataContainer.dgrf;
		int level = CheckLevelErrorAndGetFixedValue(dataContainer);
		int tempLevel = level;
        if (dataContainer.characterType == CharacterType.Player)
        {
            if (level > 70)
                level = 70;
        }
        float cValue = dodgeRate + (level * dgrf) + dataContainer.dgrGradeBonus;
		
		if(tempLevel != level)
		{
			cValue += LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.DGR, cValue , dataContainer);
		}	
		
		GameLogObject.Log(log, "    [BaseDGRAtLevel] {0}(BaseDGR) + ({1}(level) * {2}(DGRF)) + {3}(dgrGradeBonus) = {4}", 
		                  dodgeRate, dataContainer.level, dgrf, dataContainer.dgrGradeBonus, cValue); 
		return cValue;
	}

	/// <summary>
	/// Flat DGR bonuses. Besides the usual sources, it adds the per-phase-turn effect and a crystal
	/// skill constant.
	/// </summary>
	protected static float GetDGRBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                     BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float targetValue = 0f;
		float sumOfValues = 0f;
		
		GameLogObject.LogAppend(log, "    [DGRBR (DGRBonusConstant)] 0(DefaultConstant) ");

        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DGRUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:DGRUpConst) ", targetValue);
            }

			// DGRUpConstPhaseTurn is summed from both effect containers, like the plain constant.
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DGRUpConstPhaseTurn, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Buff:DGRUpConstPhaseTurn) ", targetValue);
			}

			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DGRDownConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:DGRDownConst) ", targetValue);
            }

			// The crystal skill bonus needs the status effects' owner, so it is read only inside
			// this branch.
			targetValue = CrystalSkillManager.instance.GetSumOfEffectValues(CrystalSkillEffectId.DGRUpConst, statusEffects.owner);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(CrystalSkill Buff:DGRUpConst) ", targetValue);
			}
		}
		
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DGRUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:DGRUpConst) ", targetValue);
            }

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DGRUpConstPhaseTurn);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Buff:DGRUpConstPhaseTurn) ", targetValue);
			}

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.DGRDownConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:DGRDownConst) ", targetValue);
            }
		}
		
		targetValue = 0f;
		for(int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			targetValue += (float)invenEquipmentData.dgrEquipBonus;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			targetValue += runeData.dgrRuneBonus;
		}
		
		if (targetValue != 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Equip:dgrEquipBonus) ", targetValue);
        }
			
		targetValue = dataContainer.GetPotentialValue(PotentialType.DGRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:DGRConstUp) ", targetValue);
        }
					
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.DGRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:DGRConstUp) ", targetValue);
        }

        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            float dgr = costume.data.costumeDgr;
            if (Global.IsValidValue(dgr))
            {
                sumOfValues += dgr;
                GameLogObject.LogAppend(log, "+ {0}(costumeDgr) ", dgr);
            }
        }

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                float dgr = costume.costumeDgr;
                if (Global.IsValidValue(dgr))
                {
                    sumOfValues += dgr;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeDgr) ", dgr);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            float dgr = soulGear.data.dgr;
            if (Global.IsValidValue(dgr))
            {
                sumOfValues += dgr;
                GameLogObject.LogAppend(log, "+ {0}(soulGearDgr) ", dgr);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// DGR multiplier from potentials only. The effect containers are accepted but not read.
	/// </summary>
	protected static float GetDGRBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                 BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float sumOfValues = 1.0f;

        GameLogObject.LogAppend(log, "    [DGRBR (DGRBonusRate)] 1(DefaultRate) ");

        float targetValue = dataContainer.GetPotentialValue(PotentialType.DGRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:DGRRateUp) ", targetValue);
        }
				
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.DGRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:DGRRateUp) ", targetValue);
        }

		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// Always 0. It exists so the DGR pipeline matches DR's.
	/// </summary>
	protected static float GetFinalDGRBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                         BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		float sumOfValues = 0f;

        GameLogObject.LogAppend(log, "    [FDGRBC (FinalDGRBonusConstant)] 0(DefaultConstant) ");
		GameLogObject.Log(log, "= {0}", sumOfValues);
		
		return sumOfValues;
	}
	
	protected static float GetFinalDGRBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                  BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		float sumOfValues = 1.0f;
		
		GameLogObject.LogAppend(log, "    [FDGRBR (FinalDGRBonusRate)] 1(DefaultRate) ");
		GameLogObject.Log(log, "= {0}", sumOfValues);
		
		return sumOfValues;
	}
	
	/// <summary>
	/// Hit rate for the owner, with no bonus effects.
	/// </summary>
	public float CalculateHR(GameLogObject log = null)
    {
        return CalculateHR(owner.data, owner.effects, null, log);
    }
    /// <summary>
    /// HR pipeline: (base + constant) * rate, plus the CR-derived extra constant, times phaseHR,
    /// floored at 0. There is no revised curve and no upper clamp.
    /// </summary>
    public static float CalculateHR(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		GameLogObject.Log(log, "  <HR (HitRate)>");
		
		float baseHRAtLevel = GetBaseHRAtLevel(dataContainer, log);
		float hrBonusConstant = GetHRBonusConstant(dataContainer, statusEffects, bonusEffects, log);
		float hrBonusRate = GetHRBonusRate(dataContainer, statusEffects, bonusEffects, log);
		float interHR = (baseHRAtLevel + hrBonusConstant) * hrBonusRate;
		GameLogObject.Log(log, "    [HR] ({0}(BaseHRAtLevel) + {1}(HRBC)) * {2}(HRBR) = {3}(interHR)", 
		                  baseHRAtLevel, hrBonusConstant, hrBonusRate, interHR);

		float hrBonusConstant2 = 0.0f;
		hrBonusConstant2 += dataContainer.hrConstUpFromCR;
        GameLogObject.LogAppend(log, "    [HRXBC (HRExtraBonusConstant)] {0}(Pt:hrConstUpFromCR) ", dataContainer.hrConstUpFromCR);
        float hrConstUpByEquip = 0.0f;
		for (int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			hrConstUpByEquip += invenEquipmentData.hrConstUpFromCR;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			hrConstUpByEquip += runeData.hrConstUpFromCR;
		}
		
		if (hrConstUpByEquip > 0f)
		{
			hrBonusConstant2 += hrConstUpByEquip;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:hrConstUpFromCR) ", hrConstUpByEquip);
        }
        GameLogObject.Log(log, "= {0}", hrBonusConstant2);

        // Floored at 0 but not capped above, so HR can exceed 1.
        float resultHR = Mathf.Max(((interHR + hrBonusConstant2) * dataContainer.phaseHR), 0.0f);
		GameLogObject.Log(log, "    [HR] ({0}(interHR) + {1}(HRXBC)) * {2}(phaseHR) = {3}(resultHR)", 
		                  interHR, hrBonusConstant2, dataContainer.phaseHR, resultHR);

		return resultHR;
	}
    
	/// <summary>
	/// Base HR at the current level. A monster's valid hr overrides it. Otherwise hitRate + level *
	/// hrf + hrGradeBonus, with the player cap and the limit break.
	/// </summary>
	public static float GetBaseHRAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
    {
		if (dataContainer.characterType == CharacterType.Monster)
		{
			CreatureDataContainer creatureDataContainer = dataContainer as CreatureDataContainer;
            if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.hr))
			{
				GameLogObject.Log(log, "    [BaseHRAtLevel] {0}(BaseHR) = {1}", creatureDataContainer.mdata.hr, creatureDataContainer.mdata.hr);
				return creatureDataContainer.mdata.hr;
			}
		}

		float hitRate = dataContainer.hitRate;
		float hrf = dataContainer.hrf;
		int level = CheckLevelErrorAndGetFixedValue(dataContainer);
		int tempLevel = level;
		if(dataContainer.characterType == CharacterType.Player)
		{
			if (level > 70)
				level = 70;
		}
		float value = hitRate + (level * hrf) + dataContainer.hrGradeBonus;
		
		if(tempLevel != level)
		{
			value += LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.HR, value , dataContainer);
		}	
		
		GameLogObject.Log(log, "    [BaseHRAtLevel] {0}(BaseHR) + ({1}(level) * {2}(HRF)) + {3}(hrGradeBonus) = {4}", 
		                  hitRate, dataContainer.level, hrf, dataContainer.hrGradeBonus, value);

		return value;
	}

	/// <summary>
	/// Flat HR bonuses from effects, equipment, runes, potentials, costumes, lord costumes and soul
	/// gear.
	/// </summary>
	protected static float GetHRBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                    BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float targetValue = 0f;
		float sumOfValues = 0f;

        GameLogObject.LogAppend(log, "    [HRBC (HRBonusConstant)] 0(DefaultConstant) ");

        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HRUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:HRUpConst) ", targetValue);
            }

			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HRDownConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:HRDownConst) ", targetValue);
            }
		}
		
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HRUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:HRUpConst) ", targetValue);
            }

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.HRDownConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:HRDownConst) ", targetValue);
            }
		}
		
		targetValue = 0f;
		for(int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			targetValue += (float)invenEquipmentData.hrEquipBonus;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			targetValue += runeData.hrRuneBonus;
		}
		
		if (targetValue != 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Equip:hrEquipBonus) ", targetValue);
        }
			
		targetValue = dataContainer.GetPotentialValue(PotentialType.HRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:HRConstUp) ", targetValue);
        }
		
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.HRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:HRConstUp) ", targetValue);
        }

        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            float hr = costume.data.costumeHr;
            if (Global.IsValidValue(hr))
            {
                sumOfValues += hr;
                GameLogObject.LogAppend(log, "+ {0}(costumeHr) ", hr);
            }
        }

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                float hr = costume.costumeHr;
                if (Global.IsValidValue(hr))
                {
                    sumOfValues += hr;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeHr) ", hr);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            float hr = soulGear.data.hr;
            if (Global.IsValidValue(hr))
            {
                sumOfValues += hr;
                GameLogObject.LogAppend(log, "+ {0}(soulGearHr) ", hr);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// HR multiplier from the creature and equipment HRRateUp potentials only.
	/// </summary>
	protected static float GetHRBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float sumOfValues = 1.0f;

        GameLogObject.LogAppend(log, "    [HRBR (HRBonusRate)] 1(DefaultRate) ");

        float targetValue = dataContainer.GetPotentialValue(PotentialType.HRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:HRRateUp) ", targetValue);
        }
			
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.HRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:HRRateUp) ", targetValue);
        }

		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// Critical rate for the owner, with no bonus effects.
	/// </summary>
	public float CalculateCR(GameLogObject log = null)
    {
        return CalculateCR(owner.data, owner.effects, null, log);
    }
    /// <summary>
    /// CR pipeline: (base + constant) * rate, plus the DR-derived extra constant, times phaseCR.
    /// Unlike HR, there is no floor at 0 and no cap.
    /// </summary>
    public static float CalculateCR(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		GameLogObject.Log(log, "  <CR (CriticalRate)>");
		
		float baseCRAtLevel = GetBaseCRAtLevel(dataContainer, log);
		float crBonusConstant = GetCRBonusConstant(dataContainer, statusEffects, bonusEffects, log);
		float crBonusRate = GetCRBonusRate(dataContainer, statusEffects, bonusEffects, log);
		float interCR = (baseCRAtLevel + crBonusConstant) * crBonusRate;
		GameLogObject.Log(log, "    [CR] ({0}(BaseCRAtLevel) + {1}(CRBC)) * {2}(CRBR) = {3}(interCR)", 
		                  baseCRAtLevel, crBonusConstant, crBonusRate, interCR);

		float crBonusConstant2 = 0.0f;
		crBonusConstant2 += dataContainer.crConstUpFromDR;
        GameLogObject.LogAppend(log, "    [CRXBC (CRExtraBonusConstant)] {0}(Pt:crConstUpFromDR) ", dataContainer.crConstUpFromDR);
        float crConstUpByEquip = 0.0f;
		for (int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			crConstUpByEquip += invenEquipmentData.crConstUpFromDR;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			crConstUpByEquip += runeData.crConstUpFromDR;
		}
		
		if (crConstUpByEquip > 0f)
		{
			crBonusConstant2 += crConstUpByEquip;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:crConstUpFromDR) ", crConstUpByEquip);
        }
        GameLogObject.Log(log, "= {0}", crBonusConstant2);

        // A negative phase or constant can make CR negative, since nothing floors it here.
        float resultCR = (interCR + crBonusConstant2) * dataContainer.phaseCR;
		GameLogObject.Log(log, "    [CR] ({0}(interCR) + {1}(CRXBC)) * {2}(phaseCR) = {3}(resultCR)", 
		                  interCR, crBonusConstant2, dataContainer.phaseCR, resultCR);

		return resultCR;
	}
    
	/// <summary>
	/// Base CR at the current level. A monster's valid cr overrides it. Otherwise criticalRate +
	/// level * crf + crGradeBonus, with the player cap and the limit break.
	/// </summary>
	public static float GetBaseCRAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
    {
		if (dataContainer.characterType == CharacterType.Monster)
		{
			CreatureDataContainer creatureDataContainer = dataContainer as CreatureDataContainer;
            if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.cr))
			{
				GameLogObject.Log(log, "    [BaseCRAtLevel] {0}(BaseCR) = {1}", creatureDataContainer.mdata.cr, creatureDataContainer.mdata.cr);
				return creatureDataContainer.mdata.cr;
			}
		}

		float criticalRate = dataContainer.criticalRate;
		float crf = dataContainer.crf;
		int level = CheckLevelErrorAndGetFixedValue(dataContainer);
		int tempLevel = level;
		if(dataContainer.characterType == CharacterType.Player)
		{
			if (level > 70)
				level = 70;
		}
		float value = criticalRate + (level * crf) + dataContainer.crGradeBonus;
		
		if(tempLevel != level)
		{
			value += LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.CR, value , dataContainer);
		}	
		
		GameLogObject.Log(log, "    [BaseCRAtLevel] {0}(BaseCR) + ({1}(level) * {2}(CRF)) + {3}(crGradeBonus) = {4}", 
		                  criticalRate, dataContainer.level, crf, dataContainer.crGradeBonus, value);

		return value;
	}

	/// <summary>
	/// Flat CR bonuses, including a movement-scaled buff and the lord's CR mastery.
	/// </summary>
	protected static float GetCRBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                    BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float targetValue = 0f;
		float sumOfValues = 0f;

        GameLogObject.LogAppend(log, "    [CRBC (CRBonusConstant)] 0(DefaultConstant) ");

        if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CRUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:CRUpConst) ", targetValue);
            }

			if (statusEffects.owner != null && !statusEffects.owner.DropOut && statusEffects.owner.stats != null)
			{
				targetValue = statusEffects.GetSumOfAllTakeableEffectValuesLimitMaxByMoveRange(SkillEffectType.CRUpWithMovingConstBuff,
					StatusEffectContainerType.All, statusEffects.owner.stats.movedRangeNum);
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Buff:CRUpWithMovingConstBuff) ", targetValue);
			}

			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CRDownConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:CRDownConst) ", targetValue);
            }
		}
		
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CRUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:CRUpConst) ", targetValue);
            }

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CRDownConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:CRDownConst) ", targetValue);
            }
		}

		// The lord is fetched once here. The mastery bonus and, further down, the lord's costumes
		// both read this one result.
		LordData lord = GameRule.instance.GetProperLordData(dataContainer);
		if (lord != null)
		{
			targetValue = lord.lordMasteryPower.crMasteryBonus;
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Lord:crMasteryBonus) ", targetValue);
            }
		}

		targetValue = 0.0f;
		for(int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			targetValue += (float)invenEquipmentData.crEquipBonus;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			targetValue += runeData.crRuneBonus;
		}
		
		if (targetValue != 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Equip:crEquipBonus) ", targetValue);
        }
			
		targetValue = dataContainer.GetPotentialValue(PotentialType.CRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:CRConstUp) ", targetValue);
        }
		
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.CRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:CRConstUp) ", targetValue);
        }

        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            float cr = costume.data.costumeCr;
            if (Global.IsValidValue(cr))
            {
                sumOfValues += cr;
                GameLogObject.LogAppend(log, "+ {0}(costumeCr) ", cr);
            }
        }

        // Reuses the lord fetched above instead of asking GameRule again.
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                float cr = costume.costumeCr;
                if (Global.IsValidValue(cr))
                {
                    sumOfValues += cr;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeCr) ", cr);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            float cr = soulGear.data.cr;
            if (Global.IsValidValue(cr))
            {
                sumOfValues += cr;
                GameLogObject.LogAppend(log, "+ {0}(soulGearHr) ", cr);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }
	
	/// <summary>
	/// CR multiplier from the CRRateUp potentials only.
	/// </summary>
	protected static float GetCRBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float sumOfValues = 1.0f;
		
		GameLogObject.LogAppend(log, "    [CRBR (CRBonusRate)] 1(DefaultRate) ");
		
		float targetValue = dataContainer.GetPotentialValue(PotentialType.CRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:CRRateUp) ", targetValue);
        }
		
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.CRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:CRRateUp) ", targetValue);
        }

		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

    /// <summary>
    /// Critical damage rate for the owner.
    /// </summary>
    public float CalculateCDR(GameLogObject log = null)
    {
        return CalculateCDR(owner.data, owner.effects, null, log);
    }
    /// <summary>
    /// CDR is the base constant plus the flat bonuses. No rate or phase multiplier applies. For
    /// example, a base of 1.5 plus 0.3 gives 1.8.
    /// </summary>
    public static float CalculateCDR(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
        GameLogObject.Log(log, "  <CDR (CriticalDamageRate)>");

        float baseCDR = GetBaseCDR(dataContainer, log);
        float cdrBonusConstant = GetCDRBonusConstant(dataContainer, statusEffects, bonusEffects, log);
        float resultCDR = baseCDR + cdrBonusConstant;
        GameLogObject.Log(log, "    [CDR] {0}(BaseCDR) + {1}(CDRBC)) = {2}(resultCDR)",
                          baseCDR, cdrBonusConstant, resultCDR);
        return resultCDR;
    }

    /// <summary>
    /// The same GameDefs constant for every character. The data container is only passed along.
    /// </summary>
    public static float GetBaseCDR(ICharDataContainer dataContainer, GameLogObject log = null)
    {
        GameLogObject.Log(log, "    [BaseCDR] {0}(BaseCDR) = {1}", GameDefs.BaseCDR, GameDefs.BaseCDR);
        return GameDefs.BaseCDR;
    }

    /// <summary>
    /// Flat CDR bonuses: CriticalDamageUp effects, the movement-scaled buff, and positive
    /// DamageRateUpInCR potentials.
    /// </summary>
    protected static float GetCDRBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
        float targetValue = 0f;
        float sumOfValues = 0f;

        GameLogObject.LogAppend(log, "    [CDRBC (CDRBonusConstant)] 0(DefaultConstant) ");

        if (statusEffects != null)
        {
            targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CriticalDamageUp, StatusEffectContainerType.All);
            if (targetValue != 0f)
            {
                sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:CriticalDamageUp) ", targetValue);
            }

			// Limited by the shared movedRangeNum and added even when zero.
			if (statusEffects.owner != null && !statusEffects.owner.DropOut && statusEffects.owner.stats != null)
			{
				targetValue = statusEffects.GetSumOfAllTakeableEffectValuesLimitMaxByMoveRange(SkillEffectType.CDRUpWithMovingConstBuff,
					StatusEffectContainerType.All, statusEffects.owner.stats.movedRangeNum);
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Buff:CDRUpWithMovingConstBuff) ", targetValue);
			}
		}

        if (bonusEffects != null)
        {
            targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CriticalDamageUp);
            if (targetValue != 0f)
            {
                sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:CriticalDamageUp) ", targetValue);
            }
        }

		targetValue = dataContainer.GetPotentialValue(PotentialType.DamageRateUpInCR);
		if (targetValue > 0f)
		{
            sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:DamageRateUpInCR) ", targetValue);
        }

		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.DamageRateUpInCR);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:DamageRateUpInCR) ", targetValue);
        }

        GameLogObject.Log(log, "= {0}", sumOfValues);
        return sumOfValues;
    }

    static float GetCDRBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
        float sumOfValues = 1.0f;

        GameLogObject.LogAppend(log, "    [CDRBR (CRDBonusRate)] 1(DefaultRate) ");
        GameLogObject.Log(log, "= {0}", sumOfValues);

        return sumOfValues;
    }

	/// <summary>
	/// Damage rate bonus for standing on a tile whose moving type qualifies for one and which the
	/// owner can move on. It returns 0 at the first failed check.
	/// </summary>
	public float GetDamageRateBonusWithMovingType(GameLogObject log = null)
    {
        // No tile under the owner means no bonus.
        GameMapTile tile = owner.assets.tile;
        if (tile == null)
            return 0f;

        MovingType movingType = tile.movingType;
        // GameRule decides which tile types give a damage bonus at all.
        if (!GameRule.IsMovingTypeForDamageRateBonus(movingType))
            return 0f;

        // The owner must also have that moving type through data, a potential or a buff. See
        // HasMovingType.
        if (!HasMovingType(movingType))
            return 0f;

        float specialBonus = owner.effects.GetSumOfAllTakableEffectValues(SkillEffectType.DamageRateUpWithMovingType, StatusEffectContainerType.All);
        // The result is the fixed GameDefs bonus plus any DamageRateUpWithMovingType effects.
        return GameDefs.DamageRateBonusWithMovingType + specialBonus;
    }

    /// <summary>
    /// The mastery property calls this on every read, with no logging.
    /// </summary>
    public float CalculateMastery(GameLogObject log = null)
    {
        return CalculateMastery(owner.data, owner.effects, null, log);
    }
    /// <summary>
    /// Mastery pipeline: (base + constant) * rate, times phaseMastery, capped at 1. There is no
    /// floor, so negative values pass through.
    /// </summary>
    public static float CalculateMastery(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		GameLogObject.Log(log, "  <Mastery>");
		
		float baseMastery = GetBaseMastery(dataContainer, log);
		float masteryBonusConstant = GetMasteryBonusConstant(dataContainer, statusEffects, bonusEffects, log);
		float masteryBonusRate = GetMasteryBonusRate(dataContainer, statusEffects, bonusEffects, log);
		float interMastery = (baseMastery + masteryBonusConstant) * masteryBonusRate;
		GameLogObject.Log(log, "    [Mastery] ({0}(BaseMastery) + {1}(MBC)) * {2}(MBR) = {3}(interMastery)", 
		                  baseMastery, masteryBonusConstant, masteryBonusRate, interMastery);
		
		// For example, 0.8 * 1.5 = 1.2 is capped to 1.
		float resultMastery = Mathf.Min(interMastery * dataContainer.phaseMastery, 1f);
		GameLogObject.Log(log, "    [Mastery] {0}(interMastery) * {1}(phaseMastery) = {2}(resultMastery)", 
		                  interMastery, dataContainer.phaseMastery, resultMastery);

		return resultMastery;
	}
	
	/// <summary>
	/// Base mastery is the data container's mastery plus the limit-break mastery amount. Unlike the
	/// other stats, the limit break applies whatever the level, with no monster override.
	/// </summary>
	public static float GetBaseMastery(ICharDataContainer dataContainer, GameLogObject log = null)
	{
		float value = LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.Mastery, dataContainer.mastery, dataContainer);
		GameLogObject.Log(log, "    [BaseMastery] {0}(BaseMastery) = {1} + {2}(LimitBreakMastery)", 
		                  dataContainer.mastery, dataContainer.mastery, value);

		// The return value adds both parts, while the log line shows them on either side of an
		// equals sign.
		return dataContainer.mastery + value;
	}

	/// <summary>
	/// Flat mastery bonuses from up and down effects, equipment and runes, costumes, lord costumes
	/// and soul gear. There is no potential term.
	/// </summary>
	protected static float GetMasteryBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
		BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float targetValue = 0f;
		float sumOfValues = 0f;
		
		GameLogObject.LogAppend(log, "    [MBC (MasteryBonusConstant)] 0(DefaultConstant) ");
		
		if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MasteryUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MasteryUpConst) ", targetValue);
            }
			
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MasteryDownConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MasteryDownConst) ", targetValue);
            }
		}
		
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MasteryUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MasteryUpConst) ", targetValue);
            }
			
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MasteryDownConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MasteryDownConst) ", targetValue);
            }
		}
		
		targetValue = 0f;
		for(int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			targetValue += (float)invenEquipmentData.masteryEquipBonus;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			targetValue += runeData.masteryRuneBonus;
		}
		
		if (targetValue != 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Equip:masteryEquipBonus) ", targetValue);
        }

        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            float mastery = costume.data.costumeMastery;
            if (Global.IsValidValue(mastery))
            {
                sumOfValues += mastery;
                GameLogObject.LogAppend(log, "+ {0}(costumeMastery) ", mastery);
            }
        }

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                float mastery = costume.costumeMastery;
                if (Global.IsValidValue(mastery))
                {
                    sumOfValues += mastery;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeMastery) ", mastery);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            float mastery = soulGear.data.mastery;
            if (Global.IsValidValue(mastery))
            {
                sumOfValues += mastery;
                GameLogObject.LogAppend(log, "+ {0}(soulGearMastery) ", mastery);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// Mastery multiplier starting at 1, with up and down effect rates added. Public, unlike the
	/// other rate getters.
	/// </summary>
	public static float GetMasteryBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
		BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float targetValue = 0f;
		float sumOfValues = 1.0f;
		
		GameLogObject.LogAppend(log, "    [MBR (MasteryBonusRate)] 1(DefaultRate) ");
		
		if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MasteryUpRate, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MasteryUpRate) ", targetValue);
            }
			
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MasteryDownRate, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MasteryDownRate) ", targetValue);
            }
		}
		
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MasteryUpRate);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MasteryUpRate) ", targetValue);
            }
			
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MasteryDownRate);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:MasteryDownRate) ", targetValue);
            }
		}

		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// Moving range for the owner. The owner character is passed so that its moving-type and
	/// crystal bonuses count.
	/// </summary>
	public int CalculateMovingRange(GameLogObject log = null)
    {
        return CalculateMovingRange(owner.data, owner.effects, owner, null, log);
    }

	/// <summary>
	/// floor((base + constant) * rate), clamped up to 0. The rate is always 1 here, so in practice
	/// this is base + constant.
	/// </summary>
	public static int CalculateMovingRange(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null, Character ownerCharacter = null,
	                                       BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{	
		GameLogObject.Log(log, "  <MovingRange>");
		
		int baseMovingRange = GetBaseMovingRange(dataContainer, log);
		int movingRangeBonusConstant = GetMovingRangeBonusConstant(dataContainer, statusEffects, ownerCharacter, bonusEffects, log);
		float movingRangeBonusRate = GetMovingRangeBonusRate(dataContainer, statusEffects, bonusEffects, log);
		
		// The floor applies after the rate. With the current rate of 1 it changes nothing.
		int resultMovingRange = Mathf.FloorToInt((baseMovingRange + movingRangeBonusConstant) * movingRangeBonusRate);

		GameLogObject.Log(log, "    [MovingRange] ({0}(BaseMovingRange) + {1}(MovingRangeBC)) * {2}(MovingRangeBR) = {3}(resultMovingRange)", 
		                  baseMovingRange, movingRangeBonusConstant, movingRangeBonusRate, resultMovingRange);

		// A negative result, for example from MoveDown effects, becomes 0.
		if (resultMovingRange < 0)
		{
			resultMovingRange = 0;
		}

		return resultMovingRange;
	}

	/// <summary>
	/// The data container's movingRange, used as is.
	/// </summary>
	public static int GetBaseMovingRange(ICharDataContainer dataContainer, GameLogObject log = null)
    {
        GameLogObject.Log(log, "    [BaseMovingRange] {0}(BaseMovingRange) = {1}",
			dataContainer.movingRange, dataContainer.movingRange);
        return dataContainer.movingRange;
    }

	/// <summary>
	/// Flat move bonus. The effect, moving-type and potential terms are multiplied by
	/// floor(phaseMovePoint). Costume, lord costume, soul gear, guild and crystal terms are added
	/// after that multiplier.
	/// </summary>
	private static int GetMovingRangeBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null, Character ownerCharacter = null,
	                                               BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		int targetValue = 0;
		int sumOfValues = 0;
		
		GameLogObject.LogAppend(log, "    [MovingRangeBC (MovingRangeBonusConstant)] (0(DefaultConstant) ");
		
		if (statusEffects != null)
		{
			// Effect sums are floored individually, so for example 1.9 counts as 1.
			targetValue = Mathf.FloorToInt(statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MoveUp, StatusEffectContainerType.All));
			if (targetValue != 0)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Buff:MoveUp) ", targetValue);
			}
			
			targetValue = Mathf.FloorToInt(statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MoveDown, StatusEffectContainerType.All));
			if (targetValue != 0)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Debuff:MoveDown) ", targetValue);
			}
		}
		
		if (bonusEffects != null)
		{
			targetValue = Mathf.FloorToInt(bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MoveUp));
			if (targetValue != 0)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Buff:MoveUp) ", targetValue);
			}
			
			targetValue = Mathf.FloorToInt(bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.MoveDown));
			if (targetValue != 0)
			{
				sumOfValues += targetValue;
				GameLogObject.LogAppend(log, "+ {0}(Debuff:MoveDown) ", targetValue);
			}
		}
		 
		// Adds the owner's moving-type bonus, which StartTurn sets, when an owner character is
		// passed and still in play.
		if (ownerCharacter != null && !ownerCharacter.DropOut)
		{
			targetValue = ownerCharacter.stats.movingRangeBonusConstantWithMovingType;
			if(targetValue != 0)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(MovingType) ", targetValue);
			}
		}

		targetValue = Mathf.FloorToInt(dataContainer.GetPotentialValue(PotentialType.MoveRangeUp));
		if(targetValue > 0)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:MoveRangeUp) ", targetValue);
        }
			
		targetValue = Mathf.FloorToInt(dataContainer.GetEquipmentPotentialValue(PotentialType.MoveRangeUp));
		if(targetValue > 0)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:MoveRangeUp) ", targetValue);
        }

		// phaseMovePoint is floored to an int before multiplying. For example, effects 2 plus
		// potential 1 give 3; a phase of 1.9 gives 3 * 1 = 3, and a phase of 0.5 gives 0.
		targetValue = Mathf.FloorToInt(dataContainer.phaseMovePoint);
		sumOfValues *= targetValue;
        GameLogObject.LogAppend(log, ") * {0}(phaseMovePoint) ", targetValue);

        // These byte move points come after the phase multiplier, so a phase of 0 does not remove
        // them.
        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            byte point = costume.data.costumeMovePoint;
            if (Global.IsValidValue(point))
            {
                sumOfValues += point;
                GameLogObject.LogAppend(log, "+ {0}(costumeMovePoint) ", point);
            }
        }

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                byte point = costume.costumeMovePoint;
                if (Global.IsValidValue(point))
                {
                    sumOfValues += point;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeMovePoint) ", point);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            byte point = soulGear.data.movePoint;
            if (Global.IsValidValue(point))
            {
                sumOfValues += point;
                GameLogObject.LogAppend(log, "+ {0}(soulGearMovePoint) ", point);
            }
        }

        // The guild move-down amount is subtracted, although its log line shows a plus sign.
        targetValue = GuildSkillManager.instance.GetSumOfMoveDownEffectValues(ownerCharacter);
        if (targetValue != 0)
        {
            sumOfValues -= targetValue;
            GameLogObject.LogAppend(log, "+ {0}(GuildSkill Debuff:MoveDown) ", targetValue);
        }

        // The crystal move bonus needs a live owner character.
        if (ownerCharacter != null && !ownerCharacter.DropOut)
        {
            targetValue = Mathf.FloorToInt(CrystalSkillManager.instance.GetSumOfEffectValues(CrystalSkillEffectId.MoveUp, ownerCharacter));
            if (targetValue != 0)
            {
                sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(CrystalSkill Buff:MoveUp) ", targetValue);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// Always 1.
	/// </summary>
	static float GetMovingRangeBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                     BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float sumOfValues = 1.0f;
		
		GameLogObject.LogAppend(log, "    [MovingRangeBR (MovingRangeBonusRate)] 1(DefaultRate) ");
		GameLogObject.Log(log, "= {0}", sumOfValues);
		
		return sumOfValues;
    }
	
    /// <summary>
    /// Counter-attack rate for the owner.
    /// </summary>
    public float CalculateCAR(GameLogObject log = null)
    {
        return CalculateCAR(owner.data, owner.effects, null, log);
    }
    /// <summary>
    /// CAR pipeline: (base + constant) * rate, plus the HR-derived extra constant, times phaseCAR.
    /// There is no floor or cap.
    /// </summary>
    public static float CalculateCAR(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		GameLogObject.Log(log, "  <CAR (CounterAttackRate)>");
		
		float baseCARAtLevel = GetBaseCARAtLevel(dataContainer, log);
		float carBonusConstant = GetCARBonusConstant(dataContainer, statusEffects, bonusEffects, log);
		float carBonusRate = GetCARBonusRate(dataContainer, statusEffects, bonusEffects, log);
		float interCAR = (baseCARAtLevel + carBonusConstant) * carBonusRate;
		GameLogObject.LogAppend(log, "    [CAR] ({0}(BaseCARAtLevel) + {1}(CARBC)) * {2}(CARBR) = {3}(interCAR)", 
		                  baseCARAtLevel, carBonusConstant, carBonusRate, interCAR);

		float carBonusConstant2 = 0.0f;
		carBonusConstant2 += dataContainer.carConstUpFromHR;
        GameLogObject.LogAppend(log, "    [CARXBC (CARExtraBonusConstant)] {0}(Pt:carConstUpFromHR) ", dataContainer.carConstUpFromHR);
        float carConstUpByEquip = 0.0f;
		for (int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			carConstUpByEquip += invenEquipmentData.carConstUpFromHR;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			carConstUpByEquip += runeData.carConstUpFromHR;
		}
		
		if (carConstUpByEquip > 0f)
		{
			carBonusConstant2 += carConstUpByEquip;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:carConstUpFromHR) ", carConstUpByEquip);
        }
        GameLogObject.Log(log, "= {0}", carBonusConstant2);

        // The extra constant comes before the phase multiplier.
        float resultCAR = (interCAR + carBonusConstant2) * dataContainer.phaseCAR;
		GameLogObject.Log(log, "    [CAR] ({0}(CAR) + {1}(CARXBC)) * {2}(phaseCAR) = {3}(resultCAR)", 
		                  interCAR, carBonusConstant2, dataContainer.phaseCAR, resultCAR);

		return resultCAR;
	}
    
	/// <summary>
	/// Base CAR. A monster's valid car overrides it. Otherwise counterAttackRate + level * carf,
	/// with the player cap and the limit break. There is no grade bonus term.
	/// </summary>
	public static float GetBaseCARAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
    {
		if (dataContainer.characterType == CharacterType.Monster)
		{
			CreatureDataContainer creatureDataContainer = dataContainer as CreatureDataContainer;
            if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.car))
			{
				GameLogObject.Log(log, "    [BaseCARAtLevel] {0}(BaseCAR) = {1}", creatureDataContainer.mdata.car, creatureDataContainer.mdata.car);
				return creatureDataContainer.mdata.car;
			}
		}

		float counterAttackRate = dataContainer.counterAttackRate;
		float carf = dataContainer.carf;
		int level = CheckLevelErrorAndGetFixedValue(dataContainer);
		int tempLevel = level;
		if(dataContainer.characterType == CharacterType.Player)
		{
			if (level > 70)
				level = 70;
		}
		// Unlike HP, AP, DR, DGR, HR and CR, no grade bonus is added here.
		float value = counterAttackRate + (level * carf);

		if(tempLevel != level)
		{
			value += LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.CAR , value , dataContainer);
		}	

		GameLogObject.Log(log, "    [BaseCARAtLevel] {0}(BaseCAR) + ({1}(level) * {2}(CARF)) = {3}", 
		                  counterAttackRate, dataContainer.level, carf, value);
		return value;
	}

	/// <summary>
	/// Flat CAR bonuses from effects, equipment, runes, potentials, costumes, lord costumes and
	/// soul gear.
	/// </summary>
	protected static float GetCARBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                    BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float targetValue = 0f;
		float sumOfValues = 0f;
		
		GameLogObject.LogAppend(log, "    [CARBC (CARBonusConstant)] 0(DefaultConstant) ");
		
		if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CARUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:CARUpConst) ", targetValue);
            }

			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CARDownConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:CARDownConst) ", targetValue);
            }
		}
		
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CARUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:CARUpConst) ", targetValue);
            }

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CARDownConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:CARDownConst) ", targetValue);
            }
		}

		targetValue = 0f;
		for(int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			targetValue += (float)invenEquipmentData.carEquipBonus;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			targetValue += runeData.carRuneBonus;
		}
		
		if (targetValue != 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Equip:carEquipBonus) ", targetValue);
        }

		targetValue = dataContainer.GetPotentialValue(PotentialType.CARConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:CARConstUp)", targetValue);
        }
		
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.CARConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:CARConstUp) ", targetValue);
        }

        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            float car = costume.data.costumeCar;
            if (Global.IsValidValue(car))
            {
                sumOfValues += car;
                GameLogObject.LogAppend(log, "+ {0}(costumeCar) ", car);
            }
        }

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                float car = costume.costumeCar;
                if (Global.IsValidValue(car))
                {
                    sumOfValues += car;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeCar) ", car);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            float car = soulGear.data.car;
            if (Global.IsValidValue(car))
            {
                sumOfValues += car;
                GameLogObject.LogAppend(log, "+ {0}(soulGearCar) ", car);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// CAR multiplier from the CARRateUp potentials only.
	/// </summary>
	protected static float GetCARBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float sumOfValues = 1.0f;

        GameLogObject.LogAppend(log, "    [CARBR (CARBonusRate)] 1(DefaultRate) ");

        float targetValue = dataContainer.GetPotentialValue(PotentialType.CARRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:CARRateUp) ", targetValue);
        }
		
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.CARRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:CARRateUp) ", targetValue);
        }

		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

    /// <summary>
    /// Counter-attack damage rate for the owner.
    /// </summary>
    public float CalculateCADR(GameLogObject log = null)
    {
        return CalculateCADR(owner.data, owner.effects, null, log);
    }
    /// <summary>
    /// CADR pipeline: (base + constant) * rate, plus the CAR-derived extra constant, times
    /// phaseCADR. There is no floor or cap.
    /// </summary>
    public static float CalculateCADR(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
        BonusEffectContainer bonusEffects = null, GameLogObject log = null)
	{
		GameLogObject.Log(log, "  <CADR (CounterAttackDamageRate)>");
		
		float baseCADRAtLevel = GetBaseCADRAtLevel(dataContainer, log);
		float cadrBonusConstant = GetCADRBonusConstant(dataContainer, statusEffects, bonusEffects, log);
		float cadrBonusRate = GetCADRBonusRate(dataContainer, statusEffects, bonusEffects, log);
		float interCADR = (baseCADRAtLevel + cadrBonusConstant) * cadrBonusRate;
		GameLogObject.LogAppend(log, "    [CADR] ({0}(BaseCADRAtLevel) + {1}(CADRBC)) * {2}(CADRBR) = {3}(interCADR)", 
		                  baseCADRAtLevel, cadrBonusConstant, cadrBonusRate, interCADR);

		float cadrBonusConstant2 = 0.0f;
		cadrBonusConstant2 += dataContainer.cadrConstUpFromCAR;
        GameLogObject.LogAppend(log, "    [CADRXBC (CADRExtraBonusConstant)] {0}(Pt:cadrConstUpFromCAR) ", dataContainer.cadrConstUpFromCAR);
        float cadrConstUpByEquip = 0.0f;
		for (int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			cadrConstUpByEquip += invenEquipmentData.cadrConstUpFromCAR;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			cadrConstUpByEquip += runeData.cadrConstUpFromCAR;
		}
		
		if (cadrConstUpByEquip > 0f)
		{
			cadrBonusConstant2 += cadrConstUpByEquip;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:cadrConstUpFromCAR) ", cadrConstUpByEquip);
        }
        GameLogObject.Log(log, "= {0}", cadrBonusConstant2);

        float resultCADR = (interCADR + cadrBonusConstant2) * dataContainer.phaseCADR;
		GameLogObject.Log(log, "    [CADR] ({0}(interCADR) + {1}(CADRXBC)) * {2}(phaseCADR) = {3}(resultCADR)", 
		                  interCADR, cadrBonusConstant2, dataContainer.phaseCADR, resultCADR);

		return resultCADR;
	}
    
	/// <summary>
	/// Base CADR. A monster's valid cadr overrides it. Otherwise counterAttackDamageRate + level *
	/// cadrf, with the player cap and the limit break, and no grade bonus.
	/// </summary>
	public static float GetBaseCADRAtLevel(ICharDataContainer dataContainer, GameLogObject log = null)
    {
		if (dataContainer.characterType == CharacterType.Monster)
		{
			CreatureDataContainer creatureDataContainer = dataContainer as CreatureDataContainer;
            if (creatureDataContainer != null && creatureDataContainer.mdata != null && Global.IsValidValue(creatureDataContainer.mdata.cadr))
			{
				GameLogObject.Log(log, "    [BaseCADRAtLevel] {0}(BaseCADR) = {1}", creatureDataContainer.mdata.cadr, creatureDataContainer.mdata.cadr);
				return creatureDataContainer.mdata.cadr;
			}
		}

		float counterAttackDamageRate = dataContainer.counterAttackDamageRate;
		float cadrf = dataContainer.cadrf;
		int level = CheckLevelErrorAndGetFixedValue(dataContainer);
		int tempLevel = level;
		if(dataContainer.characterType == CharacterType.Player)
		{
			if (level > 70)
				level = 70;
		}
		float value = counterAttackDamageRate + (level * cadrf);

		if(tempLevel != level)
		{
			value += LimitBreakDataManager.GetLimitBreakStatus((int)LimitBreakType.CADR, value , dataContainer);
		}	
		
		GameLogObject.Log(log, "    [BaseCADRAtLevel] {0}(BaseCADR) + ({1}(level) * {2}(CADRF)) = {3}", 
		                  counterAttackDamageRate, dataContainer.level, cadrf, value);
		return value;
	}

	/// <summary>
	/// Flat CADR bonuses from effects, equipment, runes, potentials, costumes, lord costumes and
	/// soul gear.
	/// </summary>
	protected static float GetCADRBonusConstant(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                      BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float targetValue = 0f;
		float sumOfValues = 0f;
		
		GameLogObject.LogAppend(log, "    [CADRBC (CADRBonusConstant)] 0(DefaultConstant) ");
		
		if (statusEffects != null)
		{
			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CADRUpConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:CADRUpConst) ", targetValue);
            }

			targetValue = statusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CADRDownConst, StatusEffectContainerType.All);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:CADRDownConst) ", targetValue);
            }
		}
		
		if (bonusEffects != null)
		{
			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CADRUpConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Buff:CADRUpConst) ", targetValue);
            }

			targetValue = bonusEffects.GetSumOfAllTakableEffectValues(SkillEffectType.CADRDownConst);
			if (targetValue != 0f)
			{
				sumOfValues += targetValue;
                GameLogObject.LogAppend(log, "+ {0}(Debuff:CADRDownConst) ", targetValue);
            }
		}

		targetValue = 0f;
		for(int i = 0; i < 15; i++)
		{
			InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
			if (invenEquipmentData == null) continue;
			
			targetValue += (float)invenEquipmentData.cadrEquipBonus;
		}
		
		for(int i = 0; i < 3; i++)
		{
			InventoryRuneData runeData = dataContainer.GetRune(i);
			if (runeData == null)
				continue;
			
			targetValue += runeData.cadrRuneBonus;
		}
		
		if (targetValue != 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Equip:cadrEquipBonus) ", targetValue);
        }

		targetValue = dataContainer.GetPotentialValue(PotentialType.CADRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:CADRConstUp) ", targetValue);
        }
		
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.CADRConstUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:CADRConstUp) ", targetValue);
        }

        for (int i = 0; i < dataContainer.retentionCostumes.Count; i++)
        {
            InventoryCostumeData costume = dataContainer.retentionCostumes[i];
            float cadr = costume.data.costumeCadr;
            if (Global.IsValidValue(cadr))
            {
                sumOfValues += cadr;
                GameLogObject.LogAppend(log, "+ {0}(costumeCadr) ", cadr);
            }
        }

        LordData lord = GameRule.instance.GetProperLordData(dataContainer);
        if (lord != null)
        {
            List<CostumeData> retention = lord.retentionCostumes;
            for (int i = 0; i < retention.Count; i++)
            {
                CostumeData costume = retention[i];
                float cadr = costume.costumeCadr;
                if (Global.IsValidValue(cadr))
                {
                    sumOfValues += cadr;
                    GameLogObject.LogAppend(log, "+ {0}(Lord:costumeCadr) ", cadr);
                }
            }
        }

        for (int i = 0; i < dataContainer.retentionSoulGear.Count; i++)
        {
            InventorySoulGearData soulGear = dataContainer.retentionSoulGear[i];
            float cadr = soulGear.data.cadr;
            if (Global.IsValidValue(cadr))
            {
                sumOfValues += cadr;
                GameLogObject.LogAppend(log, "+ {0}(soulGearCadr) ", cadr);
            }
        }
        GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

	/// <summary>
	/// CADR multiplier from the CADRRateUp potentials only.
	/// </summary>
	protected static float GetCADRBonusRate(ICharDataContainer dataContainer, StatusEffectContainer statusEffects = null,
	                                                BonusEffectContainer bonusEffects = null, GameLogObject log = null)
    {
		float sumOfValues = 1.0f;
		
		GameLogObject.LogAppend(log, "    [CADRBR (CADRBonusRate)] 1(DefaultRate) ");
		
		float targetValue = dataContainer.GetPotentialValue(PotentialType.CADRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(Pt:CADRRateUp) ", targetValue);
        }
		
		targetValue = dataContainer.GetEquipmentPotentialValue(PotentialType.CADRRateUp);
		if (targetValue > 0f)
		{
			sumOfValues += targetValue;
            GameLogObject.LogAppend(log, "+ {0}(EquipPt:CADRRateUp) ", targetValue);
        }
		GameLogObject.Log(log, "= {0}", sumOfValues);
		return sumOfValues;
    }

    /// <summary>
    /// Empties all three skill-history collections in place.
    /// </summary>
    public void ClearHistory()
    {
        csi.Clear();
        tdi.Clear();
        tsi.Clear();
    }

	/// <summary>
	/// Dead means HP at or below 0 or the owner in DespawnState.
	/// </summary>
	public bool IsDead()
	{
        return (0 >= hp || owner.states.IsEqualState<DespawnState>());
	}

	/// <summary>
	/// True when HP is already gone or when the damage still pending from taken skills reaches
	/// current HP.
	/// </summary>
	public bool IsGonnaDie()
	{
		if (0 >= hp)
			return true;

		// For example, remainCastingPower 300 against hp 300 gives true, and 299 gives false.
		return !(tsi.remainCastingPower < hp);
	}

	/// <summary>
	/// Whether the owner can use a moving type. It checks three sources in turn: the data
	/// container's three moving-type slots, the matching equipment potential, and a
	/// DisableMovingTypeBuff effect whose value equals the type.
	/// </summary>
	public bool HasMovingType(MovingType movingType)
    {
        // Slots 0 to 2 of the data container's moving types are checked first.
        for (int i = 0; i < 3; i++)
        {
			if (movingType == owner.data.movingType(i))
				return true;			
        }

        // 장판무빙타입을 가지는 포텐셜 정보들
        MovingType[] arrayMovingType = { MovingType.Plain, MovingType.Water, MovingType.Swamp, MovingType.Glacier, MovingType.Thornbush, MovingType.Lava, MovingType.Poison, MovingType.DeepWater};
        // Parallel to arrayMovingType by index, but one entry shorter. DeepWater, the eighth
        // moving type, has no potential entry.
        PotentialType[] arrayPotentialType = { PotentialType.MoveTypePlain, PotentialType.MoveTypeWatar, PotentialType.MoveTypeSwamp, PotentialType.MoveTypeGlacier,
                                            PotentialType.MoveTypeThornbush, PotentialType.MoveTypeLava, PotentialType.MoveTypePoison };
        // Only the entry matching the asked type is examined. The DeepWater skip keeps index 7
        // from being used on the seven-entry potential array.
        for (int i = 0; i < arrayMovingType.Length; i++)
        {
            if (arrayMovingType[i] != movingType)
                continue;

            // 깊은물은 포텐셜이 따로 없음(actorData에 강제가능 하니 actorData만 체크해준다)
            if (arrayMovingType[i] == MovingType.DeepWater)
                continue;

            // 포텐셜 보유여부 체크
            if (owner.data.HasEquipmentPotential(arrayPotentialType[i]))
                return true;
        }

        // The moving type's numeric value is the effect value the buff must carry.
        return owner.effects.HasTakableEffect(SkillEffectType.DisableMovingTypeBuff, (float)movingType, StatusEffectContainerType.All);
    }

    /// <summary>
    /// Checks the tile against each of the three moving-type slots. A Water tile passes when any
    /// slot is DeepWater. A DeepWater tile passes through a non-DeepWater slot that is Water, or
    /// through the Water equipment potential, or through a Water DisableMovingTypeBuff. Otherwise
    /// it returns false.
    /// </summary>
    public bool IsMovingTypeCompatible(MovingType tileMovingType)
    {
		for (int i = 0; i < 3; i++)
		{
			// The inequality test is implied by the equality test that follows, so this passes
			// exactly when the slot is DeepWater.
			if (tileMovingType == MovingType.Water &&
				owner.data.movingType(i) != MovingType.Water &&
				owner.data.movingType(i) == MovingType.DeepWater)
				return true;

			// The potential and buff checks sit inside the slot loop, so they run only while a
			// non-DeepWater slot is being examined.
			if (tileMovingType == MovingType.DeepWater &&
				owner.data.movingType(i) != MovingType.DeepWater)
			{
				if (owner.data.movingType(i) == MovingType.Water)
					return true;

				if (owner.data.HasEquipmentPotential(PotentialType.MoveTypeWatar))
					return true;

				if (owner.effects.HasTakableEffect(SkillEffectType.DisableMovingTypeBuff, (float)MovingType.Water, StatusEffectContainerType.All))
					return true;
			}
		}

        return false;
    }

	/// <summary>
	/// Adds through the exp setter, which clamps to 0 or above and raises the EXP event once the
	/// game has started.
	/// </summary>
	public void TakeExp(int increasedExp, int hudNo)
	{
		exp += increasedExp;
	}
	#endregion

	#region Methods.CharacterStats

	/// <summary>
	/// Prepares the stats for battle. It snapshots every calculated stat, fills HP and MP (or loads
	/// the ship's HP for crystal owners), checks HP and MP against the allowed bounds, and finally
	/// raises ALL and enables per-stat events.
	/// </summary>
	public void StartGame()
	{
		// The level is taken from the data container after its range check. The setter then clamps
		// it for players.
		level = CheckLevelErrorAndGetFixedValue(owner.data);
        // Cleared before CalculateMovingRange so the start snapshot does not include a moving-type
        // bonus left from earlier. GetMovingRangeBonusConstant reads this value from the owner.
        movingRangeBonusConstantWithMovingType = 0;

		// Only the max HP calculation writes to this log. Its text is sent in the error report
		// below if HP comes out too low.
		GameLogObject gameLogObject = new GameLogObject();
        _maxStartHP = CalculateMaxHp(gameLogObject);
        _maxStartMP = CalculateMaxMp();
        _startAP = CalculateAP();
        _startDR = CalculateDR();
        _startDGR = CalculateDGR();
        _startHR = CalculateHR();
        _startCR = CalculateCR();
		_startMastery = CalculateMastery();
		_startMovingRange = CalculateMovingRange();
        _startCAR = CalculateCAR();
        _startCADR = CalculateCADR();

		// Crystal owners take their HP from the world boss ship instead of the formula.
		if (owner.gametag.IsEqualTagName("crystal"))
		{
			maxHp = WorldBossRaidManager.instance.worldBossShipInfo.maxShipHp;

			int currentShipHp = WorldBossRaidManager.instance.worldBossShipInfo.currentShipHp;
			// Practice mode uses the practice ship HP in place of the current ship HP.
			if(WorldBossRaidManager.instance.isPracticeMode)
			{
				currentShipHp = WorldBossRaidManager.instance.worldBossShipInfo.practiceShipHp;
			}

			// The change set's starting value and cause are recorded before hp is assigned, so the
			// first Commit is tagged StartBattle.
			hpChangeSet.SetInitValue(currentShipHp);
			hpChangeSet.SetLastChangeCause(
				GameStage.instance.currentTurnNo,
				owner,
				StatChangeCauseKind.StartBattle,
				currentShipHp, 0, 0);
			// Clamped by the hp setter to the ship max assigned above. No event fires, because
			// isStartGame is still false.
			hp = currentShipHp;

			// Removing the handler before adding it means repeated StartGame calls leave only one
			// subscription for this handler.
			owner.stats.OnUpdateStat -= WorldBossRaidManager.instance.OnUpdateStateShip;
			owner.stats.OnUpdateStat += WorldBossRaidManager.instance.OnUpdateStateShip;
		}

		else
		{
			// The maxHp setter receives the already stage-adjusted start HP.
			maxHp = _maxStartHP;
			// CalculateHpInitValue runs the same formula without the stage multiplier or logging,
			// so the initial value can differ from maxHp when the stage adjustment is not 1.
			hpChangeSet.SetInitValue(CalculateHpInitValue(owner.data, owner.effects));
			hpChangeSet.SetLastChangeCause(
				GameStage.instance.currentTurnNo,
				owner,
				StatChangeCauseKind.StartBattle,
				maxHp, 0, 0);
			// Fills HP to max. CheckExhuastion and the PerLossHP update in the setter run even
			// though no event fires.
			hp = maxHp;
		}

        maxMp = _maxStartMP;
        mp = maxMp;
        // MP regen is fixed here and in ResumeGame. StartTurn then adds it every turn.
        _mpRegen = (ObscuredInt)CalculateMPR();

		// Only Player and Monster owners are checked against the HP and MP bounds.
		if(owner.characterType == CharacterType.Player || owner.characterType == CharacterType.Monster)
		{
			int allowedMinHp = GameRule.instance.GetAllowedMinHp(owner);
			// The HP ceiling is 600000 for players and int.MaxValue for monsters. Each breach adds
			// an abusing score and a trace log entry.
			int allowedMaxHp = owner.characterType == CharacterType.Player ? 600000 : Int32.MaxValue;
			// 맥스 +- 1값은 계속튀는 관계로 약속된 값 넘는 상황부터 인정함
			if (hp < allowedMinHp && 1 < allowedMinHp - hp)
			{
				AbusingScoreManager.instance.AddAbusingScore((int)AbusingScoreType.StatChanged);
				StatChangeTraceLogManager.instance.AddAbusingScoreOccurLog((int)AbusingScoreType.StatChanged,
					(int)GameStage.instance.currentTurnNo, owner, AbusingScoreCauseKind.OccurHpAsLower,
					0, hp, allowedMinHp);
			}
			else if (hp > allowedMaxHp)
			{
				AbusingScoreManager.instance.AddAbusingScore((int)AbusingScoreType.StatChanged);
				StatChangeTraceLogManager.instance.AddAbusingScoreOccurLog((int)AbusingScoreType.StatChanged,
					(int)GameStage.instance.currentTurnNo, owner, AbusingScoreCauseKind.OccurHpAsHigher,
					0, hp, allowedMaxHp);
			}

			// MP uses the same checks, with a player ceiling of 3000. Its trace entries pass 1
			// where the HP entries pass 0, under the same cause kinds.
			int allowedMinMp = GameRule.instance.GetAllowedMinMp(owner);
			int allowedMaxMp = owner.characterType == CharacterType.Player ? 3000 : Int32.MaxValue;
			// 맥스 +- 1값은 계속튀는 관계로 약속된 값 넘는 상황부터 인정함
			if (mp < allowedMinMp && 1 < allowedMinMp - mp)
			{
				AbusingScoreManager.instance.AddAbusingScore((int)AbusingScoreType.StatChanged);
				StatChangeTraceLogManager.instance.AddAbusingScoreOccurLog((int)AbusingScoreType.StatChanged,
					(int)GameStage.instance.currentTurnNo, owner, AbusingScoreCauseKind.OccurHpAsLower,
					1, mp, allowedMinMp);
			}
			else if (mp > allowedMaxMp)
			{
				AbusingScoreManager.instance.AddAbusingScore((int)AbusingScoreType.StatChanged);
				StatChangeTraceLogManager.instance.AddAbusingScoreOccurLog((int)AbusingScoreType.StatChanged,
					(int)GameStage.instance.currentTurnNo, owner, AbusingScoreCauseKind.OccurHpAsHigher,
					1, mp, allowedMaxMp);
			}

			// HP at or below 0, or below the allowed minimum by more than 1, triggers a one-time
			// diagnostic upload. For example, with a minimum of 1000, hp 999 is not reported but
			// hp 998 is.
			if ((hp <= 0) || (hp < allowedMinHp && 1 < allowedMinHp - hp))
			{
				{
					// The static sended flag limits this to one upload per process across all
					// instances, even when LogReporter is missing.
					if (!sended)
					{
						if (LogReporter.instance != null)
						{
							string tempLog = UtilFunc.JsonSerialize(owner.data);
							LogReporter.instance.SendLogToServerLess4Kb("InvenChracterStatError_statString", tempLog);
							LogReporter.instance.SendLogToServerLess4Kb("InvenChracterStatStateError_logString hp : " + hp + " allowedMinHp : " + allowedMinHp, gameLogObject.ToString());

							// The stored response string is decrypted with SecureDataManager's key
							// and IV before it is sent, alongside the serialized data, the
							// calculation log and the level's obscured log string.
							string responseLog = UtilFunc.DecryptString(LogReporter.responseString, SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV());
							LogReporter.instance.SendLogToServerLess4Kb("InvenChracterStatError_responseStringPiece", responseLog);
							LogReporter.instance.SendLogToServerLess4Kb("InvenChracterStatError_encLogString", _level.GetLogString());
						}

						sended = true;
					}
				}
			}
		}

		// One ALL event covers every value set above, because the setters stayed silent while
		// isStartGame was false.
		CallEventStat(StatUpdateFlag.ALL);

		// From here on, the level, exp, hp and mp setters raise their own events.
		isStartGame = true;
	}

	public void GameOver()
	{
	}

	public void StartCampTurn()
	{
	}
	
	public void EndCampTurn()
	{
	}

	/// <summary>
	/// Per-turn upkeep. It heals from HP recovery potentials when below max, restores MP from MP
	/// recovery potentials when below max, applies regen, and recomputes the moving-type move
	/// bonus.
	/// </summary>
	public void StartTurn()
	{
		// Healing runs only when HP is below max. Each heal is still clamped by the hp setter.
		if (owner.stats.maxHp > owner.stats.hp)
		{
			int value = 0;
			// The creature's flat recovery potential goes through SetIncreaseAndDecreasedHealValue
			// before it heals.
			float healValue = owner.data.GetPotentialValue(PotentialType.HPConstRecovery);
			if (healValue > 0f)
			{
				// The heal adjustment modifies healValue in place through ref.
				owner.SetIncreaseAndDecreasedHealValue(ref healValue);

				StatChangeSet.Change.Cause healedCause = StatChangeSet.CreateChangeCause(
															GameStage.instance.currentTurnNo,
															owner,
															StatChangeCauseKind.PotentialWithInCreature,
															Mathf.FloorToInt(healValue), 25, 0);
				// Healed adds the floored amount and returns it. Passing a null effect string
				// shows no individual HUD text, so the heals are summed into value for one HUD
				// text at the end.
				value += owner.stats.Healed(healValue, healedCause, null);
			}
			
			// For rate potentials, the rate is adjusted first and then multiplied by maxHp. For
			// example, 0.05 of 2000 gives 100.
			healValue = owner.data.GetPotentialValue(PotentialType.HPRateRecovery);
			if (healValue > 0f)
			{
				owner.SetIncreaseAndDecreasedHealValue(ref healValue);

				healValue = owner.stats.maxHp * healValue;
				StatChangeSet.Change.Cause healedCause = StatChangeSet.CreateChangeCause(
															GameStage.instance.currentTurnNo,
															owner,
															StatChangeCauseKind.PotentialWithInCreature,
															Mathf.FloorToInt(healValue), 27, 0);
				value += owner.stats.Healed(healValue, healedCause);
			}
			
			healValue = owner.data.GetEquipmentPotentialValue(PotentialType.HPConstRecovery);
			if (healValue > 0f)
			{
				owner.SetIncreaseAndDecreasedHealValue(ref healValue);

				StatChangeSet.Change.Cause healedCause = StatChangeSet.CreateChangeCause(
															GameStage.instance.currentTurnNo,
															owner,
															StatChangeCauseKind.PotentialWithInEquip,
															Mathf.FloorToInt(healValue), 25, 0);
				value += owner.stats.Healed(healValue, healedCause);
			}
			
			healValue = owner.data.GetEquipmentPotentialValue(PotentialType.HPRateRecovery);
			if (healValue > 0f)
			{
				owner.SetIncreaseAndDecreasedHealValue(ref healValue);

				healValue = owner.stats.maxHp * healValue;
				StatChangeSet.Change.Cause healedCause = StatChangeSet.CreateChangeCause(
															GameStage.instance.currentTurnNo,
															owner,
															StatChangeCauseKind.PotentialWithInEquip,
															Mathf.FloorToInt(healValue), 27, 0);
				value += owner.stats.Healed(healValue, healedCause);
			}

			// The total is shown once, as a single heal text, when the four heals sum above zero.
			if (value > 0)
				GUIManager.instance.uiGameGUI.ShowHUDTextForStat(owner, value, "-1", HudTextType.Heal, true);
		}
		
		// MP recovery uses no heal adjustment and shows no HUD text. Rate values are scaled by
		// maxMp.
		if (owner.stats.maxMp > owner.stats.mp)
		{
			float healValue = owner.data.GetPotentialValue(PotentialType.MPConstRecovery);
			if (healValue > 0f)
			{
				owner.stats.RecoverMana(healValue);
			}
			
			healValue = owner.data.GetPotentialValue(PotentialType.MPRateRecovery);
			if (healValue > 0f)
			{
				healValue = owner.stats.maxMp * healValue;
				owner.stats.RecoverMana(healValue);
			}
			
			healValue = owner.data.GetEquipmentPotentialValue(PotentialType.MPConstRecovery);
			if (healValue > 0f)
			{
				owner.stats.RecoverMana(healValue);
			}
			
			healValue = owner.data.GetEquipmentPotentialValue(PotentialType.MPRateRecovery);
			if (healValue > 0f)
			{
				healValue = owner.stats.maxMp * healValue;
				owner.stats.RecoverMana(healValue);
			}
		}

		// Tags the regen write with the StatRegenerate cause. hpRegen is 0, so the commit records
		// an unchanged HP.
		hpChangeSet.SetLastChangeCause(
			GameStage.instance.currentTurnNo,
			owner,
			StatChangeCauseKind.StatRegenerate,
			hpRegen, 0, 0);
		hp = hp + hpRegen;
		// MP regen is clamped to maxMp by the setter.
		mp = mp + mpRegen;

        // 캐릭터 이동타입 보너스 이동력
        movingRangeBonusConstantWithMovingType = GameRule.GetMovingRangeBonusWithMovingType(owner);
    }

	public void ClearTurn()
	{
	}
	
	/// <summary>
	/// Resets the static moved-range counter, which affects every StatContainer at once.
	/// </summary>
	public void ResetMemberTurn()
	{
		movedRangeNum = 0;
	}

	/// <summary>
	/// Advances the cast, damage and taken-skill histories for a new character turn.
	/// </summary>
	public void StartCharacterTurn()
	{
        csi.StartTurn();
		tdi.StartTurn();
		tsi.StartTurn();
    }
    
    public void EndTurn()
	{        
    }
    
    public void StartSystemTurn()
	{        
    }

	public void Update()
	{
	}
	
	/// <summary>
	/// Re-enters play without StartGame's work. It does not recompute max stats or refill HP and
	/// MP. It only clears the moving-type bonus, recomputes MP regen, raises ALL and enables
	/// events.
	/// </summary>
	public void ResumeGame()
	{
        movingRangeBonusConstantWithMovingType = 0;
        _mpRegen = (ObscuredInt)CalculateMPR();
        CallEventStat(StatUpdateFlag.ALL);

		isStartGame = true;
	}
	#endregion
	
	#region Methods.Stat

	/// <summary>
	/// Records a new taken-skill entry for this cast and then processes hit frame 0. Later frames
	/// come in through the other overload.
	/// </summary>
	public void TakeCastenSkill(Character caster, Skill castSkill, SkillEffectTable castSkillEffect,
		int castNo, SkillEffectType effectType, float castingPower, bool isCritical, int vfxNum, string effectString, bool isCoopPlay,
		bool isIntimacyCoop, bool isInstantlyDie, SkillAttackType attackType, GameLogObject log = null)
	{
		// Coop casts are recorded with sub number -1, others with 0.
		int subNo = (isCoopPlay == true ? -1 : 0);
		tsi.Add(caster, castNo, effectType, Mathf.FloorToInt(castingPower), isCritical, vfxNum, effectString, subNo);

		TakeCastenSkill(caster, castSkill, castSkillEffect, 0, isCoopPlay, isIntimacyCoop, isInstantlyDie, attackType, log);
	}

	/// <summary>
	/// Applies one hit frame of a taken skill. On frame 0 it finalizes the skill's power; each
	/// frame then applies its share of that power as damage, heal or mana.
	/// </summary>
	public void TakeCastenSkill(Character caster, Skill castSkill, SkillEffectTable castSkillEffect,
		int hitFrameNo, bool isCoopPlay, bool isIntimacyCoop, bool isInstantlyDie, SkillAttackType attackType, GameLogObject log = null)
	{
		// The local tsi is a single TakenSkillInfo and hides the tsi property, which is why the
		// container is reached through this.tsi. No entry with remaining power for this caster
		// means nothing is applied.
		TakenSkillInfo tsi = this.tsi.GetTsiWithRemainCastingPower(caster);
		if(tsi == null)	return;

		// Damage path. On frame 0, unless the hit is an instant kill, potentials, the fixed-damage
		// cap, the target's reduction rate and damage division are applied before the power is
		// split.
		if(tsi.effectType == SkillEffectType.Damage)
		{
				// The adjustments run once, on the first frame. Later frames only consume
				// remainCastingPower.
				if (hitFrameNo == 0)
				{
					// Instant-kill hits skip every adjustment, and remainCastingPower is not reset
					// for them.
					if (!isInstantlyDie)
					{
						float additionalDamage = 0.0f;
						if (log != null)
							log.Log("  <AD (additionalDamage)>");
						
						float temp = 0.0f;
						// Caster potentials raise additional damage. The Rate potentials are
						// multiplied by the current casting power.
						float curValue = caster.data.GetPotentialValue(PotentialType.DamageConstUp);
						temp = additionalDamage;
						additionalDamage += curValue;
						if (curValue != 0)
						{
							if (log != null)
								log.Log("    [AD] {0}(additionalDamage) + {1}(Caster Creature Potential:DamageConstUp) = {2}(additionalDamage)",
									temp, curValue, additionalDamage);
						}
						
						curValue = caster.data.GetPotentialValue(PotentialType.DamageRateUp);
						temp = additionalDamage;
						additionalDamage += (tsi.castingPower * curValue);
						if (curValue != 0)
						{
							if (log != null)
								log.Log("    [AD] {0}(additionalDamage) + ({1}(castingPower) * {2}(Caster Creature Potential:DamageRateUp)) = {3}(additionalDamage)",
									temp, tsi.castingPower, curValue, additionalDamage);
						}
						
						curValue = caster.data.GetEquipmentPotentialValue(PotentialType.DamageConstUp);
						temp = additionalDamage;
						additionalDamage += curValue;
						if (curValue != 0)
						{
							if (log != null)
								log.Log("    [AD] {0}(additionalDamage) + {1}(Caster Equipment Potential:DamageConstUp) = {2}(additionalDamage)",
									temp, curValue, additionalDamage);
						}
						
						curValue = caster.data.GetEquipmentPotentialValue(PotentialType.DamageRateUp);
						temp = additionalDamage;
						additionalDamage += (tsi.castingPower * curValue);
						if (curValue != 0)
						{
							if (log != null)
								log.Log("    [AD] {0}(additionalDamage) + ({1}(castingPower) * {2}(Caster Equipment Potential:DamageRateUp)) = {3}(additionalDamage)",
									temp, tsi.castingPower, curValue, additionalDamage);
						}
						
						// Target potentials lower additional damage, with rates also scaled by the
						// casting power.
						curValue = owner.data.GetPotentialValue(PotentialType.DamageConstDown);
						temp = additionalDamage;
						additionalDamage -= curValue;
						if (curValue != 0)
						{
							if (log != null)
								log.Log("    [AD] {0}(additionalDamage) + {1}(Target Creature Potential:DamageConstDown) = {2}(additionalDamage)",
									temp, curValue, additionalDamage);
						}
						
						curValue = owner.data.GetPotentialValue(PotentialType.DamageRateDown);
						temp = additionalDamage;
						additionalDamage -= (tsi.castingPower * curValue);
						if (curValue != 0)
						{
							if (log != null)
								log.Log("    [AD] {0}(additionalDamage) + ({1}(castingPower) * {2}(Target Creature Potential:DamageRateDown)) = {3}(additionalDamage)",
									temp, tsi.castingPower, curValue, additionalDamage);
						}
						
						curValue = owner.data.GetEquipmentPotentialValue(PotentialType.DamageConstDown);
						temp = additionalDamage;
						additionalDamage -= curValue;
						if (curValue != 0)
						{
							if (log != null)
								log.Log("    [AD] {0}(additionalDamage) + {1}(Target Equipment Potential:DamageConstDown) = {2}(additionalDamage)",
									temp, curValue, additionalDamage);
						}
						
						// The target's equipment damage rate reduction also gains the potential
						// matched to the caster's job.
						curValue = owner.data.GetEquipmentPotentialValue(PotentialType.DamageRateDown);
						// The two arrays line up by index: a caster of jobType[i] lets the
						// target's damageRateDown[i] potential apply.
						JobType[] jobType = { JobType.Rock, JobType.Scissors, JobType.Paper };
						PotentialType[] damageRateDown = { PotentialType.DamageRateDownFromRock, PotentialType.DamageRateDownFromScissor, PotentialType.DamageRateDownFromPaper };
						for (int i = 0; i < jobType.Length; i++)
						{
							if (caster.data.jobType == jobType[i])
							{
								curValue += owner.data.GetEquipmentPotentialValue(damageRateDown[i]);
							}
						}

						temp = additionalDamage;
						additionalDamage -= (tsi.castingPower * curValue);
						if (curValue != 0)
						{
							if (log != null)
								log.Log("    [AD] {0}(additionalDamage) + ({1}(castingPower) * {2}(Target Equipment Potential:DamageRateDown)) = {3}(additionalDamage)",
									temp, tsi.castingPower, curValue, additionalDamage);
						}

						float oldValue = tsi.castingPower;
						// Additional damage is truncated toward zero before it is added, and the
						// result is floored at 0. For example, 100 + (int)(-12.7) = 88.
						tsi.castingPower = Mathf.Max(tsi.castingPower + (int)additionalDamage, 0);
						if (log != null)
							log.Log("[FinalCastDamage] {0}(finalCastDamage) + {1}(additionalDamage) = {2}(finalCastDamage)",
								oldValue, additionalDamage, tsi.castingPower);

						// Positive infinity from GetFixedDamage means no cap. Any finite value
						// caps the damage.
						float damageLimit = GameRule.GetFixedDamage(owner.effects);
						if (!Single.IsPositiveInfinity(damageLimit))
						{
							tsi.castingPower = Mathf.Min(tsi.castingPower, (int)damageLimit);
							if (log != null)
								log.Log("[FinalCastDamage] {0}(maxDamageLimitValue) = {1}(finalCastDamage)",
									damageLimit, tsi.castingPower);
						}
						
						// The target's reduction rate removes that fraction. For example, 0.25
						// leaves floor(88 * 0.75) = 66.
						float reduceDamageRateOnTarget = 1.0f - GameRule.GetTargetReduceDamageRate(caster, castSkill, castSkillEffect, owner, isCoopPlay, log);
						oldValue = tsi.castingPower;
						tsi.castingPower = Mathf.FloorToInt(tsi.castingPower * reduceDamageRateOnTarget);
						if (log != null)
							log.Log("[FinalCastDamage] {0}(finalCastDamage) * {1}(reduceDamageRate) = {2}(finalCastDamage)",
								oldValue, reduceDamageRateOnTarget, tsi.castingPower);

						// For normal attacks under Damage_Division, the power becomes floor(power
						// * rate) and the rest is stored as delayNextTurnPower. For example, 100
						// at 0.6 leaves 60 now and 40 delayed.
						if(attackType == SkillAttackType.Normal)
						{
							float prevDamageRate = owner.effects.GetSumOfAllTakableEffectValues(SkillEffectType.Damage_Division, StatusEffectContainerType.All);
							if (prevDamageRate != 0)
							{
								float deleyedDamage = tsi.castingPower * prevDamageRate;
								float remainDamage = tsi.castingPower - deleyedDamage;
								tsi.castingPower = Mathf.FloorToInt(deleyedDamage);
								tsi.delayNextTurnPower = Mathf.FloorToInt(remainDamage);
								if (log != null)
									log.Log("[FinalCastDamage] 인내로 인한 선반영데미지 {0}, 나중 턴종료시 반영데미지{1}, 총데미지 :{2}, 선반영비율 : {3}",
										deleyedDamage, remainDamage, tsi.castingPower, prevDamageRate);
							}
						}

						// The frame loop consumes remainCastingPower, so it must equal the final
						// power before the split.
						tsi.remainCastingPower = tsi.castingPower;
					}

					// The total for the hit is recorded once per cast, on frame 0.
					tdi.AddDamage(tsi.caster, tsi.castingPower);
				}
				
				// Every frame but the last takes floor(power / vfxNum), and the last takes
				// whatever remains. For example, 100 over 3 frames gives 33, 33 and 34. Instant
				// kills apply all that remains at once.
				int value;
				if (hitFrameNo < tsi.vfxNum - 1 && !isInstantlyDie)
					value = Mathf.FloorToInt((float)tsi.castingPower / (float)tsi.vfxNum);
				else
					value = tsi.remainCastingPower;

				tsi.remainCastingPower -= value;

				// On the last frame of a normal, non-instant hit, the delayed part is dealt
				// through the EndDelayedTurn effect's linked skill. The owner casts it on itself
				// with finalPower set to delayNextTurnPower.
				if (tsi.delayNextTurnPower != 0)
				{
					if(attackType == SkillAttackType.Normal && !isInstantlyDie && hitFrameNo == tsi.vfxNum - 1)
					{
						StatusEffect endPatienceEffect = owner.effects.GetTakableEffect(SkillEffectType.EndDelayedTurn, StatusEffectContainerType.All);
						if ((endPatienceEffect != null) && (endPatienceEffect.statusEffectData != null) && Global.IsValidValue(endPatienceEffect.statusEffectData.linkSkillId))
						{
							SkillData endPatienceSkillData = SkillDataManager.GetData(endPatienceEffect.statusEffectData.linkSkillId);
							if (endPatienceSkillData != null)
							{
								Skill enSkill = new Skill(owner, endPatienceSkillData, endPatienceEffect.data.skillId, SkillFromType.Character);
								if (enSkill != null)
								{
									CastPowerInfo castpowerinfo = new CastPowerInfo(owner, castSkill, owner, owner, false, SkillAttackType.PassiveNotAttack);
									EffectPowerInfo effectpowerinfo = new EffectPowerInfo(0);
									effectpowerinfo.finalPower = tsi.delayNextTurnPower;
									castpowerinfo.Add(effectpowerinfo);
									List<CastPowerInfo> castPowerInfos = new List<CastPowerInfo> { castpowerinfo };

									owner.TakeSkill(owner, enSkill, owner.assets.tile, castPowerInfos, 
										StatusEffectContainerType.BuffAndDebuff, 0, 1);
								}
							}
							else
							{
								Debug.LogError("인내의 더미스킬을 찾을수 없음ID :" + endPatienceEffect.statusEffectData.linkSkillId);
							}
						}
						else
						{
							Debug.LogError("인내스킬의 LinkSkillID에는 다음턴에 적용될 더미 스킬아이디가 입력되어야함");
						}
					}
				}

				// A ProtectionSlave effect cast by another live character marks a host. Its value
				// only decides whether the host's effect plays after the damage.
				Character host = null;
				int hostEffectValue = 0;
				if (!isInstantlyDie)
				{
					StatusEffect slaveEffect = owner.effects.GetTakableEffect(SkillEffectType.ProtectionSlave, StatusEffectContainerType.All);
					if (slaveEffect != null && slaveEffect.caster != null && !slaveEffect.caster.DropOut && slaveEffect.caster != owner)
					{
						host = slaveEffect.caster;
						hostEffectValue = (int)slaveEffect.finalEffectValue(SkillEffectType.ProtectionSlave);
					}
				}

				// The cause carries this frame's amount and the skill and effect ids, for
				// hpChangeSet.
				StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
                                                            GameStage.instance.currentTurnNo,
                                                            caster,
                                                            StatChangeCauseKind.TakeCastenSkill,
															value, castSkill.data.skillId, castSkillEffect.skillEffectId);

                // The last-frame flag is true on frame vfxNum - 1. HUD text is suppressed for
                // instant kills.
                Damaged(value, DamageType.Normal, damagedCause, tsi.effectString, tsi.isCritical, hitFrameNo, (hitFrameNo == (tsi.vfxNum - 1)), isCoopPlay, isIntimacyCoop, false, (!isInstantlyDie), caster, isInstantlyDie);

				if (host != null && !host.DropOut && hostEffectValue > 0)
				{
					EffectManager.PlayEffect(EffectId.ProtectionHost, host.gameObject);
				}
		}
		else if(tsi.effectType == SkillEffectType.Heal)
		{
			// Heals are adjusted by SetIncreaseAndDecreasedHealValue once, on frame 0, and the
			// remaining power is reset to the adjusted value.
			if (hitFrameNo == 0)
			{
				float tempCastingPower = tsi.castingPower;
				owner.SetIncreaseAndDecreasedHealValue(ref tempCastingPower);
				tsi.castingPower = Mathf.FloorToInt(tempCastingPower);
				tsi.remainCastingPower = tsi.castingPower;
			}
			
			// Same split as damage: equal floored shares, with the remainder on the last frame.
			int value;
			if (hitFrameNo < tsi.vfxNum - 1)
				value = Mathf.FloorToInt((float)tsi.castingPower / (float)tsi.vfxNum);
			else
				value = tsi.remainCastingPower;
			
			tsi.remainCastingPower -= value;
			
			StatChangeSet.Change.Cause healedCause = StatChangeSet.CreateChangeCause(
                                                        GameStage.instance.currentTurnNo,
                                                        caster,
                                                        StatChangeCauseKind.TakeCastenSkill,
														value, castSkill.data.skillId, castSkillEffect.skillEffectId);
			Healed(value, healedCause, tsi.effectString, tsi.isCritical, hitFrameNo);
		}
		else if (tsi.effectType == SkillEffectType.RecoverMana)
		{
			int value;
			if (hitFrameNo < tsi.vfxNum - 1)
				value = Mathf.FloorToInt((float)tsi.castingPower / (float)tsi.vfxNum);
			else
				value = tsi.remainCastingPower;

			tsi.remainCastingPower -= value;

			RecoverMana(value, tsi.effectString, tsi.isCritical, hitFrameNo);
		}
	}
        	
	/// <summary>
	/// Applies damage to HP and runs the reactions: HUD text, state changes, camera shake,
	/// heavy-hit effects and score events.
	/// </summary>
	protected virtual void Damaged(float damage, DamageType damageType, StatChangeSet.Change.Cause damagedCause, 
		string effectString, bool isCritical = false, int frameNo = 0, bool isLastEffectFrame = true,
		bool isCoopPlay = false, bool isIntimacyCoop = false, bool isLordSkill = false, bool displayHUDText = true,
		Character caster = null, bool isInstantlyDie = false)
	{
		// Nothing happens once the battle is exiting.
		if (GameStage.instance.IsBattleExitState) return;

		// The damage is floored to an int before any rule touches it.
		int damageSum = Mathf.FloorToInt(damage);

		// NOTE : 방어전던전에 보호대상 파티예외처리
		if (GameStage.instance.stageType == GameStageType.Defense && owner.gametag.IsEqualTagName(DungeonDefenseManager.instance.currentTargetTag))
		{
			// In defense stages, the protected target tag takes exactly 1 damage from every hit.
			damageSum = 1;
		}

		// While a revive is reserved, HP stays at 1 and the cause is not recorded, but the HUD,
		// state, camera and score steps below still run.
		if (!isReviveReserved)
		{
			hpChangeSet.SetLastChangeCause(damagedCause);

			// Zombie effects hold HP at a floor. For example, hp 500, damage 600 and Zombie 100
			// give nextHP 100 and damage 400. If HP is already below the floor, the damage becomes
			// 0.
			if (!isInstantlyDie)
			{
				// NOTE : 스킬 Zombie, ZombiePP는 최소HP 혹은 최소PP을 초과하여 감소되지 않습니다. 이미 해당 Hp,pp보다 낮아져있으면 그대로 둡니다.
				if( owner.effects.HasTakableEffect(SkillEffectType.Zombie, StatusEffectContainerType.All) ||
					owner.effects.HasTakableEffect(SkillEffectType.ZombiePP, StatusEffectContainerType.All) )
				{
					int nextHP = hp - damageSum;
					
					// Zombie's largest value is a flat minimum HP, used only when positive.
					int minimumHP = (int)owner.effects.GetMaxOfAllTakableEffectValues(SkillEffectType.Zombie, StatusEffectContainerType.All);
					if (0 < minimumHP)
					{
						nextHP = Mathf.Max(nextHP, minimumHP);
					}
					
					// ZombiePP's largest value is a fraction of maxHp. For example, 0.3 of 1000
					// sets a minimum of 300.
					float maximumValue = owner.effects.GetMaxOfAllTakableEffectValues(SkillEffectType.ZombiePP, StatusEffectContainerType.All);
					if (0f < maximumValue)
					{
						minimumHP = (int)(maxHp * maximumValue);
						nextHP = Mathf.Max(nextHP, minimumHP);
					}
					
					damageSum = Mathf.Max(hp - nextHP, 0);
				}
			}

			// The stored HP can reach 0 but never goes below.
			hp = Mathf.Max(hp - damageSum, 0);

			// SaveFromDeath catches a hit that reaches 0: HP is set to 1 under its own cause and a
			// revive is reserved for ProcessRevive.
			if (hp == 0)
			{
				StatusEffect agonySaveEffect = owner.effects.GetTakableEffect(SkillEffectType.SaveFromDeath, StatusEffectContainerType.All);
				if (agonySaveEffect != null)
				{
					StatChangeSet.Change.Cause reviveCause = StatChangeSet.CreateChangeCause(
                                                            GameStage.instance.currentTurnNo,
                                                            owner,
                                                            StatChangeCauseKind.StatusEffect,
                                                            1, agonySaveEffect.skillId,
                                                            agonySaveEffect.statusEffectId);
					hpChangeSet.SetLastChangeCause(reviveCause);

					hp = 1;
					isReviveReserved = true;
				}
			}
		}

        // Counts PerMyselfAttacked once per hit, on frame 0, for damage-type hits that are not
        // coop.
        if ((HudTextType)damageType == HudTextType.Damage && frameNo == 0 && !isCoopPlay)
        {
            owner.effects.IncreaseConditionCount(EffectConditionType.PerMyselfAttacked, 1);
        }
		
		// Picks the HUD style: coop damage splits by intimacy and critical, normal damage by
		// critical. Dot and deep-water damage show as debuff reports.
		if (displayHUDText == true)
		{
			HudTextType hudTextType = HudTextType.Damage;
			if ((HudTextType)damageType == HudTextType.Damage)
			{
				if (isCoopPlay == true)
				{
					hudTextType = (isIntimacyCoop == true ? (isCritical == true ? HudTextType.CoopIntimacyCritical : HudTextType.CoopIntimacyDamage) : (isCritical == true ? HudTextType.CoopCritical : HudTextType.CoopDamage));
				}
				else
				{
					hudTextType = (isCritical == true ? HudTextType.Critical : HudTextType.Damage);
				}
			}
			else if (damageType == DamageType.Dot)
			{
				hudTextType = HudTextType.ReportDebuff;
			}
            else if (damageType == DamageType.DamageOnDeepwaterTile)
            {
                hudTextType = HudTextType.ReportDebuff;
            }
            
			GUIManager.instance.uiGameGUI.ShowHUDTextForStat(owner, damageSum, effectString, hudTextType, true);
		}

		// State reactions are skipped while the owner is in an attack state.
		if (!GameRule.IsAttackState(owner))
		{
			if (IsDead())
			{
				// The first lethal hit pushes a dying state. Instant damage or a lord skill pushes
				// DeferredDyingState; otherwise MoribundState is pushed unless a dying state
				// already exists.
				if(!isDeathSentenced)
				{
					GameRule.instance.actualTurnChangingDelay = 0.2f;

					if (GameRule.IsInstantDamage(damageType) || isLordSkill)
						owner.states.PushAsNextWithoutSameState<DeferredDyingState>();
					else if (!GameRule.HasDyingState(owner))
						owner.states.PushAsNextAttackStateWithoutSameState<MoribundState>(null, isCritical, damageType);

					isDeathSentenced = true;
				}
				else
				{
					// Once death is sentenced, further hits reset the top state instead of pushing
					// another.
					GameState moribundState = owner.states.TopState();
					if(moribundState != null)
					{
						moribundState.Reset();
					}
				}
			}
			else if (GameRule.IsInstantDamage(damageType))
			{
				// Instant damage on a survivor plays the dot damage state, and other damage plays
				// the hit state unless the owner is already dying.
				owner.states.PushAsNextWithoutSameState<DotDamageState>(null, damageType);

			}
			else if (!GameRule.IsDyingState(owner))
			{
				owner.states.PushAsNextWithoutSameState<DamageState>(null, isCritical, damageType);
			}
		}

		if (!GameCamera.instance.isSkillZooming)
		{
			// Critical hits use rumble type 2, others 0.
			int rumbleType = isCritical ? 2 : 0;
			GameCamera.instance.ShakeCamera(rumbleType, float.MaxValue);
		}

		PlayerWasDamagedHeavyDamage(damageSum);

		// The caster's GuildScoreBonus raises the guild score only. For example, 1000 with 0.2
		// gives 1200.
		int guildScore = damageSum;

		if (null != caster && false == caster.DropOut)
		{
			float guildScoreBonus = caster.effects.GetSumOfAllTakableEffectValues(SkillEffectType.GuildScoreBonus, StatusEffectContainerType.All);
			if (0f < guildScoreBonus)
			{
				guildScore += (int)(guildScore * guildScoreBonus);
			}
		}

		owner.DamageScoreEvent(guildScore);

		// The world boss score uses the raw damage, without the guild bonus.
		int bossDamageScore = damageSum;
		owner.WorldBossRaidDamageScoreEvent(bossDamageScore);
	}
	
	/// <summary>
	/// For Player owners, a hit of at least 30 percent of maxHp vibrates the device and plays the
	/// heavy-damage effect. For example, with maxHp 1000, hits of 300 or more qualify.
	/// </summary>
	void PlayerWasDamagedHeavyDamage(int damage)
	{
		if (owner is Player)
		{
			if (damage >= (maxHp * 0.3f))
			{
                GameRule.instance.Vibrate();
				EffectManager.PlayHeavyDamageEffect();
			}
		}
	}

	/// <summary>
	/// Deals a status effect's power as damage by recording a damage entry and running it through
	/// TakeCastenSkill. Potentials, caps and reductions therefore apply, as they do for skills.
	/// </summary>
	public void DamagedByStatusEffectInvoke(StatusEffect statusEffect, GameLogObject log = null)
	{
		if (statusEffect == null)
			return;

		// With a log, the starting value is written into it. Without one, a fresh log is created
		// so the writes below have a target.
		float finalCastDamage = statusEffect.statusEffectPower;

		if (log != null)
			log.LogAppend("[FinalCastDamage] {0}(SkillEffect:DamagedByStatusEffectInvoke) ", finalCastDamage);
		else
			log = new GameLogObject();

		log.LogAppend("Raw Damage : " + finalCastDamage);

		Skill invokeSkill = new Skill(statusEffect.caster, statusEffect.data, -1, SkillFromType.Character);
		if (invokeSkill != null)
		{
			// The entry is added first because TakeCastenSkill looks up the caster's entry with
			// remaining power.
			tsi.Add(statusEffect.caster, 0, SkillEffectType.Damage, Mathf.FloorToInt(finalCastDamage), false, 0, statusEffect.statusEffectData.effectString, 0);
			TakeCastenSkill(statusEffect.caster, invokeSkill, statusEffect.statusEffectData, 0, false, false, false, SkillAttackType.Passive, log);
		}
		else
		{
			StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
                                                        GameStage.instance.currentTurnNo,
                                                        statusEffect.caster,
                                                        StatChangeCauseKind.StatusEffect,
														Mathf.FloorToInt(finalCastDamage),
                                                        statusEffect.skillId, statusEffect.statusEffectId);
			Damaged(finalCastDamage, DamageType.Normal, damagedCause, statusEffect.statusEffectData.effectString, false, 0, true, false, false, false, true, statusEffect.caster);
		}
	}
	
	/// <summary>
	/// Deals one damage-over-time tick. HPRateRecoveryFromDot potentials convert part of it into a
	/// shown heal by lowering the damage.
	/// </summary>
	public void DotDamaged(StatusEffect statusEffect, GameLogObject log = null)
	{
		if (statusEffect == null) return;

		float finalCastDamage = statusEffect.statusEffectPower;
		if (log != null)
			log.LogAppend("[FinalCastDamage] {0}(SkillEffect:DotDamage) ", finalCastDamage);

		float healValue = owner.data.GetPotentialValue(PotentialType.HPRateRecoveryFromDot);
		float healValueFromEquipment = owner.data.GetEquipmentPotentialValue(PotentialType.HPRateRecoveryFromDot);
		if (healValue > 0f || healValueFromEquipment > 0f)
		{
			// The recovered part is capped at the whole tick. For example, 200 damage with rates
			// 0.1 + 0.05 recovers 30 and deals 170.
			float damageRecovery = Mathf.Min(finalCastDamage * (healValue + healValueFromEquipment), finalCastDamage);
			if (log != null)
				log.LogAppend("- ({0}(SkillEffect:DotDamage) * ({1}(Pt:HPRateRecoveryFromDot) + {2}(EquipPt:HPRateRecoveryFromDot))) ",
					finalCastDamage, healValue, healValueFromEquipment);
			finalCastDamage -= damageRecovery;
            // The recovery appears only as heal text. HP itself is never raised here; only the
            // damage shrinks.
            GUIManager.instance.uiGameGUI.ShowHUDTextForStat(owner, Mathf.FloorToInt(damageRecovery), (-1).ToString(), HudTextType.Heal, true);
		}
		if(log != null)
			log.Log("= {0}(finalCastDamage)", finalCastDamage);
		{
			StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
                                                        GameStage.instance.currentTurnNo,
                                                        statusEffect.caster,
                                                        StatChangeCauseKind.StatusEffect,
														Mathf.FloorToInt(finalCastDamage),
                                                        statusEffect.skillId, statusEffect.statusEffectId);
			// The tick is never critical, and statusEffect.caster is passed in the caster slot so
			// the guild score bonus can apply.
			Damaged(finalCastDamage, DamageType.Dot, damagedCause, statusEffect.statusEffectData.effectString, false, 0, true, false, false, false, true, statusEffect.caster);
		}
    }

	/// <summary>
	/// Poison sized from maxHp, routed through TakeCastenSkill like any skill damage. For example,
	/// 2000 * 0.05 = 100.
	/// </summary>
	public void PoisonDamagedByMaxHP(StatusEffect statusEffect, GameLogObject log = null)
	{
		if (statusEffect == null) return;
		
		// The effect value is taken at the status effect's level.
		float finalEffectValue = statusEffect.statusEffectData.finalEffectValue(statusEffect.level);
		float finalCastDamage = owner.stats.maxHp * finalEffectValue;
			
		if (log == null)
			log = new GameLogObject();

		log.LogAppend("[SkillEffect:PoisonByMaxHP] Raw Damage : " + finalCastDamage);
		
		Skill invokeSkill = new Skill(statusEffect.caster, statusEffect.data, -1, SkillFromType.Character);
		if (invokeSkill != null)
		{
			tsi.Add(statusEffect.caster, 0, SkillEffectType.Damage, Mathf.FloorToInt(finalCastDamage), false, 0, statusEffect.statusEffectData.effectString, 0);
			TakeCastenSkill(statusEffect.caster, invokeSkill, statusEffect.statusEffectData, 0, false, false, false, SkillAttackType.Passive, log);
		}
		else
		{
			log.LogAppend("[FinalCastDamage] [FFDE00]{0}(SkillEffect:PoisonByMaxHP) * {1}(finalEffectValue) = {2}(finalCastDamage)[FFFFFF]",
				owner.stats.maxHp, finalEffectValue, finalCastDamage);
			
			StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
                                                        GameStage.instance.currentTurnNo,
                                                        statusEffect.caster,
                                                        StatChangeCauseKind.StatusEffect,
														Mathf.FloorToInt(finalCastDamage),
                                                        statusEffect.skillId, statusEffect.statusEffectId);
			Damaged(finalCastDamage, DamageType.Dot, damagedCause, statusEffect.statusEffectData.effectString, statusEffect.caster, 0, true);
		}
	}
	
	/// <summary>
	/// Same flow as PoisonDamagedByMaxHP, but sized from current HP, so damage shrinks as HP falls.
	/// </summary>
	public void PoisonDamagedByCurHP(StatusEffect statusEffect, GameLogObject log = null)
	{
		if (statusEffect == null) return;
		
		float finalEffectValue = statusEffect.statusEffectData.finalEffectValue(statusEffect.level);
		float finalCastDamage = owner.stats.hp * finalEffectValue;
			
		if (log == null)
			log = new GameLogObject();

		log.LogAppend("[SkillEffect:PoisonByCurHP] Raw Damage : " + finalCastDamage);
		
		Skill invokeSkill = new Skill(statusEffect.caster, statusEffect.data, -1, SkillFromType.Character);
		if (invokeSkill != null)
		{
			tsi.Add(statusEffect.caster, 0, SkillEffectType.Damage, Mathf.FloorToInt(finalCastDamage), false, 0, statusEffect.statusEffectData.effectString, 0);
			TakeCastenSkill(statusEffect.caster, invokeSkill, statusEffect.statusEffectData, 0, false, false, false, SkillAttackType.Passive, log);
		}
		else
		{
			log.LogAppend("[FinalCastDamage] [FFDE00]{0}(SkillEffect:PoisonByCurHP) * {1}(finalEffectValue) = {2}(finalCastDamage)[FFFFFF]",
				owner.stats.hp, finalEffectValue, finalCastDamage);
			
			StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
                                                        GameStage.instance.currentTurnNo,
                                                        statusEffect.caster,
                                                        StatChangeCauseKind.StatusEffect,
														Mathf.FloorToInt(finalCastDamage),
                                                        statusEffect.skillId, statusEffect.statusEffectId);
			Damaged(finalCastDamage, DamageType.Dot, damagedCause, statusEffect.statusEffectData.effectString, statusEffect.caster);
		}
	}

	//치명상 스킬포인터 페털 데미지
	public void FatalInjuryDamage(StatusEffect statusEffect, int MovedRange, GameLogObject log = null)
	{
		// Damage scales with whole multiples of the precondition value moved. Integer division
		// drops the remainder, so moving 7 with a precondition of 3 gives twice the power, and
		// moving 2 gives 0 and no damage.
		if (statusEffect == null) return;
		
		float finalCastDamage = statusEffect.statusEffectPower * (MovedRange / (int)statusEffect.statusEffectData.preconValue);
		if (log == null)
			log = new GameLogObject();

		log.LogAppend("[FinalCastDamage] {0}(SkillEffect:FatalInjuryDamage) ", finalCastDamage);

		if (finalCastDamage > 0)
		{
			if (log == null)
				log = new GameLogObject();

			log.LogAppend("[SkillEffect:FatalInjuryDamage] Raw Damage : " + finalCastDamage);
		
			Skill invokeSkill = new Skill(statusEffect.caster, statusEffect.data, -1, SkillFromType.Character);
			if (invokeSkill != null)
			{
				tsi.Add(statusEffect.caster, 0, SkillEffectType.Damage, Mathf.FloorToInt(finalCastDamage), false, 0, statusEffect.statusEffectData.effectString, 0);
				TakeCastenSkill(statusEffect.caster, invokeSkill, statusEffect.statusEffectData, 0, false, false, false, SkillAttackType.Passive, log);
			}
			else
			{				
				StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
                                                            GameStage.instance.currentTurnNo,
                                                            statusEffect.caster,
                                                            StatChangeCauseKind.StatusEffect,
															Mathf.FloorToInt(finalCastDamage),
                                                            statusEffect.skillId, statusEffect.statusEffectId);
				Damaged(finalCastDamage, DamageType.Normal, damagedCause, statusEffect.statusEffectData.effectString, statusEffect.caster, 0, true);
			}
		}
	}

	//오버로드 지속 대미지
	public void OverloadDamage(StatusEffect statusEffect, GameLogObject log = null)
	{
		// Damage is LastUsedMp times the effect power, truncated to an int. Nothing is dealt when
		// that is 0 or less.
		if (statusEffect == null) return;

		float finalCastDamage = (int)(LastUsedMp * statusEffect.statusEffectPower);
		if (log == null)
			log = new GameLogObject();

		log.LogAppend("[FinalCastDamage] {0}(SkillEffect:OverloadDamageValue) ", finalCastDamage);

		if(finalCastDamage > 0)
		{
			if (log == null)
				log = new GameLogObject();

			log.LogAppend("[SkillEffect:OverloadDamageValue] Raw Damage : " + finalCastDamage);

			//상태이상 이펙트로 새로운 스킬생성 처리, 기존 버림.
			Skill invokeSkill = new Skill(statusEffect.caster, statusEffect.data, -1, SkillFromType.Character);
			if (invokeSkill != null)
			{
				tsi.Add(statusEffect.caster, 0, SkillEffectType.Damage, Mathf.FloorToInt(finalCastDamage), false, 0, statusEffect.statusEffectData.effectString, 0);
				TakeCastenSkill(statusEffect.caster, invokeSkill, statusEffect.statusEffectData, 0, false, false, false, SkillAttackType.Passive, log);
			}
			else
			{
				StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
															GameStage.instance.currentTurnNo,
															statusEffect.caster,
															StatChangeCauseKind.StatusEffect,
															Mathf.FloorToInt(finalCastDamage),
															statusEffect.skillId, statusEffect.statusEffectId);
				Damaged(finalCastDamage, DamageType.Normal, damagedCause, statusEffect.statusEffectData.effectString, statusEffect.caster, 0, true);
			}
		}
	}

	//도사기 지속 대미지
	public void DivisionDamage(StatusEffect statusEffect, GameLogObject log = null)
	{
		// Applies a status effect's power directly through Damaged, without the TakeCastenSkill
		// adjustments. Only positive power deals damage.
		if (statusEffect == null)
			return;

		float finalCastDamage = statusEffect.statusEffectPower;
		if (log != null)
			log.Log("[FinalCastDamage] {0}(SkillEffect:DivisionDamage_Debuff) ", finalCastDamage);

		if(finalCastDamage > 0)
		{
			StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
				GameStage.instance.currentTurnNo,
				statusEffect.caster,
				StatChangeCauseKind.StatusEffect,
				Mathf.FloorToInt(finalCastDamage),
				statusEffect.skillId, statusEffect.statusEffectId);
			Damaged(finalCastDamage, DamageType.Normal, damagedCause, statusEffect.statusEffectData.effectString, false, 0, true, false, false, false, true, statusEffect.caster);
		}
	}

	/// <summary>
	/// Lord skill damage has no caster in its cause. The isLordSkill flag sends a lethal hit
	/// straight to DeferredDyingState.
	/// </summary>
	public void DamagedByLord(int lordSkillId, float hitDamage, string effectString)
	{
		hitDamage = CalcDamagebyLord(owner, hitDamage);
		
		StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
                    GameStage.instance.currentTurnNo,
                    null,
                    StatChangeCauseKind.TakeLordSkill,
					Mathf.FloorToInt(hitDamage),
					lordSkillId, 0);
		Damaged(hitDamage, DamageType.Normal, damagedCause, effectString, false, 0, true, false, false, true, true);
	}

    /// <summary>
    /// Returns the damage unchanged.
    /// </summary>
    public static float CalcDamagebyLord(Character target, float hitDamage)
    {
        return hitDamage;
    }

    /// <summary>
    /// Terrain damage. The moving type gives both the damage type, through Converter, and the HUD
    /// text from the string table. Deep water and dot damage types are shown as debuff reports.
    /// </summary>
    public void DamagedWithMovingType(MovingType movingType, float hitDamage)
    {
		StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
                    GameStage.instance.currentTurnNo,
                    null,
                    StatChangeCauseKind.MovingTypeOnTile,
					Mathf.FloorToInt(hitDamage),
					(int)movingType, 0);

        Damaged(hitDamage, Converter.ToDamageType(movingType), damagedCause, StringTableManager.GetString(movingType, MovingTypeStringType.Normal), false, 0, true, false);
    }

	/// <summary>
	/// Adds floored healing to HP and returns the floored amount asked for, not the amount gained.
	/// For example, hp 950 of 1000 healed by 100 ends at 1000 but returns 100. Dead owners get 0.
	/// </summary>
	public int Healed(float healingHp, StatChangeSet.Change.Cause healedCause, string effectString = null, bool isCritical = false, int frameNo = 0)
	{
		if (IsDead()) return 0;

		int healingValue = Mathf.FloorToInt(healingHp);

		// The cause is set before the hp write so the setter's commit is tagged with it.
		hpChangeSet.SetLastChangeCause(healedCause);

		hp = hp + healingValue;

		// HUD text appears only with a non-empty effect string, which lets StartTurn show one
		// total instead.
		if (!string.IsNullOrEmpty(effectString))
        {
			GUIManager.instance.uiGameGUI.ShowHUDTextForStat(owner, healingValue, effectString, HudTextType.Heal, true);
        }

		return healingValue;
	}
	
	/// <summary>
	/// Heals the owner by the floored drain amount when the owner is alive and the target is
	/// present and in play. The target's HP is not touched here.
	/// </summary>
	public void DrainHp(Character target, float drainingHp, StatChangeSet.Change.Cause healedCause, string effectString)
	{
		if (IsDead()) return;
		if (target == null) return;
		if (target.DropOut) return;
		
		int damage = Mathf.FloorToInt(drainingHp);
		
		hpChangeSet.SetLastChangeCause(healedCause);
		hp = hp + damage;

		GUIManager.instance.uiGameGUI.ShowHUDTextForStat(owner, damage, effectString, HudTextType.Heal, true);
	}

	/// <summary>
	/// Passes the reflected damage through GameRule.AdjustReflectionDamage, floors it, and applies
	/// it as normal damage.
	/// </summary>
	public void DamagedByReflection(Character host, float reflectingDamage, StatChangeSet.Change.Cause damagedCause, string effectString)
	{
		EffectPowerInfo effectPowerInfo = new EffectPowerInfo();
		effectPowerInfo.finalPower = reflectingDamage;
		effectPowerInfo = GameRule.AdjustReflectionDamage(effectPowerInfo, owner);
		int damage = Mathf.FloorToInt(effectPowerInfo.finalPower);

		// The cause's param is overwritten with the adjusted amount so the HP record matches what
		// was dealt.
		damagedCause.param = damage;

		Damaged(damage, DamageType.Normal, damagedCause, effectString, false, 0, true, false, false, false, true);
	}

	/// <summary>
	/// Adds floored mana through the clamping mp setter. Negative amounts lower MP, which
	/// RefreshMaxMpBySeal relies on. Flooring rounds negatives down, so -2.5 becomes -3.
	/// </summary>
	public void RecoverMana(float recoveringMp, string effectString = null, bool isCritical = false, int frameNo = 0)
	{
		if (IsDead())	return;

		int value = Mathf.FloorToInt(recoveringMp);
		mp += value;

		if (!string.IsNullOrEmpty(effectString))
        {
			GUIManager.instance.uiGameGUI.ShowHUDTextForStat(owner, value, effectString, HudTextType.RecoverMana, true);
        }
	}

	/// <summary>
	/// Removes at most the current MP and returns the floored amount removed. There is no death
	/// check, unlike RecoverMana.
	/// </summary>
	public int LoseMana(float losingMp, string effectString = null, bool isCritical = false, int frameNo = 0)
	{
		if (losingMp > mp)
			losingMp = mp;

		int value = Mathf.FloorToInt(losingMp);
		mp -= value;

		if (!string.IsNullOrEmpty(effectString))
        {
			GUIManager.instance.uiGameGUI.ShowHUDTextForStat(owner, value, effectString, HudTextType.LoseMana, true);
        }
		return value;
	}

	/// <summary>
	/// Shows the effect's name followed by the immune text, styled as a dodge.
	/// </summary>
	public void Immune(SkillEffectType skillEffectType)
	{
		string value = String.Format("{0} {1} ", StringTableManager.GetString(skillEffectType), StringTableManager.GetString(UIText.CommonEmmune));

		GUIManager.instance.uiGameGUI.ShowHUDTextForEffectPhysical(owner, value, HudTextType.Dodge, false);
	}

	/// <summary>
	/// Shows ignore text styled as a dodge and plays the ignore effect on the owner.
	/// </summary>
	public void Ignore()
	{
		GUIManager.instance.uiGameGUI.ShowHUDTextForEffectPhysical(owner,
                                                        StringTableManager.GetString(EffectStringVFXType.Ignore),
                                                        HudTextType.Dodge, true);
        EffectManager.PlayEffect(EffectId.IgnoreDamage, owner.gameObject);
    }

	/// <summary>
	/// Shows dodge text. The dodge animation toward the caster plays only outside coop.
	/// </summary>
	public void Dodge(Character caster, bool isCoopPlay)
	{
		GUIManager.instance.uiGameGUI.ShowHUDTextForEffectPhysical(owner,
                                                        StringTableManager.GetString(EffectStringVFXType.Dodge),
                                                        HudTextType.Dodge, true);
		if (isCoopPlay == false)
        owner.PlayDodge(caster);
	}

	/// <summary>
	/// Recomputes max HP after an effect changes it. A rise heals by the difference. A drop heals
	/// 0, which still writes HP so the setter clamps it to the new max.
	/// </summary>
	public void RefreshMaxHpBySkill(StatusEffect statusEffect)
	{
		int curMaxHp = maxHp;
		maxHp = CalculateMaxHp();
		if (maxHp == curMaxHp) return;
		// For example, 1000 rising to 1200 with hp 800 heals 200. A drop from 1000 to 800 with hp
		// 900 heals 0 and HP is clamped to 800.
		int value = Mathf.Max(maxHp - curMaxHp, 0);

		StatChangeSet.Change.Cause healedCause = StatChangeSet.CreateChangeCause(
                                                        GameStage.instance.currentTurnNo,
                                                        statusEffect.caster,
                                                        StatChangeCauseKind.StatusEffect,
														value,
                                                        statusEffect.skillId, statusEffect.statusEffectId);
		Healed(value, healedCause);
	}

	/// <summary>
	/// Recomputes max HP while keeping the HP fraction. For example, 500 of 1000 becomes 800 of
	/// 1600 through a heal, or 300 of 600 through damage.
	/// </summary>
	public void RefreshMaxHpBySeal(StatusEffect statusEffect)
	{
		int curMaxHp = maxHp;
		// The fraction is clamped to the range 0 to 1 before max HP changes.
		float hpPercnetage = Mathf.Clamp01((float)hp / curMaxHp);
		maxHp = CalculateMaxHp();
		if (maxHp == curMaxHp) return;

		int hpWillBe = (int)(maxHp * hpPercnetage);
		// Gains go through Healed and losses through Damaged, each with its own cause, so
		// hpChangeSet records the direction.
		if (hp < hpWillBe)
		{
			int value = Mathf.Max(hpWillBe - hp, 0);
			StatChangeSet.Change.Cause healedCause = StatChangeSet.CreateChangeCause(
                                                        GameStage.instance.currentTurnNo,
                                                        statusEffect.caster,
                                                        StatChangeCauseKind.StatusEffect,
														value,
                                                        statusEffect.skillId, statusEffect.statusEffectId);
			Healed(value, healedCause);
		}
		else if (hp > hpWillBe )
		{
			int value = Mathf.Max(hp - hpWillBe, 0);
			StatChangeSet.Change.Cause damagedCause = StatChangeSet.CreateChangeCause(
                                                        GameStage.instance.currentTurnNo,
                                                        statusEffect.caster,
                                                        StatChangeCauseKind.TakeCastenSkill,
														value,
                                                        statusEffect.skillId, statusEffect.statusEffectId);
			// The loss uses full Damaged handling, so the HUD, state and score reactions run.
			Damaged(value, DamageType.Normal, damagedCause, statusEffect.effectString, false, 0, true, false, false, false, true);
		}
	}

	/// <summary>
	/// Keeps the MP fraction across a max MP change. The difference may be negative, in which case
	/// RecoverMana lowers MP. For example, 60 of 100 going to a max of 50 gives 30, a change of
	/// -30.
	/// </summary>
	public void RefreshMaxMpBySeal(StatusEffect statusEffect)
	{
		int curMaxMp = maxMp;
		float mpPercentage = Mathf.Clamp01((float)mp / (float)curMaxMp);
		maxMp = CalculateMaxMp();
		if (maxMp == curMaxMp) return;
		
		int mpWillBe = (int)(maxMp * mpPercentage);
		int value = mpWillBe - mp;
		RecoverMana(value);
	}

	/// <summary>
	/// Recomputes max MP and restores any increase. A decrease restores 0, and the next mp write
	/// clamps to the new max.
	/// </summary>
	public void RefreshMaxMpBySkill(StatusEffect statusEffect)
	{
		int curMaxMp = maxMp;
		maxMp = CalculateMaxMp();
		if (maxMp == curMaxMp) return;
		int value = Mathf.Max(maxMp - curMaxMp, 0);
		
		RecoverMana(value);
	}

	/// <summary>
	/// Completes a revive reserved by Damaged. It heals maxHp times the largest Revive rate, then
	/// strips every buff and debuff and the passive SaveFromDeath effect. It returns false when no
	/// revive was reserved.
	/// </summary>
	public bool ProcessRevive()
	{
		if (!isReviveReserved) return false;
		
		isReviveReserved = false;
		
		float hpRate = owner.effects.GetMaxOfAllTakableEffectValues(SkillEffectType.Revive, StatusEffectContainerType.All);
		// The heal is skipped when the largest Revive value comes back as negative infinity.
		if (!Single.IsNegativeInfinity(hpRate))
		{
			float healingValue = owner.stats.maxHp * hpRate;
			StatChangeSet.Change.Cause reviveCause = StatChangeSet.CreateChangeCause(
				GameStage.instance.currentTurnNo,
				owner,
				StatChangeCauseKind.Reraise,
				Mathf.FloorToInt(healingValue), 0, 0);
			Healed(healingValue, reviveCause);
		}
		
		// The effects are removed after healing, whether or not a Revive rate was found.
		owner.effects.RemoveAllEffects(StatusEffectContainerType.BuffAndDebuff);
        owner.effects.RemoveEffectWithSkillEffectType(SkillEffectType.SaveFromDeath, StatusEffectContainerType.Passive);
        return true;
	}
	#endregion

	#region Helpers

	/// <summary>
	/// Copies the event to a local before checking and invoking it, so the null check and the call
	/// see the same handler list.
	/// </summary>
	void CallEventStat(StatUpdateFlag flag)
	{
		DelegateUpdateStat tempEvent = OnUpdateStat;
		if (tempEvent != null)
			tempEvent(flag, owner);
    }
	    
    /// <summary>
    /// The same max HP formula as the static CalculateMaxHp, without logging, without bonus effects
    /// and without the stage multiplier. StartGame uses it as hpChangeSet's initial value.
    /// </summary>
    public static int CalculateHpInitValue(ICharDataContainer dataContainer, StatusEffectContainer statusEffects)
    {
        float baseMaxHPAtLevel = GetBaseMaxHPAtLevel(dataContainer);
        float maxHPBonusConstant = GetMaxHPBonusConstant(dataContainer, statusEffects);
        float maxHPBonusRate = GetMaxHPBonusRate(dataContainer, statusEffects);
        int interMaxHP = Mathf.FloorToInt((baseMaxHPAtLevel + maxHPBonusConstant) * maxHPBonusRate);

        int hpBonusConstant = 0;
        hpBonusConstant += dataContainer.hpConstUpFromMP;
        int hpConstUpFromMPByEquip = 0;
        for (int i = 0; i < 15; i++)
        {
            InventoryEquipmentData invenEquipmentData = dataContainer.GetEquipment(i);
            if (invenEquipmentData == null) continue;

            hpConstUpFromMPByEquip += (int)invenEquipmentData.hpConstUpFromMP;
        }

        for (int i = 0; i < 3; i++)
        {
            InventoryRuneData runeData = dataContainer.GetRune(i);
            if (runeData == null)
                continue;

            hpConstUpFromMPByEquip += (int)runeData.hpConstUpFromMP;
        }

        if (hpConstUpFromMPByEquip > 0)
        {
            hpBonusConstant += hpConstUpFromMPByEquip;
        }

        // The extra constants are added after the flooring, as in CalculateMaxHp, before the
        // player buff event is applied.
        int resultMaxHP = interMaxHP + hpBonusConstant;
        resultMaxHP = GetBuffSystem(resultMaxHP, StatBuffType.HP, dataContainer);

		return resultMaxHP;		
	}
    #endregion
}
