/*
 * Models one lord mastery: table values copied in by Init, a server index and level set by
 * SetActiveMasteryInfo, and per-type effects supplied by subclasses. Passive subclasses override
 * ApplyLordPassiveSkill, which runs after every level change, to write masteryLevel ×
 * masteryFactor into a field of the owning lord's LordMasteryPower. They assign rather than add,
 * so each field always reflects its mastery's current level. Active subclasses instead compute a
 * value into a LordActiveSkill when ApplyLordActiveSkill is called. lordData must be set before
 * the level changes, because passive effects go through it.
 */
using UnityEngine;


//패시브
public class LordMastery
{
    /// <summary>
    /// Starts as the table id from Init and is overwritten with the converted server mastery_code
    /// by SetActiveMasteryInfo; GetMastery matches on masteryData.lmasteryId instead.
    /// </summary>
    public int lmasteryId
    {
        get;
        set;
    }
    /// <summary>
    /// Server row index taken from mastery_idx; set back to 0 by Initialize.
    /// </summary>
    public int DBIndex {
        get;
        set;
    }
	public int masteryLevel {
		get;
		set;
	}

    public int masteryidRequire {
        get;
        set;
    }

    protected byte _lordUsepoint;
    public byte lordpointUse {
        get {
            return _lordUsepoint;
        }
        set {
            _lordUsepoint = value;
        }
    }

    protected string _systemName;
    public string name {
        get {
            return _systemName;
        }
        set {
            _systemName = value;
        }
    }

    protected byte _MaxMasteryCount;
    public byte maxNo {
        get {
            return _MaxMasteryCount;
        }
        set {
            _MaxMasteryCount = value;
        }
    }

    protected byte _column;
    public byte columnNo {
        get {
            return _column;
        }
        set {
            _column = value;
        }
    }

    public byte rowNo {
		get;
		set;
	}

    protected float _masteryfactor;
    public float masteryFactor {
        get {
            return _masteryfactor;
        }
        set {
            _masteryfactor = value;
        }
    }

    /// <summary>
    /// Table row given to Init. iconString and the equipment and rune discount effects read from
    /// it, so iconString throws if Init was never called.
    /// </summary>
    public MasteryData masteryData;

    public string iconString {
		get {
            return masteryData.iconString;
        }
    }

    LordData _lordData;
    public LordData lordData {
        get {
            return _lordData;
        }
        set {
            _lordData = value;
        }
    }

    /// <summary>
    /// Copies table values only. It does not touch masteryLevel or apply any effect, so a fresh
    /// mastery contributes nothing until SetActiveMasteryInfo or Initialize runs.
    /// </summary>
    public void Init(MasteryData data)
    {
        masteryData = data;
        lmasteryId = data.lmasteryId;
        masteryFactor = data.masteryFactor;
        masteryidRequire = data.masteryidRequire;
        lordpointUse = data.lordpointUse;
        name = data.name;
        maxNo = data.maxNo;
        columnNo = data.columnNo;
        rowNo = data.rowNo;

    }

    /// <summary>
    /// Takes index, id and current grade from the server record, then re-applies the passive effect
    /// with the new level.
    /// </summary>
    public void SetActiveMasteryInfo(MasteryInfo masteryInfo)
    {
        DBIndex = masteryInfo.mastery_idx;
        lmasteryId = DataFunc.ConvertHexU32(masteryInfo.mastery_code);
        masteryLevel = masteryInfo.now_grade_cnt;
        
        ApplyLordPassiveSkill();
    }

    /// <summary>
    /// Used by ResetMastery: at level 0 every passive product is 0, so re-applying clears this
    /// mastery's bonus field.
    /// </summary>
    public void Initialize()
    {
        masteryLevel = 0;
        DBIndex = 0;

        ApplyLordPassiveSkill();
    }

    /// <summary>
    /// Base no-op; LordMasteryPower.PostInflunceMastery calls it on each passive mastery above
    /// level 0, passing the active mastery.
    /// </summary>
    public virtual void PostInflunce(LordMastery lordMastery)
    {

    }

    /// <summary>
    /// Base does nothing; the four active subclasses below set lordActiveSkill.resultSkillValue.
    /// </summary>
    public virtual void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill)
    {

    }

    /// <summary>
    /// Base does nothing, so masteries from CreateLordMastery's default branch, and the subclasses
    /// with empty overrides, add no bonus.
    /// </summary>
    virtual protected void ApplyLordPassiveSkill()
    {

    }

    /// <summary>
    /// Shows an OK message box with the value, level and factor when the value is zero or at most
    /// 0.1. It only reports, and the caller still uses the value. For example, level 2 with factor
    /// -0.5 gives 1 + (-1) = 0 and triggers it.
    /// </summary>
    protected void ErrorCheckValue(float value, int level, float factor)
    {
        if (UtilFunc.IsEqualFloat(value, 0) || value <= 0.1f)
        {
            string message = string.Format("Error - LordSkill data\n result = {0}  materyLevel = {1} factor = {2}", value, level, factor);

            MessageBoxData messageBoxData = new MessageBoxData();
        messageBoxData.SetMessageBoxData(message, null, MessageBoxShowType.OK, null, null);
            MessageBoxManager.instance.RequestOpen(ref messageBoxData);
        }
    }
}

