/*
 * Holds one equipment instance built from a server EquipmentInfo record. CopyData looks up the
 * equip table row and takes the flat stat bonuses from EquipmentBaseStat. It then adds any
 * transcend enchant bonus on top, resolves the special option's skill and creature names, and
 * fills up to four potential slots from random option table ids. UpdateDynamicPotentialData
 * separately turns some potentials into flat amounts scaled by a creature's original stats. The
 * remaining predicates read enchant counts and table fields to decide which upgrade actions apply.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class InventoryEquipmentData : InventoryDataBase
{
    /// <summary>
    /// There are always four slots, allocated by both constructors and reset in CopyData. Slot i
    /// pairs with _randOptionTable[i], which stays null when that slot has no option.
    /// </summary>
    public PotentialData[] potentials = new PotentialData[4];
    RandOptionTable[] _randOptionTable = new RandOptionTable[4];

    long _instanceId;
    string _name;

    public long creatureInstanceID;
    public EquipTable data;
    /// <summary>
    /// The bonuses are held as ObscuredFloat from the anti-cheat library, and GetValueAtIndex
    /// converts them back to float in index order 0 to 8.
    /// </summary>
    public ObscuredFloat hpEquipBonus;
    public ObscuredFloat apEquipBonus;
    public ObscuredFloat masteryEquipBonus;
    public ObscuredFloat crEquipBonus;
    public ObscuredFloat drEquipBonus;
    public ObscuredFloat dgrEquipBonus;
    public ObscuredFloat hrEquipBonus;
    public ObscuredFloat carEquipBonus;
    public ObscuredFloat cadrEquipBonus;
    public int maxEnchantCount;
    public int enchantCount;
    
    public int unSetCount;
    private bool _isDisAssemblyLock;

    // 서버의 randomSpecialOption의 값
    public int randomSpecialOption;
    // randomSpecilaOption을 통해 가져온 데이터 정보
    public string specialOptionSkillName;
    public string specialOptionSkillCreautureName;

    // NOTICE: Calculate Dynamic Potential Data
    public int mpConstUpFromHP;
    public float apConstUpFromHP;
    public int hpConstUpFromMP;
    public float apConstUpFromMP;
    public float crConstUpFromDR;
    public float dgrConstUpFromDR;
    public float hrConstUpFromCR;
    public float carConstUpFromHR;
    public float cadrConstUpFromCAR;
    
    public bool isImpossible;

    /// <summary>
    /// This form leaves _instanceId at 0 and data null, so name returns empty until CopyData
    /// succeeds.
    /// </summary>
    public InventoryEquipmentData ()
    {
        for (int i=0; i<potentials.Length; i++) {
            potentials [i] = new PotentialData ();
        }

        isImpossible = false;
    }

    /// <summary>
    /// The instance id is set before CopyData so its log lines can include it. The potentials must
    /// exist beforehand because CopyData calls Init on each one.
    /// </summary>
    public InventoryEquipmentData (EquipmentInfo equip)
    {
        _instanceId = equip.equip_idx;

        isImpossible = false;

        for (int i=0; i<potentials.Length; i++) {
            potentials [i] = new PotentialData ();
        }

        CopyData (equip);
    }

    public long instanceId {
        get { return _instanceId; }
    }

    public int dataId {
        get { return data.equipId; }
    }

    public string iconName {
        get { return data.itemImage; }
    }

    public string name {
        get { 
            if (data == null)
                return string.Empty;
            
            return data.equipName;
        }
    }


    /// <summary>
    /// Equality is by instance id alone.
    /// </summary>
    public bool isEqual (InventoryDataBase item)
    {
        return instanceId == item.instanceId;
    }

    public bool isDisAssemblyLock {
        set { _isDisAssemblyLock = value; }
    }

    //============================================
    //- 추가 능력치 관련
    //============================================

    // 추가 능력치 타입에 일치하는 첫번째 데이터
    public PotentialData GetPotential(PotentialType type)
    {
        // Returns only the first slot of the given type, while GetPotentialValue sums every such
        // slot.
        for (int i=0; i<4; i++) {
            if (potentials [i].type == type) {
                return potentials [i];
            }
        }
        return null;
    }

    // 해당 인덱스의 추가 능력치를 리턴
    public PotentialData GetPotential(int index)
    {
        // index must be 0 to 3.
        return potentials [index];
    }

    // 해당 인덱스의 추가 능력치 RandomOption를 리턴
    public RandOptionTable GetRandOptionTable(int index)
    {
        return _randOptionTable[index];
    }
    
    // 해당 추가 능력치 타입에 일치하는 값의 합계를 리턴
    public float GetPotentialValue(PotentialType type)
    {
        // Adds every slot of the type, so two slots worth 0.05 and 0.03 give 0.08; no match gives
        // 0.
        float ret = 0;
        for (int i=0; i<4; i++) {
            if (potentials [i].type == type) {
                ret += potentials [i].value;
            }
        }
        return ret;
    }

    public float GetEquipmentPotentialValue(PotentialType type)
    {
        float ret = 0;
        return ret;
    }
    
    //============================================
    //- String 관련
    //============================================

    // 아이템 능력치 리턴
    public string GetStatStringAtIndex(int index)
    {
        // Indices 9 and above return empty. A non-positive value also returns empty, which covers
        // any negative index since GetValueAtIndex yields 0 for it, so only positive stats produce
        // a line.
        if ( index >= 9 )
            return string.Empty;
        
        float value = GetValueAtIndex (index);
        if ( value <= 0 )
            return string.Empty;
        
        string str = string.Format( "{0} : {1}", StringTableManager.GetEquipStatName(index), DataFunc.ConvertEquipStatToString(index, value) );
        return str;
    }

    public string GetStatStringAtIndex(EquipStatIndex index)
    {
        return GetStatStringAtIndex((int)index);
    }

    // 아이템 능력치 리턴
    public string GetStatStringAtIndex(EquipmentBaseStat statData, int index)
    {
        // Same rules as the overload above, but reads a separately built EquipmentBaseStat instead
        // of this item's own bonuses.
        if ( index >= 9 )
            return string.Empty;
        
        float value = statData.GetValueAtIndex (index);
        if ( value <= 0 )
            return string.Empty;
        
		string str = string.Format( "{0} : {1}", StringTableManager.GetEquipStatName(index), DataFunc.ConvertEquipStatToString(index, value) );
        return str;
    }
    
    // 추가능력치 리턴
    public string GetPotentialStringAtIndex(int index)
    {
        // Slot indices of 4 and above give an empty string.
        if ( index >= 4 )
            return string.Empty;

        return StringTableManager.GetPotentialString( potentials[index] );
    }

    public string GetPotentialStringAtIndex(EquipPotentialStatIndex index)
    {
        return GetPotentialStringAtIndex((int)index);
    }
    
    // 특별 옵션 단일 리턴
    public string GetSpecialOptionString()
    {
        // Builds the skill name, a string-table label and the creature name in parentheses. It is
        // empty when randomSpecialOption is -1.
        if (isSpecialOption () == false)
            return string.Empty;

        string str = string.Format ("{0} {1} ({2})", specialOptionSkillName, 
                                    StringTableManager.GetString (UIText.EquipSpecialGradeUP), specialOptionSkillCreautureName);
        return str;
    }

    //============================================
    //- Data 관련
    //============================================

    protected bool CreateData(string dataCode, int id)
    {
        // On failure data becomes null and false is returned, so CopyData stops before it touches
        // any other field.
        data = EquipTableManager.GetData (id);
        if (data == null) {
            string errorStr = 
                String.Format ("Not exist equipTable({0}) of equip_idx : ({1})",
                               dataCode,
                               _instanceId.ToString ());
            return false;
        }
        return true;
    }

    public void CopyData(EquipmentInfo info)
    {
        // equip_code is converted by DataFunc.ConvertHexU32 into the equip table id.
        int dataId = DataFunc.ConvertHexU32 (info.equip_code);
        if (!CreateData (info.equip_code, dataId)) {
            return;
        }

        
        // A fresh EquipmentBaseStat starts at zero, so a missing enchant row leaves all nine
        // bonuses at 0 before the transcend step.
        EquipmentBaseStat statData = new EquipmentBaseStat ();
        statData.BuildBaseStat (data, info.enchant_cnt);
    
        creatureInstanceID = info.crs_idx;
        hpEquipBonus = statData.hpEquipBonus;
        apEquipBonus = statData.apEquipBonus;
        masteryEquipBonus = statData.masteryEquipBonus;
        crEquipBonus = statData.crEquipBonus;
        drEquipBonus = statData.drEquipBonus;
        dgrEquipBonus = statData.dgrEquipBonus;
        hrEquipBonus = statData.hrEquipBonus;
        carEquipBonus = statData.carEquipBonus;
        cadrEquipBonus = statData.cadrEquipBonus;

        maxEnchantCount = info.max_enchant_cnt;
        enchantCount = info.enchant_cnt;
        
        unSetCount = info.belong_count;
        _isDisAssemblyLock = info.is_lock > 0 ? true : false;

        // Transcend bonuses are added after the base assignment, since any earlier they would be
        // overwritten. A null result for the current enchantCount adds nothing.
        TranscendEnchant transcend = TranscendEnchantManager.instance.GetEnchant(data, enchantCount);
        if ( transcend != null ) {
            hpEquipBonus += transcend.hp;
            apEquipBonus += transcend.ap;
            masteryEquipBonus += transcend.mastery;
            crEquipBonus += transcend.cr;
            drEquipBonus += transcend.dr;
            dgrEquipBonus += transcend.dgr;
            hrEquipBonus += transcend.hr;
            carEquipBonus += transcend.car;
            cadrEquipBonus += transcend.cadr;
        }

        // randomSpecialOption must be set before MakeSpecialName reads it.
        randomSpecialOption = data.specialoptionId;
        MakeSpecialName();

        // When the server sends no options list, the existing potentials and tables are kept.
        // Otherwise all four slots are reset first.
        if (info.options != null) {

            for (int i=0; i<4; i++) {
                potentials [i].Init ();
                _randOptionTable[i] = null;
            }
            
            int optionIndex = -1;
            // optionIndex advances for every entry, including null or skipped ones, so each
            // potential keeps its position from the server list. Entries past the fourth are
            // ignored.
            foreach (string option in info.options) {

                optionIndex++;
                if (optionIndex >= 4) {
                    string errorStr = String.Format ("Invalid random option index({0}) of equip_idx : ({1})",
                                                     optionIndex.ToString (),
                                                     instanceId.ToString ());
                    // NOTICE: 서버 데이터가 잘못된 상태임, 정해진 continue 수행
                    continue;
                }

                if ( option == null ) {
                    // NOTICE: 추가 옵션 랜덤값이 없는 경우에 대한 정보
                    continue;
                }

                // Option ids arrive as strings and are parsed with Int32.Parse before the table
                // lookup.
                RandOptionTable table = RandOptionTableManager.GetData (Int32.Parse(option));
                
                if (table == null) {
                    // NOTICE: 서버에서 임시 장비등에서 쓰이는 경우가 있다. 로그만 남기고 처리 하도록 변경.
                    UnityEngine.Debug.LogError("Not exist randOptionTable of : " +option + " of equip_idx : " + instanceId.ToString());
                    continue;
                }
                
                // A freshly generated instance id is what isOptionChange later checks to count
                // this slot as filled.
                potentials [optionIndex].instanceID = GameRule.instance.GenerateInstanceID ();
                potentials [optionIndex].number = optionIndex + 1;// number는 UI상 1~4의 범위로 표시됨
                potentials [optionIndex].type = (PotentialType)table.randoptiontype;
                potentials [optionIndex].statDisplayType = (StatDisplayType)table.valueType;
                potentials [optionIndex].grade = table.potentialgrade;
                // The value depends on both the option row and the item's quality, through
                // InventoryEquipmentManager.GetRendomOptionValue.
                potentials [optionIndex].value = InventoryEquipmentManager.GetRendomOptionValue (table, (EquipQuality)data.quality);
                _randOptionTable[optionIndex] = table;
            }
        }
    }

    /// <summary>
    /// Any early return leaves both name fields as they were, while a missing skill row clears
    /// both. The creature name is the last space-separated word of the skill's creatureName, so "A
    /// B" gives "B".
    /// </summary>
    void MakeSpecialName()
    {
        // NOTICE: 음수의 경우 특수 효과가 없다는 것이 기획
        if (Global.IsInvalidValue(randomSpecialOption)== true)
            return;
        
        SpecialOptionTable specialTable = SpecialOptionTableManager.GetData (randomSpecialOption);
        if (specialTable == null) {
            string errorStr = String.Format("Not exist specialOptionTable({0}) of equip_idx : ({1})", 
                                            randomSpecialOption.ToString (),
                                            instanceId.ToString ());
            return;
        }

        SkillData skillData = SkillDataManager.GetData (specialTable.skillId);
        if ( skillData == null ) {
            specialOptionSkillName = string.Empty;
            specialOptionSkillCreautureName = string.Empty;
        } else {
            string[] split = skillData.creatureName.Split (' ');
            specialOptionSkillName = skillData.skillName;
            specialOptionSkillCreautureName = split[split.Length-1];// 나이트아머(only)
        }
    }

    /// <summary>
    /// Zeroes every dynamic amount. UpdateDynamicPotentialData calls this first so amounts from an
    /// earlier creature cannot remain.
    /// </summary>
    public void InitDynamicPotentialData()
    {
        mpConstUpFromHP = 0;
        apConstUpFromHP = 0;
        hpConstUpFromMP = 0;
        apConstUpFromMP = 0;
        crConstUpFromDR = 0;
        dgrConstUpFromDR = 0;
        hrConstUpFromCR = 0;
        carConstUpFromHR = 0;
        cadrConstUpFromCAR = 0;
    }

    public void UpdateItem(EquipmentInfo equipmentInfo)
    {
        /// UpdateDynamicPotentialData 접합을 줄이기 위해서 분리 해뒀음 extensive
        CopyData(equipmentInfo);
    }

    /// <summary>
    /// Each amount is the first potential of its type times the creature's original stat, unlike
    /// GetPotentialValue, which sums every slot. The two int fields are floored, so originalMaxHP
    /// 1234 with value 0.05 gives 61 rather than 61.7. Types with no potential stay 0.
    /// </summary>
    public void UpdateDynamicPotentialData(InventoryCreatureData InventoryCreature)
    {
        InitDynamicPotentialData ();

        PotentialData data = GetPotential(PotentialType.MPConstUpFromHP);
        if ( data != null )
        {
            mpConstUpFromHP = Mathf.FloorToInt(InventoryCreature.originalMaxHP * data.value);
        }

        data = GetPotential(PotentialType.APConstUpFromHP);
        if ( data != null )
        {
            apConstUpFromHP = InventoryCreature.originalMaxHP * data.value;
        }

        data = GetPotential(PotentialType.HPConstUpFromMP);
        if ( data != null )
        {
            hpConstUpFromMP = Mathf.FloorToInt(InventoryCreature.originalMaxMP * data.value);
        }

        data = GetPotential(PotentialType.APConstUpFromMP);
        if ( data != null )
        {
            apConstUpFromMP = InventoryCreature.originalMaxMP * data.value;
        }

        data = GetPotential(PotentialType.CRConstUpFromDR);
        if ( data != null )
        {
            crConstUpFromDR = InventoryCreature.originalDR * data.value;
        }

        data = GetPotential(PotentialType.DGRConstUpFromDR);
        if ( data != null )
        {
            dgrConstUpFromDR = InventoryCreature.originalDR * data.value;
        }

        data = GetPotential(PotentialType.HRConstUpFromCR);
        if ( data != null )
        {
            hrConstUpFromCR = InventoryCreature.originalCR * data.value;
        }

        data = GetPotential(PotentialType.CARConstUpFromHR);
        if ( data != null )
        {
            carConstUpFromHR = InventoryCreature.originalHR * data.value;
        }

        data = GetPotential(PotentialType.CADRConstUpFromCAR);
        if ( data != null )
        {
            cadrConstUpFromCAR = InventoryCreature.originalCAR * data.value;
        }
    }

    public float GetValueAtIndex(int statIndex)
    {
        switch(statIndex)
        {
        case 0: return (float)hpEquipBonus;
        case 1: return (float)apEquipBonus;
        case 2: return (float)masteryEquipBonus;
        case 3: return (float)crEquipBonus;
        case 4: return (float)drEquipBonus;
        case 5: return (float)dgrEquipBonus;
        case 6: return (float)hrEquipBonus;
        case 7: return (float)carEquipBonus;
        case 8: return (float)cadrEquipBonus;
        }

        return 0f;
    }

    public float GetValueAtIndex(EquipStatIndex statIndex)
    {
        return GetValueAtIndex((int)statIndex);
    }

    /// <summary>
    /// -1 means the item is on no creature, and any other creature id counts as worn.
    /// </summary>
    public bool isWeared()
    {
        if ( creatureInstanceID != -1)
            return true;
        return false;
    }

    public bool isSpecialOption()
    {
        if ( randomSpecialOption == -1 )
            return false;

        return true;
    }

    /// <summary>
    /// Enchanting is offered only for items that are not magic and are below maxEnchantCount.
    /// </summary>
    public bool isGradeUP()
    {
        if (isMagicEquip ())
            return false;

        if (enchantCount >= maxEnchantCount)
            return false;

        return true;
    }

    /// <summary>
    /// Smelting needs the enchant count exactly at its maximum and a quality below 5.
    /// </summary>
    public bool isSmeltUP()
    {
        if (enchantCount != maxEnchantCount)
            return false;

        if (data.quality >= 5)
            return false;

        return true;
    }

    /// <summary>
    /// True when at least one slot has an instance id accepted by Global.IsValidValue, such as a
    /// slot CopyData filled from an option table.
    /// </summary>
    public bool isOptionChange()
    {
        int value = 0;
        foreach ( PotentialData pd in potentials ) {
            if ( pd != null && Global.IsValidValue(pd.instanceID) ) {
                value++;
            }
        }
        if ( value > 0 )
            return true;
        return false;
    }

    public bool isBelong ()
    {
        if (data.belong != 0) {
            return true;
        }
        return false;
    }

    public bool isMagicEquip()
    {
        return GameRule.isMagicEquip(data);
    }

    public bool isSetEquip ()
    {
        if (data.equipType == 1)
            return true;
        return false;
    }

    public bool isPlatinumEquip ()
    {
        if (data.equipType == 2)
            return true;
        return false;
    }

    /// <summary>
    /// Set and Platinum types have set power; Normal and any other value do not.
    /// </summary>
    public bool isHaveSetPower()
    {
        switch ((EquipType)data.equipType) {
        case EquipType.Normal:
            return false;
        
        case EquipType.Set:
        case EquipType.Platinum:
            return true;
        }

        return false;
    }

    public bool IsDisAssemblyLock()
    {
        return _isDisAssemblyLock;
    }
    
    /// <summary>
    /// Enchant counts above 10 are transcend levels, and the ceiling is 10 plus the table's
    /// transcend max. A max of 3 gives 13, so this is true only at exactly 13.
    /// </summary>
    public bool IsEnchantWithTrasncedMax() {
        int max = TranscendTableManager.instance.GetTranscendMax((EquipType)data.equipType, data.secretegrade);
        return max + 10 == enchantCount;
    }
    
    public bool IsTranscend() {
        return enchantCount > 10;
    }
    
    public int GetMaxEncahntWithTrancend() {
        return 10 + TranscendTableManager.instance.GetTranscendMax((EquipType)data.equipType, data.secretegrade);        
    }
    
    /// <summary>
    /// Every check must pass: quality 5, a non-zero transcend max, enchantCount equal to
    /// maxEnchantCount, maxEnchantCount below 10 plus that max, and a TranscendEnchant row for the
    /// next level. With a max of 3 and both counts at 11, 11 is below 13, so the row for 12 decides
    /// the result.
    /// </summary>
    public bool CanTranscend() {
        if (5 != data.quality) {
            return false;
        }
        
        int max = TranscendTableManager.instance.GetTranscendMax((EquipType)data.equipType, data.secretegrade);
        if (max == 0) {
            return false;
        }
        
        if (enchantCount != maxEnchantCount) {
            return false;
        }
        
        if (maxEnchantCount >= 10 + max) {
            return false;
        }
        
        TranscendEnchant transcend = TranscendEnchantManager.instance.GetEnchant(data, maxEnchantCount + 1);
        if (transcend == null) {
            return false;
        }
        
        return true;
    }
}
