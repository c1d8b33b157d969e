/*
 * Holds the player's server-side preset teams in one shared instance: a PresetInfo per slot, the
 * slot count and the team names. UpdatePreset builds from these a per-team list of hired creature
 * copies that carry each preset's saved equipment and runes plus matching costumes and soul gear.
 * GetCreatureDataAt, GetAllCreatureDatas and GetTeamCP read those copies, so UpdatePreset must run
 * after preset data changes. Member IDs are read straight from presetInfoList.
 */
using System.Collections.Generic;

public class PresetTeamManager
{
	//Field
	private int							_selectedPresetIndex;
	
	//Field(Server)
	private int							_slotCount				= 1;

	//Property
	public	List<string>				presetNameList			= new List<string>();
	public int slotCount
	{
		get { return _slotCount; }
	}
	
	public int selectedPresetIndex
	{
		get { return _selectedPresetIndex; }
		set { _selectedPresetIndex = value; }
	}
	
	/// <summary>
	/// The number of preset teams is the server slot count, which starts at 1.
	/// </summary>
	public int maxTeamCount
	{
		get { return slotCount; }
	}
	
	private int _maxTeamMemberCount = 1;
	public int maxTeamMemberCount
	{
		get { return _maxTeamMemberCount; }
		protected set { _maxTeamMemberCount = value; }
	}
	
	//Field(Server)
	private List<System.Collections.Generic.List<InventoryCreatureData>> _presetCreatureDatas = new List<List<InventoryCreatureData>>();

	//Field(Server)
	public List<PresetInfo> presetInfoList = new List<PresetInfo>();

	//Property(Server)
	public List<System.Collections.Generic.List<InventoryCreatureData>> presetCreatureDatas
	{
		get { return _presetCreatureDatas; }
	}

	//Function
	#region Singleton
	private static readonly PresetTeamManager _instance		= new PresetTeamManager();
	
	public static PresetTeamManager instance
	{
		get { return _instance; }
	}

	private PresetTeamManager()
	{
		maxTeamMemberCount = 5;
	}
	#endregion Singleton
	
	#region Server Data
	public void UpdateServerData(LordInfo myInfo)
	{
		if (Global.IsInvalidValue(myInfo.preset_max))
			return;
		
		bool isExtend = false;
		// An extend event fires only when a positive old count grows. For example, 2 to 3 fires
		// PresetExtend. 3 to 2 or 0 to 3 updates the count silently.
		if (_slotCount > 0)
		if (_slotCount < myInfo.preset_max)
		{
			isExtend = true;
		}

		_slotCount	= myInfo.preset_max;
		
		if (isExtend)
		{
			EventGenerator.instance.UpdatePresetInfo(PresetListPopupEventType.PresetExtend);
		}
	}

	public void UpdateServerData(List<PresetInfo> presetInfo)
	{
		presetInfoList.Clear();
		// The list is rebuilt as maxTeamCount blank presets, then each received preset is placed
		// at its preset_no. Every preset_no must be below maxTeamCount, so the slot count from
		// LordInfo should be set first.
		for (int index = 0; index < maxTeamCount; index++)
		{
			presetInfoList.Add(new PresetInfo());
		}
		
		foreach (PresetInfo info in presetInfo)
		{
			presetInfoList[info.preset_no] = info;
		}
	}
	#endregion Server Data

	#region Update(Server)
	public void UpdateServerData(PresetInfo presetInfo)
	{
		if (presetInfo == null)
			return;

		// Pads with blanks until preset_no is a valid index. With Count 2 and preset_no 4, i runs
		// 1 to 3 and adds three entries, giving Count 5. A smaller preset_no adds nothing.
		for (int i = presetInfoList.Count - 1; i < presetInfo.preset_no; i++)
			presetInfoList.Add(new PresetInfo());

		presetInfoList[presetInfo.preset_no] = presetInfo;
	}
	#endregion Update(Server)

	#region Get Set
	public InventoryCreatureData GetCreatureDataAt(int teamIndex, int memberIndex)
	{
		long creatureInstanceID	= GetMember(teamIndex, memberIndex);
		if (Global.IsInvalidValue(creatureInstanceID))
			return null;
		// Returns null for teams that UpdatePreset has not built. The creature is found by
		// instance ID, so the copies do not need to sit at their member positions.
		if (_presetCreatureDatas.Count <= teamIndex)
			return null;

		return _presetCreatureDatas[teamIndex].Find(data => data.instanceId == creatureInstanceID);
	}

	/// <summary> <para>빈 멤버를 제외하고 비어있는 인덱스를 채워 반환한다.</para> </summary>
	public List<InventoryCreatureData> GetAllCreatureDatas(int teamIndex)
	{
		List<InventoryCreatureData> datas	= new List<InventoryCreatureData>();
		for (int memberIndex = 0; memberIndex < maxTeamMemberCount; memberIndex++)
		{
			// Empty or missing members are skipped, so list positions do not match member indices.
			InventoryCreatureData data		= GetCreatureDataAt(teamIndex, memberIndex);
			if (data != null)
				datas.Add(data);
		}

		return datas;
	}

    public int GetTeamCP(int teamIndex)
    {
        int retCP = 0;

        for (int memeberIndex = 0; memeberIndex < maxTeamMemberCount; memeberIndex++)
        {
            InventoryCreatureData data = GetCreatureDataAt(teamIndex, memeberIndex);
            if (data != null)
            {
                retCP += GameRule.GetCombatPower(data);
            }
        }

        return retCP;
    }
	#endregion Get Set
	
