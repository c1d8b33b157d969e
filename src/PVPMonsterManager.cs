/*
 * Rebuilds an opponent's PVP team from a Data payload into local inventory objects and reports its
 * size and stat totals. SetData fills all state in order. It replaces the lord data and clears
 * every list, then creates creatures, then equipment, runes and costumes whose owner IDs are
 * resolved against those creatures. ProcessCreatureEquipsAndUpdatePotentials then attaches
 * everything and recomputes stats. SetData also writes local indexes and owner IDs back into the
 * payload entries. All later lookups and totals read _creatureDatas in payload order.
 */
using System;
using System.Collections.Generic;


public class PVPMonsterManager
{
	/// <summary>
	/// SetData keeps this object itself, not a copy, and writes idx and crs_idx values into its
	/// equipment, rune, costume and soul gear entries, so the caller's lists change too.
	/// </summary>
	public class Data
	{
		public long userId;
		public string nickName;
		public int lordLevel;
		public int honourPoint;
		public bool isClear;
		public List<CreatureInfo> creatureInfos;
		public List<EquipmentInfo_forFriend> creatureEquipmentInfos;		
		public List<RuneInfo_forFriend> creatureRuneInfos;
		public List<CostumeInfo_forFriend> creatureCostumeInfos;
		public List<CostumeInfo_forFriend> creatureRetentionCostumeInfos;
		public List<MasteryInfo> lordMasteryInfos;
		public List<SoulGearInfo> soulGears;
		public List<SoulGearInfo> retentionSoulGears;
        public int grade;
	}
	
	/// <summary>
	/// Starts as an empty Data, so the getters below return default values before SetData is
	/// called.
	/// </summary>
	Data _internalData = new Data();
	protected LordData _lordData = new LordData();
    protected List<InventoryCreatureData> _creatureDatas = new List<InventoryCreatureData>();
    protected List<InventoryEquipmentData> _creatureEquipmentDatas = new List<InventoryEquipmentData>();
    protected List<InventoryRuneData> _creatureRuneDatas = new List<InventoryRuneData>();
    protected List<InventoryCostumeData> _creatureCostumeDatas = new List<InventoryCostumeData>();
	
	public PVPMonsterManager()
	{
	}
	