// 액티브
public class LordMasteryMeteo : LordMastery
{
    override public void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill)
    {
        base.ApplyLordActiveSkill(lordActiveSkill);
        // data % 
        float value = 1f + masteryLevel * masteryFactor;
        ErrorCheckValue(value, masteryLevel, masteryFactor);

        lordActiveSkill.resultSkillValue = value;
    }
}

// 액티브
public class LordMasteryHeal : LordMastery
{
    override public void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill)
    {
        base.ApplyLordActiveSkill(lordActiveSkill);
        // data %
        float value = 1f + masteryLevel * masteryFactor;
        ErrorCheckValue(value, masteryLevel, masteryFactor);

        lordActiveSkill.resultSkillValue = value;
    }
}

// 액티브
public class LordMasteryRaiseMorale : LordMastery
{
    override public void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill)
    {
        base.ApplyLordActiveSkill(lordActiveSkill);
        // data %
        lordActiveSkill.resultSkillValue = masteryLevel * masteryFactor;
    }

    
}

// 액티브
public class LordMasteryBlessing : LordMastery
{
    override public void ApplyLordActiveSkill(LordActiveSkill lordActiveSkill)
    {
        base.ApplyLordActiveSkill(lordActiveSkill);
        // data %
       lordActiveSkill.resultSkillValue = masteryLevel * masteryFactor;

    }
}

// 패시브
public class LordMasteryRiseOffenceRate : LordMastery
{
    override protected void ApplyLordPassiveSkill() 
    {
        // Assignment, not accumulation: level 3 with factor 0.05 stores 0.15, and a reset stores
        // 0.
        lordData.lordMasteryPower.apMasteryBonus = masteryLevel * masteryFactor;
    }
}

// 패시브
public class LordMasteryRiseDeffenceRate : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.drMasteryBonus = masteryLevel * masteryFactor;
    }
}

// 패시브
public class LordMasteryRiseHPRate : LordMastery
{
    override protected void ApplyLordPassiveSkill() 
    {
        lordData.lordMasteryPower.hpMasteryBonus = masteryLevel * masteryFactor;

    }
}

// 패시브
public class LordMasteryRiseCriticalRate : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.crMasteryBonus = masteryLevel * masteryFactor;

    }
}

// 패시브
public class LordMasteryComradeShip : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.coOpGradeAttackLordBonus = masteryLevel * masteryFactor;
    }
}

// 패시브
public class LordMasterySpecializationScissor : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.scissorBonus = masteryLevel * masteryFactor;
    }
}

// 패시브
public class LordMasterySpecializationRock : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.rockBonus = masteryLevel * masteryFactor;
    }
}

// 패시브
public class LordMasterySpecializationPaper : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.paperBonus = masteryLevel * masteryFactor;

    }
}

// 패시브
public class LordMasteryGreed : LordMastery
{
     override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.rewardGoldRate = masteryLevel * masteryFactor;

    }
}

// 패시브
public class LordMasteryLeaderShip : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.rewardCreatureEXPRate = masteryLevel * masteryFactor;
    }
}

// 패시브
public class LordMasteryWisdom : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.rewardLordEXPRate = masteryLevel * masteryFactor;
    }
}

// 패시브
public class LordMasteryExpertEquipment : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        // Two effects: the success rate scales with masteryFactor, and the gold reduction scales
        // with the table's masteryDiscountRate, which is skipped when Init never received a table
        // row.
        lordData.lordMasteryPower.successRateUpgradeEquipment = masteryLevel * masteryFactor;
        if(masteryData != null)
            lordData.lordMasteryPower.reduceGoldDecidedUpgradeEquipment = masteryLevel * masteryData.masteryDiscountRate;
    }
}

// 패시브
public class LordMasterySavingGold : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.needGoldReduceRateInComposeCreature = masteryLevel * masteryFactor;
    }
}

// 패시브
public class LordMasterySavingEnerge : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.reduceTimeStaminaRecoveray = masteryLevel * masteryFactor;
    }
}

/// <summary>
/// Empty overrides, so the masteries built for these types write no LordMasteryPower field.
/// </summary>
public class LordMasterySpecialEquipment : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
    }
}

public class LordMasteryResearchPotential : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
    }
}

public class LordMasteryExpertSoldier : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        // masteryFactor is truncated to int before the multiply, e.g. level 3 with factor 1.9
        // gives 3 × 1 = 3.
        lordData.lordMasteryPower.mercenaryExportBonusCount = masteryLevel * (int)masteryFactor;
    }
}

public class LordMasteryExpeditionExpert : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
    }
}

public class LordMasteryForcedMarch : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        // Scaled by 60: level 2 with factor 1.5 stores 180.
        lordData.lordMasteryPower.reduceExpeditionTime = masteryLevel * masteryFactor * 60f;
    }
}

public class LordMasteryInsight : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        lordData.lordMasteryPower.expeditionRewardRateUp = masteryLevel * masteryFactor;
    }
}

public class LordMasteryExpertRune : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
        // Only the rune gold reduction is written, from masteryDiscountRate; without a table row
        // nothing changes.
        if(masteryData != null)
            lordData.lordMasteryPower.reduceGoldDecidedUpgradeRune = masteryLevel * masteryData.masteryDiscountRate;
    }
}

//기술 연구 패시브: 룬 특별 연구 미사용
public class LordMasterySpecialRune : LordMastery
{
    override protected void ApplyLordPassiveSkill()
    {
    }
}
