/*
 * Collects a lord's masteries and the bonus values their passive effects produce. Create builds
 * one LordMastery subclass per non-null MasteryDataManager row, through the id switch in
 * CreateLordMastery, and binds each to the owning LordData. UpdateActiveMastery then applies
 * server records to matching entries, which pushes their level × factor into the properties here.
 * ResetMastery and PostInflunceMastery walk the container by table category. Clear empties the
 * container and zeros every bonus, so Create must run again before any mastery can be found.
 */
using UnityEngine;
using System.Collections.Generic;

public class LordMasteryPower {
    /// <summary>
    /// Owner set by LordData's constructor; Create copies it into each mastery so passive effects
    /// can reach back to this object.
    /// </summary>
    private LordData _lordData;

    private float _lordBounsAP;
    private float _lordBonusDF;
    private float _apMasteryBonus;
    private float _drMasteryBonus;
    private float _hpMasteryBonus;
    private float _crMasteryBonus;
    private float _coOpGradeAttackLordBonus = 0f;
    private float _scissorBonus;
    private float _rockBonus;
    private float _paperBonus;
    private float _rewardGoldRate = 0f;
    private float _rewardCreatureEXPRate = 0f;
    private float _rewardLordEXPRate = 0f;


    // 조합
    // 생어가 조합에 필요한 재화 감소
    private float _needGoldReduceRateInComposeCreature = 0f;

    // 장비 업그레이드 성공률 상승
    private float _successRateUpgradeEquipment = 0f;

    // 장비 업그레이드 골드감소품
    private float _reduceGoldDecidedUpgradeEquipment = 0f;

    // 룬 업그레이드 골드감소품
    private float _reduceGoldDecidedUpgradeRune = 0f;

    // 기력회복
    private float _reduceTimeStaminaRecoveray = 0f;

    //원정
    private float _reduceExpeditionTime = 0;
    private float _expeditionRewardRateUp = 0;
    private int _mercenaryExportBonusCount;
    
    public LordData lordData
    {
        get
        {
            return _lordData;
        }
    }
    /// <summary>
    /// Private, so an instance cannot be made without an owning LordData.
    /// </summary>
    private LordMasteryPower() {
    }
    public LordMasteryPower(LordData lordData) {
        _lordData = lordData;
    }
    // 영웅 기술 리스트
    List<LordMastery> _masteryContainer = new List<LordMastery>();
    public List<LordMastery> masteryContainer {
        get { return _masteryContainer; }
    }


    public float lordBonusAP {
        get { return _lordBounsAP; }
        set { _lordBounsAP = value; }
    }
    public float lordBonusDR {
        get { return _lordBonusDF; }
        set { _lordBonusDF = value; }
    }
    // 공격력 향상
    public float apMasteryBonus {
        get {
            return _apMasteryBonus;
        }
        set {
            _apMasteryBonus = value;
        }
    }
    // 방어력 향상
    public float drMasteryBonus {
        get {
            return _drMasteryBonus;
        }
        set {
            _drMasteryBonus = value;
        }
    }
    //HP 항상
    public float hpMasteryBonus {
        get {
            return _hpMasteryBonus;
        }
        set {
            _hpMasteryBonus = value;
        }
    }
    // 치명타 향상
    public float crMasteryBonus {
        get {
            return _crMasteryBonus;
        }
        set {
            _crMasteryBonus = value;
        }
    }
    // 영웅 - 생물 연계 공격
    public float coOpGradeAttackLordBonus {
        get {
            return _coOpGradeAttackLordBonus; 
        }
        set { 
            _coOpGradeAttackLordBonus = value;
        }
    }
    // scissor 전문
    public float scissorBonus {
        get {
            return _scissorBonus;
        }

        set {
            _scissorBonus = value;
        }
    }
    // rock 전문
    public float rockBonus {
        get {
            return _rockBonus;
        }
        set {
            _rockBonus = value;
        }
    }
    // paper 전문
    public float paperBonus {
        get {
            return _paperBonus;
        }
        set {
            _paperBonus = value;
        }
    }
    public float rewardGoldRate
    {
        get
        {
            return _rewardGoldRate;
        }
        set
        {
            _rewardGoldRate = value;
        }
    }
    public float rewardCreatureEXPRate
    {
        get
        {
            return _rewardCreatureEXPRate;
        }
        set
        {
            _rewardCreatureEXPRate = value;
        }
    }
    public float rewardLordEXPRate
    {
        get
        {
            return _rewardLordEXPRate;
        }
        set
        {
            _rewardLordEXPRate = value;
        }
    }