	public Data internalData 	{  get {  return _internalData;  }  }
	//나열형 데이터
	public long userId 			{  get {  return _internalData.userId;  }  }
	public string nickName 		{  get {  return _internalData.nickName;  }  }
	public int lordLevel 		{  get {  return _internalData.lordLevel;  }  }
	public int honourPoint 		{  get {  return _internalData.honourPoint;  }  }
	public bool isClear 		{  get {  return _internalData.isClear;  }  }
    /// <summary>
    /// Compares the loaded creature count with a fixed 4; a payload of three or five creatures
    /// counts as invalid.
    /// </summary>
    public bool isValidTeamComposition { get { return (GetMemberCount() == 4); } }
    public int grade            { get { return _internalData.grade; } }
	public LordData lordData 	{ get { return _lordData; } }
	/// <summary>
	/// 2013/09/12(목)
	/// -  데이터 입력순서를 (나열형 데이터 입력) > (Accessor에 의한 사본을 만드는 데이터 입력) 순으로 수정
	/// -  LordData 수정
	/// -  CreatureEquipmentData 수정
	/// -  CreatureCostumeData 수정
	/// </summary>
	/// <param name="data"></param>
	public void SetData(Data data)
	{
		// State is rebuilt on each call: the lord data is replaced and the lists are cleared
		// before the creatureInfos check, so loading a second opponent keeps nothing from the
		// first.
		_internalData = data;
		
		//  나열형
		{
			// The mastery power is created before any mastery is applied; masteries are applied in
			// list order, and a null list skips the updates.
			_lordData = new LordData();
			_lordData.lordMasteryPower.Create();
			if (_internalData.lordMasteryInfos != null)
			{
				foreach (MasteryInfo masteryInfo in _internalData.lordMasteryInfos)
				{
					_lordData.lordMasteryPower.UpdateActiveMastery(masteryInfo);
				}
			}
			
			_creatureDatas.Clear();
            _creatureEquipmentDatas.Clear();
            _creatureRuneDatas.Clear();
			_creatureCostumeDatas.Clear();
			
			// With no creatureInfos, nothing else is loaded. Equipment, runes, costumes and soul
			// gear all need creatures to resolve owners, and
			// ProcessCreatureEquipsAndUpdatePotentials is not called.
			if (_internalData.creatureInfos != null)
			{
                //  23.12.12 Dynamic Equip에 의한 필드 종료시 중복 업데이트를 방지하기 위함
                InventoryCreatureManager.instance.updateDynamicPotentialData = false;

                foreach (CreatureInfo creatureInfo in _internalData.creatureInfos)
					AddCreatureData(creatureInfo);
				
				if (_internalData.creatureEquipmentInfos != null)
				{
                    // Equipment gets local IDs starting at 1 in payload order. crs_code is parsed
                    // as hex and mapped to the owning creature's instanceId, or to -1 when no
                    // loaded creature matches.
                    long i = 1;
                    foreach (EquipmentInfo_forFriend equipmentInfo in _internalData.creatureEquipmentInfos)
					{
                        equipmentInfo.equip_idx = i++;
                        equipmentInfo.crs_idx = GetCreatureIdByCreatureCode(DataFunc.ConvertHexU32(equipmentInfo.crs_code));

                        AddEquipmentData(equipmentInfo);					
					}
				}

                if (_internalData.creatureRuneInfos != null)
                {
                    // Runes are numbered from 1 separately from equipment, so an equipment item
                    // and a rune can share an index; owners are resolved the same way.
                    long i = 1;
                    foreach (RuneInfo_forFriend runeInfo in _internalData.creatureRuneInfos)
                    {
                        runeInfo.rune_idx = i++;
                        runeInfo.crs_idx = GetCreatureIdByCreatureCode(DataFunc.ConvertHexU32(runeInfo.crs_code));

                        AddRuneData(runeInfo);
                    }
                }
				
				// When the retention list is missing, it is filled from creatureCostumeInfos, so
				// each of those costumes is processed below as both retained and assigned to a
				// creature.
				if (_internalData.creatureRetentionCostumeInfos == null && _internalData.creatureCostumeInfos != null)
				{
					_internalData.creatureRetentionCostumeInfos = new List<CostumeInfo_forFriend>();
					_internalData.creatureRetentionCostumeInfos.AddRange(_internalData.creatureCostumeInfos);
				}
                
                //  23.07.19 코스튬
                if (_internalData.creatureRetentionCostumeInfos != null)
                {
                    long i = 1;
                    foreach (var costumeInfo in _internalData.creatureRetentionCostumeInfos)
                    {
                        // costume_code is parsed as decimal by int.Parse, which throws on a
                        // non-numeric code. Costumes with no table entry are skipped before an
                        // index is taken, so the numbering stays contiguous.
                        var costumeCode = int.Parse(costumeInfo.costume_code);
                        var costumeData = CostumeDataManager.GetDataWithValue(0, costumeCode);
                        if (costumeData == null)
                            continue;

                        costumeInfo.costume_idx = i++;
                        // A costume also listed in creatureCostumeInfos goes to the first loaded
                        // creature that IsSameCreature matches with the table's creatureId, or to
                        // 0 if there is none. Any other costume gets -1, which later processing
                        // skips for non-lord costumes.
                        if (_internalData.creatureCostumeInfos != null
                        && _internalData.creatureCostumeInfos.Exists((e) => { return e.costume_code == costumeInfo.costume_code; }))
                        {
                            var creatureData = _creatureDatas.Find((e) => { return GameRule.IsSameCreature(e.id, costumeData.creatureId); });
                            costumeInfo.crs_idx = creatureData != null ? creatureData.instanceId : 0;
                        }
                        else
                        {
                            costumeInfo.crs_idx = -1;
                        }

                        AddCostumeData(costumeInfo);
                    }
                }

                ProcessCreatureEquipsAndUpdatePotentials();
			}
		}
	}
	
	
	
	/// <summary>
	/// Null entries are skipped and each creature is built with LordType.Monster; these Add methods
	/// are protected virtual, so a subclass can change how each item is built or stored.
	/// </summary>
	protected virtual void AddCreatureData(CreatureInfo creatureInfo)
	{
		if (creatureInfo == null)
            return;

        InventoryCreatureData creatureData = new InventoryCreatureData(creatureInfo, LordType.Monster);
		if (creatureData == null)
            return;

        _creatureDatas.Add(creatureData);
	}
	
