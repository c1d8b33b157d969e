/*
 * Wraps one owned creature instance and keeps its derived state in step with what it carries.
 * CopyData fills level, experience, skill levels and potentials from a server record. For hired
 * creatures it also builds a costume and soul gear from codes. ConvertCreatureData builds such a
 * record back from the current state. The equip and unequip methods update the slot arrays and the
 * inventory managers, and most then call UpdateDynamicData. That call recomputes potential
 * conversion bonuses and skill bonus levels and drops the cached combat power, so a change shows
 * up on the next read.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryCreatureData : CreatureDataContainer, InventoryDataBase
{
	/// <summary>
	/// Set once from the record's crs_idx in the public constructor; equality, manager registration
	/// and back-references all key on it.
	/// </summary>
	private long _instanceId;

	public int backLInvenCreature = 1;

	private int _exp;

	private int _needExp;

	private int _maxExp;

	private float _master;

	private int _originalMaxHP;

	private int _originalMaxMP;

	private float _originalDR;

	private float _originalCR;

	private float _originalHR;

	private float _originalCAR;

	private bool _isActiveSoulGearSetEffect;

	/// <summary>
	/// HP and MP stored by SetDimensionStat; both start at -1 and ResetDimensionStat puts them back
	/// to -1.
	/// </summary>
	private int _dimensionHp = -1;

	private int _dimensionMp = -1;

	/// <summary>
	/// Stays at -1 until SetMaxLevel is called.
	/// </summary>
	private int _maxLevel = -1;

	/// <summary>
	/// Lazily filled by cachedCombatPower; starts at -1, the same value SetDirtyCachedCombatPower
	/// writes back.
	/// </summary>
	private int _cachedCombatPower = -1;

	public long instanceId
	{
		get
		{
			return this._instanceId;
		}
	}

	public int dataId
	{
		get
		{
			return this.data.creatureId;
		}
	}

	/// <summary>
	/// A costume's icon takes priority over the creature's own icon.
	/// </summary>
	public string iconName
	{
		get
		{
			if (this.costume != null)
			{
				return this.costume.iconName;
			}
			return this.data.creatureIcon;
		}
	}

	public string title
	{
		get
		{
			return this.data.title;
		}
	}

	public string name
	{
		get
		{
			return this.data.name;
		}
	}

	/// <summary>
	/// Compares instance IDs only, so two separate objects built for the same creature instance
	/// count as equal.
	/// </summary>
	public bool isEqual(InventoryDataBase item)
	{
		return this.instanceId == item.instanceId;
	}

	public override int level
	{
		get
		{
			// Every read of level writes a log entry naming the type, the member, the creature
			// name and its instance ID.
			GameLogObject.Log(StatContainer.statLogObject, string.Format("[FUNCTION Called] {0}.{1}() Called! name : {2}, instanceId : {3}", new object[]
			{
				base.GetType().ToString(),
				System.Reflection.MethodBase.GetCurrentMethod().Name,
				this.name,
				this.instanceId
			}), new object[0]);
			return (int)this._level;
		}
		set
		{
			// Besides storing the level, the setter recomputes the max and needed experience for
			// the new level from rebirthCount and the data's growth type.
			this.backLInvenCreature = value;
			this._level = value;
			this._maxExp = LevelTableManager.GetMaxExpAtLevel(this.rebirthCount, (int)this._level, (GrowthType)this.data.levelType, out this._needExp);
		}
	}

	public int exp
	{
		get
		{
			return this._exp;
		}
		set
		{
			this._exp = value;
		}
	}

	public int needExp
	{
		get
		{
			return this._needExp;
		}
	}

	public int maxExp
	{
		get
		{
			return this._maxExp;
		}
		set
		{
			this._maxExp = value;
		}
	}

	public float master
	{
		get
		{
			return this._master;
		}
		set
		{
			this._master = value;
		}
	}

	public int originalMaxHP
	{
		get
		{
			return this._originalMaxHP;
		}
		private set
		{
			this._originalMaxHP = value;
		}
	}

	public int originalMaxMP
	{
		get
		{
			return this._originalMaxMP;
		}
		private set
		{
			this._originalMaxMP = value;
		}
	}

	public float originalDR
	{
		get
		{
			return this._originalDR;
		}
		private set
		{
			this._originalDR = value;
		}
	}

	public float originalCR
	{
		get
		{
			return this._originalCR;
		}
		private set
		{
			this._originalCR = value;
		}
	}

	public float originalHR
	{
		get
		{
			return this._originalHR;
		}
		private set
		{
			this._originalHR = value;
		}
	}

	public float originalCAR
	{
		get
		{
			return this._originalCAR;
		}
		private set
		{
			this._originalCAR = value;
		}
	}

	/// <summary>
	/// Always returns 0.
	/// </summary>
	public float potential
	{
		get
		{
			return 0f;
		}
	}

	public string illustName
	{
		get
		{
			int illustVersion = 1;
			// The illustration version is fixed at 1.
			return GameRule.GetCreatureIllustSpriteName(this.data.creatureIcon, illustVersion);
		}
	}

	public bool isActiveSoulGearSetEffect
	{
		get
		{
			return this._isActiveSoulGearSetEffect;
		}
	}

	public int dimensionHp
	{
		get
		{
			return this._dimensionHp;
		}
	}

	public int dimensionMp
	{
		get
		{
			return this._dimensionMp;
		}
	}

	public int maxLevel
	{
		get
		{
			return this._maxLevel;
		}
		private set
		{
			this._maxLevel = value;
		}
	}

	public int cachedCombatPower
	{
		get
		{
			// Recomputes the combat power only when the stored value fails Global.IsInvalidValue's
			// check, then keeps it until something resets the field.
			if (Global.IsInvalidValue(this._cachedCombatPower))
			{
				this._cachedCombatPower = GameRule.GetCombatPower(this, false);
			}
			return this._cachedCombatPower;
		}
		private set
		{
			this._cachedCombatPower = value;
		}
	}

	private InventoryCreatureData() : base(null, LordType.None)
	{
	}

	public InventoryCreatureData(CreatureInfo creatureInfo, LordType lordBelongType) : base(null, lordBelongType)
	{
		// The instance ID must be set before CopyData, because CopyData stamps it onto a hired
		// creature's costume and soul gear records and the soul gear overlap data.
		this._instanceId = creatureInfo.crs_idx;
		this.CopyData(creatureInfo);
	}

	public void SetMaxLevel(int maxLevel)
	{
		this.maxLevel = maxLevel;
	}

	public void SetDirtyCachedCombatPower()
	{
		this._cachedCombatPower = -1;
	}

	public bool isSameKindCreature(InventoryCreatureData item)
	{
		return this.GetKind() == item.GetKind();
	}

	public void SetCostome(long costumeInstanceID)
	{
		InventoryCostumeData costumeData = InventoryCostumeManager.instance.GetItem(costumeInstanceID);
		this.SetCostome(costumeData, false);
	}

	public void SetCostome(InventoryCostumeData costumeData, bool isNotUpdateDynamicData = false)
	{
		this.costume = costumeData;
		if (isNotUpdateDynamicData)
		{
			return;
		}
		this.UpdateDynamicData();
	}

	public void SetSoulGear(InventorySoulGearData soulGearData, bool isNotUpdateDynamicData = false)
	{
		if (soulGearData == null)
		{
			return;
		}
		if (soulGearData.data == null)
		{
			return;
		}
		// partsType is 1-based, so part 1 goes to slot 0 and part 3 to slot 2. A later gear of the
		// same part replaces the earlier one.
		this.soulGear[(int)(soulGearData.data.partsType - 1)] = soulGearData;
		// Recomputed after the slot changes, so the set flag reflects the new combination.
		this._isActiveSoulGearSetEffect = this.DecideActiveSoulGear();
		SkillDataOverlappedManager.SetOverlapData(this.instanceId, soulGearData);
		if (isNotUpdateDynamicData)
		{
			return;
		}
		this.UpdateDynamicData();
	}

	public void UnsetSoulGear(long instanceID, bool isNotUpdateDynamicData = false)
	{
		InventorySoulGearData soulGearData = null;
		// Finds the first slot holding this instance and clears it. If none matches, the set flag
		// is still recomputed and null is passed to UnSetOverlapData.
		for (int i = 0; i < this.soulGear.Length; i++)
		{
			if (this.soulGear[i] != null)
			{
				if (this.soulGear[i].instanceId == instanceID)
				{
					soulGearData = this.soulGear[i];
					this.soulGear[i] = null;
					break;
				}
			}
		}
		this._isActiveSoulGearSetEffect = this.DecideActiveSoulGear();
		SkillDataOverlappedManager.UnSetOverlapData(this.instanceId, soulGearData);
		if (isNotUpdateDynamicData)
		{
			return;
		}
		this.UpdateDynamicData();
	}

	/// <summary>
	/// Returns true only when every soul gear slot is filled and each slot's setgroupid equals the
	/// one in slot 0. A single empty slot or a mismatched group gives false.
	/// </summary>
	private bool DecideActiveSoulGear()
	{
		int setGroupID = -1;
		for (int i = 0; i < this.soulGear.Length; i++)
		{
			if (this.soulGear[i] == null)
			{
				return false;
			}
			if (i == 0)
			{
				setGroupID = this.soulGear[i].data.setgroupid;
			}
			else if (setGroupID != this.soulGear[i].data.setgroupid)
			{
				return false;
			}
		}
		return true;
	}

	public void SetEquipment(long equipmentInstanceID, bool isNotUpdateDynamicData = false)
	{
		InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem(equipmentInstanceID);
		if (equipment == null)
		{
			return;
		}
		this.SetEquipment(equipment, false);
	}

	public void SetEquipment(InventoryEquipmentData equipData, bool isNotUpdateDynamicData = false)
	{
		if (equipData.data == null)
		{
			return;
		}
		// The slot index comes from the item's category and grade together, so a weapon and a
		// shield of the same grade land in different slots.
		int index = EnumFunctions.instance.GetIndex((EquipCategory)equipData.data.equipCategory, (int)equipData.data.equipGrade);
		// The manager is told about the pairing before the slot is filled and the item's
		// creatureInstanceID back-reference is set.
		InventoryEquipmentManager.instance.SetEquipItem(this.instanceId, equipData.instanceId);
		this.equipment[index] = equipData;
		equipData.creatureInstanceID = this.instanceId;
		if (isNotUpdateDynamicData)
		{
			return;
		}
		this.UpdateDynamicData();
	}

	/// <summary>
	/// Fills the slot only. Unlike SetEquipment, it neither registers the pairing with
	/// InventoryEquipmentManager nor sets the item's creatureInstanceID.
	/// </summary>
	public void SetSavedEquipment(InventoryEquipmentData equipData, bool isNotUpdateDynamicData = false)
	{
		if (equipData.data == null)
		{
			return;
		}
		int index = EnumFunctions.instance.GetIndex((EquipCategory)equipData.data.equipCategory, (int)equipData.data.equipGrade);
		this.equipment[index] = equipData;
		if (isNotUpdateDynamicData)
		{
			return;
		}
		this.UpdateDynamicData();
	}

	/// <summary>
	/// Fills the rune slot only, with no InventoryRuneManager call and no back-reference.
	/// </summary>
	public void SetSavedRune(InventoryRuneData runeData, bool isNotUpdateDynamicData = false)
	{
		if (runeData.data == null)
		{
			return;
		}
		int index = EnumFunctions.instance.GetIndex((RuneCategory)runeData.data.runeSlot, 1);
		this.Rune[index] = runeData;
		if (isNotUpdateDynamicData)
		{
			return;
		}
		this.UpdateDynamicData();
	}

	/// <summary>
	/// Needs an exact match, so any other rebirth count, a higher one included, returns false.
	/// </summary>
	public bool CanEquipRune()
	{
		return this.rebirthCount == 5;
	}

	public void SetRune(long equipmentInstanceID, bool isNotUpdateDynamicData = false)
	{
		InventoryRuneData equipment = InventoryRuneManager.instance.GetItem(equipmentInstanceID);
		if (equipment == null)
		{
			return;
		}
		this.SetRune(equipment, false);
	}

	/// <summary>
	/// Registers with InventoryRuneManager, stores the rune in the slot for its runeSlot and sets
	/// the rune's back-reference to this creature.
	/// </summary>
	public void SetRune(InventoryRuneData equipData, bool isNotUpdateDynamicData = false)
	{
		if (equipData.data == null)
		{
			return;
		}
		int index = EnumFunctions.instance.GetIndex((RuneCategory)equipData.data.runeSlot, 1);
		InventoryRuneManager.instance.SetRuneItem(this.instanceId, equipData.instanceId);
		this.Rune[index] = equipData;
		equipData.creatureInstanceID = this.instanceId;
		if (isNotUpdateDynamicData)
		{
			return;
		}
		this.UpdateDynamicData();
	}

	/// <summary>
	/// Stores and back-links the rune without touching InventoryRuneManager. It always calls
	/// UpdateDynamicData.
	/// </summary>
	public void SetRuneWithoutInventory(InventoryRuneData runeData)
	{
		if (runeData == null)
		{
			return;
		}
		int index = EnumFunctions.instance.GetIndex((RuneCategory)runeData.data.runeSlot, 0);
		this.Rune[index] = runeData;
		runeData.creatureInstanceID = this.instanceId;
		this.UpdateDynamicData();
	}

	/// <summary>
	/// Stores and back-links the item without telling InventoryEquipmentManager, then always calls
	/// UpdateDynamicData.
	/// </summary>
	public void SetEquipmentWithoutInventory(InventoryEquipmentData equipData)
	{
		if (equipData == null)
		{
			return;
		}
		int index = EnumFunctions.instance.GetIndex((EquipCategory)equipData.data.equipCategory, (int)equipData.data.equipGrade);
		this.equipment[index] = equipData;
		equipData.creatureInstanceID = this.instanceId;
		this.UpdateDynamicData();
	}

	public void UnSetEquipment(long instanceID, bool isNotUpdateDynamicData = false)
	{
		// The item is fetched from the manager to work out which slot it would occupy. An ID the
		// manager doesn't know returns early and changes nothing.
		InventoryEquipmentData equipment = InventoryEquipmentManager.instance.GetItem(instanceID);
		if (equipment == null)
		{
			return;
		}
		bool isRelease = false;
		int index = EnumFunctions.instance.GetIndex((EquipCategory)equipment.data.equipCategory, (int)equipment.data.equipGrade);
		// Clears the slot only if it holds this same instance. The manager is told to unset the
		// item either way.
		if (this.equipment[index] != null)
		{
			if (this.equipment[index].instanceId == instanceID)
			{
				this.equipment[index] = null;
				// Recomputing only when a slot was actually cleared avoids work if the item sat
				// elsewhere; passing true skips it entirely.
				if (!isNotUpdateDynamicData)
				{
					isRelease = true;
				}
			}
		}
		InventoryEquipmentManager.instance.UnSetEquipItem(instanceID);
		if (isRelease)
		{
			this.UpdateDynamicData();
		}
	}

	/// <summary>
	/// Unequips the weapon, shield and accessory of one grade. Each removal runs its own
	/// UnSetEquipment and so its own recompute.
	/// </summary>
	public void UnSetEquipmentByGrade(int grade)
	{
		InventoryEquipmentData equip = null;
		equip = this.GetEquipment(EquipCategory.Weapon, grade);
		if (equip != null)
		{
			this.UnSetEquipment(equip.instanceId, false);
		}
		equip = this.GetEquipment(EquipCategory.Shield, grade);
		if (equip != null)
		{
			this.UnSetEquipment(equip.instanceId, false);
		}
		equip = this.GetEquipment(EquipCategory.Accessory, grade);
		if (equip != null)
		{
			this.UnSetEquipment(equip.instanceId, false);
		}
	}

	public void UnSetRune(long instanceID)
	{
		InventoryRuneData equipment = InventoryRuneManager.instance.GetItem(instanceID);
		if (equipment == null)
		{
			return;
		}
		bool isRelease = false;
		int index = EnumFunctions.instance.GetIndex((RuneCategory)equipment.data.runeSlot, 1);
		if (this.Rune[index] != null)
		{
			if (this.Rune[index].instanceId == instanceID)
			{
				this.Rune[index] = null;
				isRelease = true;
			}
		}
		InventoryRuneManager.instance.UnSetRuneItem(instanceID);
		if (isRelease)
		{
			this.UpdateDynamicData();
		}
	}

	public void UnSetRuneBySlot(RuneCategory slot)
	{
		InventoryRuneData rune = null;
		// Looks the rune up with 0 as the second index argument, then removes it through
		// UnSetRune.
		rune = this.GetRune(slot, 0);
		if (rune != null)
		{
			this.UnSetRune(rune.instanceId);
		}
	}

	public void UnSetAllEquipments()
	{
		// Releases each item with the manager directly rather than through UnSetEquipment, so
		// there is one recompute at the end instead of one per item.
		for (int i = 0; i < this.equipment.Length; i++)
		{
			if (this.equipment[i] != null)
			{
				InventoryEquipmentManager.instance.UnSetEquipItem(this.equipment[i].instanceId);
				this.equipment[i] = null;
			}
		}
		this.UpdateDynamicData();
	}

	/// <summary>
	/// Each occupied slot goes through UnSetRune, which can recompute on its own, and a final
	/// recompute follows the loop.
	/// </summary>
	public void UnSetAllRunes()
	{
		for (int i = 0; i < this.Rune.Length; i++)
		{
			if (this.Rune[i] != null)
			{
				this.UnSetRune(this.Rune[i].instanceId);
			}
		}
		this.UpdateDynamicData();
	}

	/// <summary>
	/// Counts equipped items whose setgroupid equals groupID. Empty slots are skipped, so no
	/// equipment gives 0.
	/// </summary>
	public int GetSetEquipmentSameGroup(int groupID)
	{
		int sameGroupCount = 0;
		for (int i = 0; i < this.equipment.Length; i++)
		{
			if (this.equipment[i] != null)
			{
				if (this.equipment[i].data.setgroupid == groupID)
				{
					sameGroupCount++;
				}
			}
		}
		return sameGroupCount;
	}

	public void UpdateModel()
	{
		// A creature with no member model currently shown returns at once.
		GameObject go = GUIManager.instance.GetMemberModel(this.instanceId);
		if (go == null)
		{
			return;
		}
		List<InventoryEquipmentData> equipDataList = new List<InventoryEquipmentData>();
		foreach (InventoryEquipmentData equip in this.GetAllEquipment())
		{
			if (equip != null)
			{
				equipDataList.Add(equip);
			}
		}
		CreatureOption creatureOption = CreatureOptionManager.instance.GetCreatureOption(this.dataId);
		CostumeData costumeData = (this.costume != null) ? this.costume.data : null;
		// Index i holds the active soul gear of part i + 1. A part with no active gear stays null
		// in the array.
		SoulGearTable[] soulGearTables = new SoulGearTable[3];
		for (int i = 0; i < soulGearTables.Length; i++)
		{
			InventorySoulGearData soulGearData = this.GetActiveSoulGear((SoulGearParts)(i + 1));
			if (soulGearData != null)
			{
				soulGearTables[i] = soulGearData.data;
			}
		}
		bool isSetCache;
		// The isSetCache result is not used here.
		ResourceManager.SetEquipment(go, this.data, costumeData, soulGearTables, this, equipDataList, creatureOption.isShowSoulGear, out isSetCache);
	}

	public void CopyData(CreatureInfo info)
	{
		// crs_code arrives as a hex string and is converted to the numeric data ID used to build
		// the creature data.
		int dataID = DataFunc.ConvertHexU32(info.crs_code);
		base.CreateData(dataID, null);
		this.grade = info.grade;
		this.level = (int)info.crs_level;
		this.exp = info.experience;
		this.master = info.mastery;
		this.skillBaseLevel[0] = (int)info.skill_level_01;
		this.skillBaseLevel[1] = (int)info.skill_level_02;
		this.skillBaseLevel[2] = (int)info.skill_level_03;
		this.skillBaseLevel[3] = (int)info.skill_level_04;
		// A passive level that fails Global.IsInvalidValue is read as 1.
		this.skillBaseLevel[4] = (int)(Global.IsInvalidValue(info.passive_level) ? 1 : info.passive_level);
		// Only the first four skill slots are checked. Levels below 1 become 1, and levels above
		// the skill table's maxLevel are cut to it. If the table is missing, the error is logged
		// and the level is kept.
		for (int i = 0; i < this.skillBaseLevel.Length; i++)
		{
			if (i == 4)
			{
				break;
			}
			int skillId = this.skillId(i);
			if (!Global.IsInvalidValue(skillId))
			{
				if (this.skillBaseLevel[i] < 1)
				{
					Debug.LogError(string.Format("Too small number of skill level of skillID {0} of creatureCode {1}", skillId.ToString("X"), info.crs_code));
					this.skillBaseLevel[i] = 1;
				}
				else
				{
					SkillLevelTable skillLevelTable = SkillLevelTableManager.GetData(skillId);
					if (skillLevelTable == null)
					{
						Debug.LogError(string.Format("Not exist skill level table of skillID {0} of creatureCode {1}", skillId.ToString("X"), info.crs_code));
					}
					else if (this.skillBaseLevel[i] > skillLevelTable.maxLevel)
					{
						Debug.LogError(string.Format("Too big number of skill level of skillID {0} of creatureCode {1}", skillId.ToString("X"), info.crs_code));
						this.skillBaseLevel[i] = (int)skillLevelTable.maxLevel;
					}
				}
			}
		}
		// A null list leaves the existing potentials alone. A present list resets all five slots
		// first, so slots it omits end up cleared.
		if (info.potentials != null)
		{
			for (int j = 0; j < 5; j++)
			{
				this.potentials[j].Init();
			}
			foreach (PotentialInfo potential in info.potentials)
			{
				this.CopyPotential(potential);
			}
		}
		HiredInfo hiredInfo = info as HiredInfo;
		if (hiredInfo != null)
		{
			// Hired creatures carry codes rather than inventory items, so a costume with
			// costume_idx -1 and soul gear with generated instance IDs are built here. Each set
			// call also runs UpdateDynamicData.
			if (Global.IsValidValue(hiredInfo.costume_code))
			{
				CostumeInfo costumeInfo = new CostumeInfo();
				costumeInfo.costume_idx = -1L;
				costumeInfo.crs_idx = this.instanceId;
				costumeInfo.costume_code = hiredInfo.costume_code;
				this.SetCostome(new InventoryCostumeData(costumeInfo), false);
			}
			if (hiredInfo.soulgear_codes != null)
			{
				for (int k = 0; k < hiredInfo.soulgear_codes.Count; k++)
				{
					SoulGearInfo sgInfo = new SoulGearInfo();
					sgInfo.sg_idx = GameRule.instance.GenerateInstanceID();
					sgInfo.crs_idx = this.instanceId;
					sgInfo.sg_code = hiredInfo.soulgear_codes[k];
					this.SetSoulGear(new InventorySoulGearData(sgInfo, false), false);
				}
			}
		}
		// Runs once more at the end, so level, skills and potentials are reflected even when no
		// costume or soul gear was set.
		this.UpdateDynamicData();
	}

	public void UpdatePotential(PotentialInfo potential)
	{
		this.CopyPotential(potential);
		this.UpdateDynamicData();
	}

	private void CopyPotential(PotentialInfo potential)
	{
		// pt_no is 1-based: pt_no 3 fills slot 2, while 0 or 6 falls outside 0..4 and is ignored.
		int potentialNo = potential.pt_no - 1;
		if (potentialNo < 0 || potentialNo >= 5)
		{
			return;
		}
		this.potentials[potentialNo].CopyPotential(potential);
	}

	public HiredInfo ConvertCreatureData()
	{
		HiredInfo hiredInfo = new HiredInfo();
		hiredInfo.crs_idx = this.instanceId;
		// The data ID goes back out as a hex string, the form CopyData parses.
		hiredInfo.crs_code = this.dataId.ToString("X");
		hiredInfo.crs_level = (byte)this.level;
		hiredInfo.experience = this.exp;
		hiredInfo.grade = this.grade;
		hiredInfo.mastery = this.master;
		hiredInfo.skill_level_01 = (int)this.skillBaseLevel[0];
		hiredInfo.skill_level_02 = (int)this.skillBaseLevel[1];
		hiredInfo.skill_level_03 = (int)this.skillBaseLevel[2];
		hiredInfo.skill_level_04 = (int)this.skillBaseLevel[3];
		// The passive level is written as at least 1, the same floor CopyData uses when reading
		// it.
		hiredInfo.passive_level = (byte)Mathf.Max((int)this.skillBaseLevel[4], 1);
		hiredInfo.potentials = new List<PotentialInfo>();
		for (int i = 0; i < 5; i++)
		{
			// Only potential slots whose instanceID passes the validity check are exported, each
			// with pt_no set back to its 1-based number.
			if (!Global.IsInvalidValue((float)this.potentials[i].instanceID))
			{
				PotentialInfo potentialInfo = new PotentialInfo();
				potentialInfo.idx = this.potentials[i].instanceID;
				potentialInfo.pt_no = i + 1;
				potentialInfo.pt_code = this.potentials[i].dataID;
				potentialInfo.pt_phase = this.potentials[i].potentialPhase;
				potentialInfo.pt_level = this.potentials[i].potentialLevel;
				hiredInfo.potentials.Add(potentialInfo);
			}
		}
		if (this.costume != null)
		{
			hiredInfo.costume_code = this.costume.dataId.ToString();
		}
		else
		{
			hiredInfo.costume_code = null;
		}
		for (int j = 0; j < 3; j++)
		{
			InventorySoulGearData sgData = this.GetActiveSoulGear((SoulGearParts)(j + 1));
			if (sgData != null)
			{
				// The list is created only when some part has active soul gear, so a creature
				// without any keeps soulgear_codes null.
				if (hiredInfo.soulgear_codes == null)
				{
					hiredInfo.soulgear_codes = new List<string>();
				}
				hiredInfo.soulgear_codes.Add(sgData.dataId.ToString("X"));
			}
		}
		return hiredInfo;
	}

	/// <summary>
	/// The order matters here. Potential data is computed first, then skill bonus levels, then the
	/// combat power cache is dropped so the next read reflects both, and last the dimension break
	/// matching is refreshed.
	/// </summary>
	public void UpdateDynamicData()
	{
		this.UpdateDynamicPotentialData();
		this.UpdateSkillBonusLevel();
		this.SetDirtyCachedCombatPower();
		EventPostGenerator.instance.UpdateDimensionBreakMatchingPP();
	}

	private void UpdateSkillBonusLevel()
	{
		// Skipped entirely while the manager's updateDynamicPotentialData flag is off. The same
		// flag guards UpdateDynamicPotentialData.
		if (!InventoryCreatureManager.instance.updateDynamicPotentialData)
		{
			return;
		}
		// For each of the five skills, sums the levels of equipped special options that name that
		// skill. Two items carrying options for the same skill at levels 1 and 2 give a bonus of
		// 3.
		for (int j = 0; j < 5; j++)
		{
			int targetSkillID = this.skillId(j);
			// Reset to 0 before summing, so removed equipment stops counting.
			this.skillBonusLevel[j] = 0;
			if (!Global.IsInvalidValue(targetSkillID))
			{
				for (int i = 0; i < 15; i++)
				{
					if (this.equipment[i] != null)
					{
						SpecialOptionTable data = SpecialOptionTableManager.GetDataWithValue(0, this.equipment[i].randomSpecialOption);
						if (data != null)
						{
							if (targetSkillID == data.skillId)
							{
								this.skillBonusLevel[j] += data.level;
							}
						}
					}
				}
			}
		}
	}

	private void UpdateDynamicPotentialData()
	{
		if (!InventoryCreatureManager.instance.updateDynamicPotentialData)
		{
			return;
		}
		// All conversion bonuses are zeroed first, so each run starts from nothing rather than
		// adding to the previous result.
		this.mpConstUpFromHP = 0;
		this.apConstUpFromHP = 0f;
		this.hpConstUpFromMP = 0;
		this.apConstUpFromMP = 0f;
		this.crConstUpFromDR = 0f;
		this.dgrConstUpFromDR = 0f;
		this.hrConstUpFromCR = 0f;
		this.carConstUpFromHR = 0f;
		this.cadrConstUpFromCAR = 0f;
		for (int i = 0; i < 15; i++)
		{
			if (this.equipment[i] != null)
			{
				this.equipment[i].InitDynamicPotentialData();
			}
		}
		// The base stats are computed with null extra arguments and kept as the originals that the
		// conversions below scale.
		this.originalMaxHP = StatContainer.CalculateMaxHp(this, null, null, null);
		this.originalMaxMP = StatContainer.CalculateMaxMp(this, null, null, null);
		this.originalDR = StatContainer.CalculateDR(this, null, 0f, null, null);
		this.originalCR = StatContainer.CalculateCR(this, null, null, null);
		this.originalHR = StatContainer.CalculateHR(this, null, null, null);
		this.originalCAR = StatContainer.CalculateCAR(this, null, null, null);
		float tempPotentialValue = this.GetPotentialValue(PotentialType.MPConstUpFromHP);
		if (tempPotentialValue > 0f)
		{
			// A potential value of 0 or less leaves the bonus at zero. For example, 1000 max HP
			// with a value of 0.05 gives floor(50.0) = 50 MP. The AP conversions below are not
			// floored.
			this.mpConstUpFromHP = Mathf.FloorToInt((float)this.originalMaxHP * tempPotentialValue);
		}
		tempPotentialValue = this.GetPotentialValue(PotentialType.APConstUpFromHP);
		if (tempPotentialValue > 0f)
		{
			this.apConstUpFromHP = (float)this.originalMaxHP * tempPotentialValue;
		}
		tempPotentialValue = this.GetPotentialValue(PotentialType.HPConstUpFromMP);
		if (tempPotentialValue > 0f)
		{
			this.hpConstUpFromMP = Mathf.FloorToInt((float)this.originalMaxMP * tempPotentialValue);
		}
		tempPotentialValue = this.GetPotentialValue(PotentialType.APConstUpFromMP);
		if (tempPotentialValue > 0f)
		{
			this.apConstUpFromMP = (float)this.originalMaxMP * tempPotentialValue;
		}
		tempPotentialValue = this.GetPotentialValue(PotentialType.CRConstUpFromDR);
		if (tempPotentialValue > 0f)
		{
			this.crConstUpFromDR = this.originalDR * tempPotentialValue;
		}
		tempPotentialValue = this.GetPotentialValue(PotentialType.DGRConstUpFromDR);
		if (tempPotentialValue > 0f)
		{
			this.dgrConstUpFromDR = this.originalDR * tempPotentialValue;
		}
		tempPotentialValue = this.GetPotentialValue(PotentialType.HRConstUpFromCR);
		if (tempPotentialValue > 0f)
		{
			this.hrConstUpFromCR = this.originalCR * tempPotentialValue;
		}
		tempPotentialValue = this.GetPotentialValue(PotentialType.CARConstUpFromHR);
		if (tempPotentialValue > 0f)
		{
			this.carConstUpFromHR = this.originalHR * tempPotentialValue;
		}
		tempPotentialValue = this.GetPotentialValue(PotentialType.CADRConstUpFromCAR);
		if (tempPotentialValue > 0f)
		{
			this.cadrConstUpFromCAR = this.originalCAR * tempPotentialValue;
		}
		// Each item updates its own potential data after this creature's originals and bonuses are
		// set. The items were reset before the stats were computed.
		for (int j = 0; j < 15; j++)
		{
			if (this.equipment[j] != null)
			{
				this.equipment[j].UpdateDynamicPotentialData(this);
			}
		}
	}

	public int GetKind()
	{
		// The hex digits are parsed as a decimal number. Data ID 0x12345 gives "12345", then 12345
		// / 10 = 1234, and 1234 % 1000 = 234. A hex string with a letter digit makes int.Parse
		// throw.
		int withoutLastDigit = int.Parse(this.dataId.ToString("X")) / 10;
		return withoutLastDigit % 1000;
	}

	public bool IsExpeditionTeam()
	{
		return ExpeditionManager.instance.HaveMemberInExpedition(this.instanceId);
	}

	public bool IsAttackTeam()
	{
		return AttackTeamManager.instance.HaveMemberAnyTeam(this.instanceId);
	}

	/// <summary>
	/// The creature's grade bounds the slots it can use, so grade 3 allows equipment grades up to
	/// 3.
	/// </summary>
	public bool IsEnableEquipmentSlot(int equipmentGrade)
	{
		return this.grade >= equipmentGrade;
	}

	public void SetDimensionStat(HeroesInfo rawStatInfo)
	{
		this._dimensionHp = rawStatInfo.hp;
		this._dimensionMp = rawStatInfo.mp;
	}

	public void SetDimensionStat(int hp, int mp)
	{
		this._dimensionHp = hp;
		this._dimensionMp = mp;
	}

	/// <summary>
	/// Puts both values back to the -1 they start with.
	/// </summary>
	public void ResetDimensionStat()
	{
		this._dimensionHp = -1;
		this._dimensionMp = -1;
	}
}