    public float needGoldReduceRateInComposeCreature
    {
        get
        {
            return _needGoldReduceRateInComposeCreature;
        }
        set
        {
            _needGoldReduceRateInComposeCreature = value;
        }
    }

    public float successRateUpgradeEquipment
    {
        get
        {
            return _successRateUpgradeEquipment;
        }
        set
        {
            _successRateUpgradeEquipment = value;
        }
    }

    /// <summary>
    /// Written from the table's masteryDiscountRate rather than masteryFactor.
    /// </summary>
    public float reduceGoldDecidedUpgradeEquipment
    {
        get
        {
            return _reduceGoldDecidedUpgradeEquipment;
        }
        set
        {
            _reduceGoldDecidedUpgradeEquipment = value;
        }
    }

    public float reduceGoldDecidedUpgradeRune
    {
        get
        {
            return _reduceGoldDecidedUpgradeRune;
        }
        set
        {
            _reduceGoldDecidedUpgradeRune = value;
        }
    }

    public float reduceTimeStaminaRecoveray
    {
        get
        {
            return _reduceTimeStaminaRecoveray;
        }
        set
        {
            _reduceTimeStaminaRecoveray = value;
        }
    }

    /// <summary>
    /// Holds level × factor × 60 from the forced march mastery.
    /// </summary>
    public float reduceExpeditionTime
    {
        get
        {
            return _reduceExpeditionTime;
        }
        set
        {
            _reduceExpeditionTime = value;
        }
    }

    public float expeditionRewardRateUp
    {
        get
        {
            return _expeditionRewardRateUp;
        }
        set
        {
            _expeditionRewardRateUp = value;
        }
    }

    /// <summary>
    /// Whole-number count, written by the soldier mastery with its factor truncated to int.
    /// </summary>
    public int mercenaryExportBonusCount
    {
        get
        {
            return _mercenaryExportBonusCount;
        }
        set
        {
            _mercenaryExportBonusCount = value;
        }
    }

    /// <summary>
    /// Rebuilds from scratch. It clears the list, then for each non-null table row creates the
    /// subclass for its lmasteryId, sets lordData before Init and appends it. Bonus fields are left
    /// as they are. Levels start at 0, and no effect is applied until a mastery's level is set.
    /// </summary>
    public void Create() {
        _masteryContainer.Clear();

        var masteryData = MasteryDataManager.instance;

        for (int i = 0; i < masteryData.data.Length; ++i) {
            MasteryData masteryInfo = masteryData.data[i];
            if (masteryInfo == null) {
                continue;
            }

            // Unknown ids get a plain LordMastery, which still joins the list but has no effect.
            var lordMastery = CreateLordMastery(masteryInfo.lmasteryId);
            lordMastery.lordData = _lordData;
            lordMastery.Init(masteryInfo);
            _masteryContainer.Add(lordMastery);
        }
    }

    /// <summary>
    /// Zeros every bonus, including lordBonusAP and lordBonusDR, and drops all masteries;
    /// LordData.Clear calls this.
    /// </summary>
    public void Clear() {
        _masteryContainer.Clear();
        _lordBounsAP = 0f;
        _lordBonusDF = 0f;
        _apMasteryBonus = 0f;
        _drMasteryBonus = 0f;
        _hpMasteryBonus = 0f;
        _crMasteryBonus = 0f;
        _coOpGradeAttackLordBonus = 0f;
        _scissorBonus = 0f;
        _rockBonus = 0f;
        _paperBonus = 0f;
        _rewardGoldRate = 0f;
        _rewardCreatureEXPRate = 0f;
        _rewardLordEXPRate = 0f;

        _needGoldReduceRateInComposeCreature = 0f;
        _successRateUpgradeEquipment = 0f;
        _reduceGoldDecidedUpgradeEquipment = 0f;
        _reduceGoldDecidedUpgradeRune = 0f;
        _reduceTimeStaminaRecoveray = 0f;

        _reduceExpeditionTime = 0f;
        _expeditionRewardRateUp = 0f;
        _mercenaryExportBonusCount = 0;
    }