	protected virtual void AddEquipmentData(EquipmentInfo_forFriend equipmentInfo)
	{
		if (equipmentInfo == null)
            return;

        InventoryEquipmentData creatureEquipmentData = new InventoryEquipmentData(equipmentInfo);
		if (creatureEquipmentData == null)
            return;

        _creatureEquipmentDatas.Add(creatureEquipmentData);
	}

    protected virtual void AddRuneData(RuneInfo_forFriend runeInfo)
    {
        if (runeInfo == null)
            return;

        InventoryRuneData runeData = new InventoryRuneData(runeInfo);
        if (runeData == null)
            return;

        _creatureRuneDatas.Add(runeData);
    }
	
	protected virtual void AddCostumeData(CostumeInfo_forFriend costumeInfo)
	{
		if (costumeInfo == null)
            return;

        InventoryCostumeData costumeData = new InventoryCostumeData(costumeInfo);
		if (costumeData == null)
            return;

        _creatureCostumeDatas.Add(costumeData);
	}
	
	/// <summary>
	/// Returns the instanceId of the first loaded creature that IsSameCreature matches with the
	/// code, so when two creatures match, the earlier one in payload order wins. A result of -1
	/// means no owner, and that gear is skipped when attached.
	/// </summary>
	long GetCreatureIdByCreatureCode(int creatureCode)
	{
		foreach (InventoryCreatureData inventoryData in _creatureDatas)
		{
			if (GameRule.IsSameCreature(inventoryData.id, creatureCode))
                return inventoryData.instanceId;
		}
		return -1;
	}

	/// <summary>
	/// Attaches equipment, then runes, then costumes, then soul gear. Only afterwards does it turn
	/// the dynamic update flag back on and recompute each creature, so the recompute sees every
	/// attachment. Gear whose owner is -1 or not a loaded creature is skipped.
	/// </summary>
	void ProcessCreatureEquipsAndUpdatePotentials()
	{
        //  23.12.12 Dynamic Equip에 의한 필드 종료시 중복 업데이트를 방지하기 위함
        InventoryCreatureManager.instance.updateDynamicPotentialData = false;

		foreach (InventoryEquipmentData equipData in _creatureEquipmentDatas)
        {
            if (equipData.creatureInstanceID == -1)
                continue;
            
            InventoryCreatureData creatureData = _creatureDatas.Find((e) => { return e.instanceId == equipData.creatureInstanceID; });
            if (creatureData == null)
                continue;
            
            creatureData.SetEquipmentWithoutInventory(equipData);
        }

        foreach (InventoryRuneData runeData in _creatureRuneDatas)
        {
            if (runeData.creatureInstanceID == -1)
                continue;

            InventoryCreatureData creatureData = _creatureDatas.Find((e) => { return e.instanceId == runeData.creatureInstanceID; });
            if (creatureData == null)
                continue;

            creatureData.SetRuneWithoutInventory(runeData);
        }

		// Each costume is first added as retained to the first creature matching its creatureId. A
		// lord-table costume is then added to the lord data and applied there when its owner ID is
		// valid. Any other costume is put on the creature whose instanceId equals its owner ID.
		foreach (InventoryCostumeData costumeData in _creatureCostumeDatas)
        {
			InventoryCreatureData creatureData = _creatureDatas.Find((e) => { return GameRule.IsSameCreature(e.id, costumeData.data.creatureId); });
            if (creatureData != null)
            {
				creatureData.AddRetentionCostumes(costumeData);
            }

			if (GameRule.instance.IsLordTableID(costumeData.data.creatureId)){
				lordData.AddRetentionCostumes(costumeData.data);

				if (Global.IsValidValue(costumeData.creatureInstanceID))
                {
					lordData.SetCostume(costumeData.data);
                }
			}
			else{

                if (costumeData.creatureInstanceID == -1)
                    continue;

                creatureData = _creatureDatas.Find((e) => { return e.instanceId == costumeData.creatureInstanceID; });
                if (creatureData == null)
                    continue;
                
                //  컨텐츠에서는 장착만 필요하므로 애니메이션 처리 필요없음
				creatureData.SetCostome(costumeData, false);
			}
        }

		//  23.10.10 영혼의장신구
		if (_internalData.retentionSoulGears != null)
		{
			for (int i = 0; i < _internalData.retentionSoulGears.Count; i++)
			{
				var info = _internalData.retentionSoulGears[i];
                // A fresh ID is written into the payload entry before any skip check, so entries
                // skipped below are renumbered as well.
                info.sg_idx = GameRule.instance.GenerateInstanceID();
                bool isEquip = false;
                int soulGearCode = DataFunc.ConvertHexU32(info.sg_code);
				SoulGearTable tableData = SoulGearTableManager.GetData(soulGearCode);
                if (tableData == null)
                    continue;

				// The owner is the first creature matching the table's creatureId; the numbering
				// comparison below is a second check and drops gear whose numbering differs.
				InventoryCreatureData data = _creatureDatas.Find((e) => { return GameRule.IsSameCreature(e.id, tableData.creatureId); });
                if (data == null)
                    continue;

				GameRule.CreatureNumberingInfo monsterCreNum = GameRule.GetCreatureNumbering(data.dataId);
				if (monsterCreNum.IsSameCreature(GameRule.GetCreatureNumbering(tableData.creatureId)) == false)
					continue;

				//	일단 동일한 몬스터를 몇개나 얻을지 몰라서 3중 포문;
				if (_internalData.soulGears != null)
				{
					// The gear counts as equipped when any soulGears entry has the same sg_code
					// string; crs_idx is set only then, and the search stops at the first match.
					for (int j = 0; j < _internalData.soulGears.Count; j++)
					{
						if (_internalData.soulGears[j].sg_code.CompareTo(info.sg_code) == 0)
						{
							info.crs_idx = data.instanceId;
							isEquip = true;
							break;
						}
					}
				}

				// Every soul gear that passes the checks is added as retained; only equipped gear
				// is also set on the creature.
				var soulGearData = new InventorySoulGearData(info, true);
				data.AddRetentionSoulGear(soulGearData);

				if (isEquip == true)
				{
					data.SetSoulGear(soulGearData, true);
				}
			}
		}
		
		// The flag cleared at the start is restored before each creature's UpdateDynamicData, so
		// each creature is recomputed once, after all attachments.
		InventoryCreatureManager.instance.updateDynamicPotentialData = true;
		foreach (InventoryCreatureData creatureData in _creatureDatas)
            creatureData.UpdateDynamicData();

    }