	#region Get Set(Server)
	public long GetMember(int teamIndex, int memberIndex)
	{
		// Out-of-range team or member indices give -1, the empty-member value.
		if (0 > teamIndex || 0 > memberIndex)
			return -1;
		
		if (presetInfoList.Count <= teamIndex)
			return -1;

		if (presetInfoList[teamIndex].preset_team.Length <= memberIndex)
			return -1;

		return presetInfoList[teamIndex].preset_team[memberIndex];
	}
	
	public List<List<HiredSoldierEquip>> GetEquipments(int teamIndex)
	{
		if (0 > teamIndex)
			return new List<List<HiredSoldierEquip>>();
		
		if (presetInfoList.Count <= teamIndex)
			return new List<List<HiredSoldierEquip>>();

		// Returns the stored deck list itself. Out-of-range indices get a new empty list instead.
		return presetInfoList[teamIndex].preset_deck;
	}

	// The server's answer to a preset save: the one preset is stored, then every team is rebuilt.
	public void UpdatePreset(int presetNo, PresetInfo preset)
	{
		if (preset != null)
			preset.preset_no = presetNo;

		UpdateServerData(preset);
		UpdatePreset();
	}

	public void UpdatePreset()
	{
		// Rebuilds every team from scratch. Members not found in the creature inventory are
		// skipped, so a team list can be shorter than maxTeamMemberCount.
		_presetCreatureDatas.Clear();

		for (int teamIndex = 0; teamIndex < maxTeamCount; teamIndex++)
		{
			List<InventoryCreatureData> oneTeamData = new List<InventoryCreatureData>();
			for (int memberIndex = 0; memberIndex < maxTeamMemberCount; memberIndex++)
			{
				InventoryCreatureData originalData = InventoryCreatureManager.instance.GetItem(GetMember(teamIndex, memberIndex));
				if (originalData == null)
					continue;
				
				// Works on a hired copy with all equipment and runes removed, then applies only
				// the items saved in the preset for this member.
				InventoryCreatureData editData = new InventoryCreatureData(originalData.ConvertCreatureData(), LordType.Hired);
				editData.UnSetAllEquipments();
				editData.UnSetAllRunes();

				List<List<HiredSoldierEquip>> equipments = GetEquipments(teamIndex);
				foreach (List<HiredSoldierEquip> oneDeck in equipments)
				{
					if (oneDeck == null)
						continue;

					foreach (HiredSoldierEquip oneSlot in oneDeck)
					{
						// Deck entries apply to the member whose index equals deck_no. The slot
						// number's type decides whether equip_idx is looked up as equipment or as
						// a rune, and items no longer in the inventory are skipped.
						if (oneSlot.deck_no != memberIndex)
							continue;

						if (GameRule.instance.GetSaveSlotType(oneSlot.slot_no) == SavedSlotType.Equipment)
						{
							InventoryEquipmentData originalEquipmentData	= InventoryEquipmentManager.instance.GetItem(oneSlot.equip_idx);
							if (originalEquipmentData != null)
								editData.SetSavedEquipment(originalEquipmentData);
						}
						else
						if (GameRule.instance.GetSaveSlotType(oneSlot.slot_no) == SavedSlotType.Rune)
						{
							InventoryRuneData originalRuneData				= InventoryRuneManager.instance.GetItem(oneSlot.equip_idx);
							if (originalRuneData != null)
								editData.SetSavedRune(originalRuneData);
						}
					}
				}
				
				// Costumes and soul gear are attached when their creature ID resolves to the same
				// creature as this member's data ID.
				GameRule.CreatureNumberingInfo creatureNumbering = GameRule.GetCreatureNumbering(editData.dataId);
				// costume
				foreach (InventoryCostumeData costumeData in InventoryCostumeManager.instance.items)
				{
					GameRule.CreatureNumberingInfo costumeCreatureNumbering = GameRule.GetCreatureNumbering(costumeData.data.creatureId);
					if (!creatureNumbering.IsSameCreature(costumeCreatureNumbering))
						continue;

					editData.AddRetentionCostumes(costumeData);
				}
				// soulgear
				foreach (InventorySoulGearData soulGearData in InventorySoulGearManager.instance.items)
				{
					GameRule.CreatureNumberingInfo soulGearCreatureNumbering = GameRule.GetCreatureNumbering(soulGearData.data.creatureId);
					if (!creatureNumbering.IsSameCreature(soulGearCreatureNumbering))
						continue;

					editData.AddRetentionSoulGear(soulGearData);
				}
				// The potential-refresh flag is raised before UpdateDynamicData recomputes the
				// copy's derived data.
				InventoryCreatureManager.instance.updateDynamicPotentialData = true;
				editData.UpdateDynamicData();

				oneTeamData.Add(editData);
			}

			_presetCreatureDatas.Add(oneTeamData);
		}
	}

	public void SetTeamName(int index, string name)
	{	
		// Pads missing names with "-1". With Count 1 and index 3, entries 1 to 3 are added as
		// "-1", then entry 3 is set to name.
		for (int i = presetNameList.Count; i<=index; i++)
		{
			presetNameList.Add("-1");
		}
		presetNameList[index] = name;
	}

	public string GetTeamName(int index)
	{
		if( presetNameList.Count <= index )
		{
			// "-1" is returned for unnamed slots, matching the padding value.
			return "-1";
		}
		return presetNameList[index];
	}
	#endregion Get Set(Server)
}