    /// <summary>
    /// Maps each LordMasteryType value to the subclass returned for it; any id not listed falls
    /// through to the base class.
    /// </summary>
    private LordMastery CreateLordMastery(int masteryID) {
        switch (masteryID) {
            // action mastery
            case (int)LordMasteryType.MeteorStrike:
                return new LordMasteryMeteo();
            case (int)LordMasteryType.GreatHealing:
                return new LordMasteryHeal();
            case (int)LordMasteryType.RaiseMorale:
                return new LordMasteryRaiseMorale();
            case (int)LordMasteryType.Blessing:
                return new LordMasteryBlessing();
            // passive mastery
            case (int)LordMasteryType.RiseAttack:
                return new LordMasteryRiseOffenceRate();
            case (int)LordMasteryType.RiseDefence:
                return new LordMasteryRiseDeffenceRate();
            case (int)LordMasteryType.RiseHP:
                return new LordMasteryRiseHPRate();
            case (int)LordMasteryType.RiseCritical:
                return new LordMasteryRiseCriticalRate();
            case (int)LordMasteryType.CooperationAttack:
                return new LordMasteryComradeShip();
            
            case (int)LordMasteryType.SpecializationScissor:
                return new LordMasterySpecializationScissor();
            case (int)LordMasteryType.SpecializationRock:
                return new LordMasterySpecializationRock();
            case (int)LordMasteryType.SpecializationPaper:
                return new LordMasterySpecializationPaper();
            
            case (int)LordMasteryType.MoneyAddition:
                return new LordMasteryGreed();
            case (int)LordMasteryType.ExperienceAddition:
                return new LordMasteryLeaderShip();
            case (int)LordMasteryType.LordExperienceAddition:
                return new LordMasteryWisdom();

            case (int)LordMasteryType.EquipmentExpert:
                return new LordMasteryExpertEquipment();
            case (int)LordMasteryType.EnergyRegenAcceleration:
                return new LordMasteryForcedMarch();
            case (int)LordMasteryType.SpecializedEquipment:
                return new LordMasteryResearchPotential();
            case (int)LordMasteryType.SpecialEquipment:
                return new LordMasterySpecialEquipment();
            case (int)LordMasteryType.ExpeditionExpert:
                return new LordMasteryExpeditionExpert();
            case (int)LordMasteryType.SoldierExpert:
                return new LordMasteryExpertSoldier();
            case (int)LordMasteryType.RuneExpert:
                return new LordMasteryExpertRune();
            case (int)LordMasteryType.ExpeditionPotential:
                return new LordMasteryInsight();
            case (int)LordMasteryType.EnergySavingActivation:
                return new LordMasterySavingEnerge();
            case (int)LordMasteryType.SpecializedRune:
                return new LordMasterySpecialRune();
            case (int)LordMasteryType.GoldSavingActivation:
                return new LordMasterySavingGold();
        }
        return new LordMastery();
    }

    // 영웅 기술 관련 기능 함수
    public LordMastery UpdateActiveMastery(MasteryInfo masteryInfo) {
        // Converted the same way as in SetActiveMasteryInfo, so the id stored on the mastery
        // matches the one searched for.
        int mastryID = DataFunc.ConvertHexU32(masteryInfo.mastery_code);
        LordMastery lordMastery = GetMastery(mastryID);
        // A miss, for example before Create or after Clear, returns null and changes nothing;
        // otherwise the mastery takes the server index and level and re-applies its passive
        // effect.
        if (lordMastery == null) {
            return null;
        }

        lordMastery.SetActiveMasteryInfo(masteryInfo);

        return lordMastery;
    }


    /// <summary>
    /// Linear scan against the table id in masteryData; with duplicate ids the first entry wins,
    /// and a miss returns null.
    /// </summary>
    public LordMastery GetMastery(int masteryID) {
        foreach (LordMastery lordMastery in _masteryContainer) {
            if (masteryID == lordMastery.masteryData.lmasteryId) {
                return lordMastery;
            }
        }
        return null;
    }

    public void ResetMastery(LordMasteryType skillCategory) {
        //  reset ability
        foreach (LordMastery mastery in _masteryContainer) {
            // skillCategory is compared with each mastery's table category, not its id. Every
            // match drops to level 0 and re-applies its effect, which zeroes its passive bonus
            // field.
            if ((int)skillCategory == mastery.masteryData.category) {
                mastery.Initialize();
            }
        }
    }

    public void PostInflunceMastery(LordMastery actionMastery)
    {
        foreach (var mastery in _masteryContainer)
        {
            // Only passive-category masteries with a level above 0 receive PostInflunce, in
            // container order.
            if (mastery.masteryData.category != (int)LordMasteryType.MasteryTypePassive)
                continue;

            if (0 >= mastery.masteryLevel)
                continue;
            mastery.PostInflunce(actionMastery);
        }
    }
}