    /// <summary>
    /// Counts loaded creatures, not slots; it is zero before SetData and when the payload had no
    /// creatureInfos.
    /// </summary>
    public int GetMemberCount()
    {
        return _creatureDatas.Count;
    }

    /// <summary>
    /// The index is a position in payload order; negative or too-large indexes return null instead
    /// of throwing.
    /// </summary>
    public InventoryCreatureData GetCreatureDataAt(int memberIndex)      // "monster"
    {
        if ((memberIndex < 0) || (memberIndex >= _creatureDatas.Count)) return null;

        return _creatureDatas[memberIndex];
    }

	/// <summary>
	/// Compares creatureId with each creature's instanceId and returns the first match, or null.
	/// </summary>
	public InventoryCreatureData GetCreatureDataByCreatureId(long creatureId)
	{
		return _creatureDatas.Find((InventoryCreatureData e) => {return e.instanceId == creatureId; });
	}

    /// <summary>
    /// Totals walk _creatureDatas directly, so every loaded creature counts, even past four; an
    /// empty team gives 0.
    /// </summary>
    public int GetTeamCP()
    {
        int combatPower = 0;
        foreach (InventoryCreatureData inventoryCreatureData in _creatureDatas)
        {
            combatPower += GameRule.GetCombatPower(inventoryCreatureData, false);
        }

        return combatPower;
    }

    public float GetTeamHP()
    {
        float hp = 0;
        foreach (InventoryCreatureData inventoryCreatureData in _creatureDatas)
        {
            hp += StatContainer.CalculateMaxHp(inventoryCreatureData, null, null, null);
        }
        return hp;
    }

    public float GetTeamAP()
    {
        float ap = 0;
        foreach (InventoryCreatureData inventoryCreatureData in _creatureDatas)
        {
            ap += StatContainer.CalculateAP(inventoryCreatureData, null, 0f, 0f, null, null);
        }
        return ap;
    }
}
