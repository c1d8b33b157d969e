/*
 * Holds world boss team presets as a singleton. Server data sets the slot count, the raw
 * PresetInfo per team, and the team names. UpdatePreset builds, per team, copies of owned
 * creatures fitted with that preset's saved equipment and runes plus matching costumes and soul
 * gear. GetMember reads instance IDs from presetInfoList and returns -1 for any out-of-range
 * index. GetCreatureDataAt, GetAllCreatureDatas and GetTeamCP read the rebuilt copies, so they
 * only reflect the state as of the last UpdatePreset call.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class WorldBossPresetTeamManager{
	private int _selectedPresetIndex = 0;

	/// <summary>
	/// Starts at 3 and is replaced by the server's preset_max. It also serves as the team count.
	/// </summary>
	private int _slotCount = 3;
	/// <summary>
	/// The private constructor sets this to 8, which bounds every member loop.
	/// </summary>
	private int _maxTeamMemberCount = 1;

	public List<string> presetNameList = new List<string>();
	public List<PresetInfo> presetInfoList = new List<PresetInfo>();

	private List<List<InventoryCreatureData>> _presetCreatureDatas = new List<List<InventoryCreatureData>>();

	private static readonly WorldBossPresetTeamManager _instance = new WorldBossPresetTeamManager();

	public int slotCount{
		get { 
			return _slotCount;
		}
	}
	
	public int selectedPresetIndex{
		get { 
			return _selectedPresetIndex;
		}
		set { 
			_selectedPresetIndex = value; 
		}
	}

	public int maxTeamCount{
		get{
			return _slotCount;

		}
	}

	public int maxTeamMemberCount{
		get { return _maxTeamMemberCount; }
		protected set { _maxTeamMemberCount = value; }
	}


	public List<List<InventoryCreatureData>> presetCreatureDatas{
		get {
			return _presetCreatureDatas;
		}
	}
	
	private WorldBossPresetTeamManager(){
		maxTeamMemberCount = 8;
	}

	public static WorldBossPresetTeamManager instance{
		get {
			return _instance;
		}
	}

	/// <summary>
	/// An invalid preset_max leaves the count as is. The extend event fires only when a positive
	/// count grows, for example 3 to 5; a first assignment from 0 or a shrink stays silent.
	/// </summary>
	public void UpdateServerData(LordInfo myInfo){
		if(Global.IsInvalidValue(myInfo.preset_max)){
			return;
		}
		
		bool shouldNotyfyChange = false;
		
		if(_slotCount > 0 && _slotCount < myInfo.preset_max){
			shouldNotyfyChange = true;
		}
		
		_slotCount = myInfo.preset_max;

		if(shouldNotyfyChange){
			EventGenerator.instance.UpdatePresetInfo(PresetListPopupEventType.PresetExtend);
		}
	}
	
	/// <summary>
	/// Fills one empty PresetInfo per slot, then places each server preset at its preset_no, so
	/// slots the server omits stay empty. Each preset_no must be below the slot count, or the list
	/// indexer throws.
	/// </summary>
	public void UpdateServerData(List<PresetInfo> presetInfo){
		this.presetInfoList.Clear();

		for(int i=0;i<this.maxTeamCount;i++){
			this.presetInfoList.Add(new PresetInfo());
		}
		
		foreach(PresetInfo one in presetInfo){
			this.presetInfoList[one.preset_no] = one;
		}
	}

	/// <summary>
	/// Pads the list with empty entries before storing the preset at its preset_no. A null preset
	/// is ignored.
	/// </summary>
	public void UpdateServerData(PresetInfo presetInfo){
		if(presetInfo == null){
			return;
		}

		for(int i=this.presetInfoList.Count-1;i<presetInfo.preset_no;i++){
			this.presetInfoList.Add(new PresetInfo());
		}
		
		this.presetInfoList[presetInfo.preset_no] = presetInfo;
	}
	
	/// <summary>
	/// Gets the member's instance ID, then searches that team's rebuilt copies for it. An invalid
	/// ID, or a team not yet rebuilt, gives null.
	/// </summary>
	public InventoryCreatureData GetCreatureDataAt(int teamIndex, int memberIndex){
		long creatureInstanceID = GetMember(teamIndex, memberIndex);

		if(Global.IsInvalidValue(creatureInstanceID)){
			return null;
		}
		
		if(_presetCreatureDatas.Count <= teamIndex){
			return null;
		}
		
		return _presetCreatureDatas[teamIndex].Find( data => data.instanceId == creatureInstanceID );
	}

	public List<InventoryCreatureData> GetAllCreatureDatas(int teamIndex){
		List<InventoryCreatureData> list = new List<InventoryCreatureData>();

		for(int i=0;i<this.maxTeamMemberCount;i++){
			InventoryCreatureData creatureData = GetCreatureDataAt(teamIndex, i);
			if(creatureData != null){
				list.Add( creatureData );
			}
		}

		return list;
	}

	/// <summary>
	/// Sums GameRule.GetCombatPower over the team's rebuilt members, skipping empty slots. An
	/// unknown team gives 0.
	/// </summary>
	public int GetTeamCP(int teamIndex){
		int combatPower = 0;
		for(int i=0;i<this.maxTeamMemberCount;i++){
			InventoryCreatureData data = GetCreatureDataAt(teamIndex, i);
			if(data != null){
				combatPower += GameRule.GetCombatPower(data, false);
			}
		}
		
		return combatPower;
	}

	public long GetMember(int teamIndex, int memberIndex){
		if(0 > teamIndex || 0 > memberIndex){
			return -1;
		}

		if(presetInfoList.Count <= teamIndex){
			return -1;
		}

		if(this.presetInfoList[teamIndex].preset_team.Length <= memberIndex){
			return -1;
		}
		
		return this.presetInfoList[teamIndex].preset_team[memberIndex];
	}

	/// <summary>
	/// Returns the team's stored preset_deck itself, or a new empty list for an out-of-range team.
	/// </summary>
	public List<List<HiredSoldierEquip>> GetEquipments(int teamIndex){
		if(0 > teamIndex){
			return new List<List<HiredSoldierEquip>>();
		}

		if(presetInfoList.Count <= teamIndex){
			return new List<List<HiredSoldierEquip>>();
		}

		return this.presetInfoList[teamIndex].preset_deck;
	}

	public void UpdatePreset(int presetNo, PresetInfo preset){
		// The server's answer to a preset save: the one preset is stored, then every team is rebuilt.
		if(preset != null){
			preset.preset_no = presetNo;
		}

		UpdateServerData(preset);
		UpdatePreset();
	}

	/// <summary>
	/// For each team and member slot, finds the owned creature and builds a fresh
	/// InventoryCreatureData from its converted data. All equipment and runes are then stripped, so
	/// the copy holds only what the preset saved. Deck entries whose deck_no equals the member slot
	/// supply items by slot type: equipment from the equipment inventory and runes from the rune
	/// inventory, skipping items not found.
	/// </summary>
	public void UpdatePreset(){
		_presetCreatureDatas.Clear();
		
		for(int i=0;i<maxTeamCount;i++){
			List<InventoryCreatureData> creatureDatas = new List<InventoryCreatureData>();

			for(int j=0;j<maxTeamMemberCount;j++){
				InventoryCreatureData creatureData =
					InventoryCreatureManager.instance.GetItem(GetMember(i,j));
				
				if(creatureData != null){
					InventoryCreatureData copyItem = new InventoryCreatureData(creatureData.ConvertCreatureData(), LordType.Mine);
					copyItem.UnSetAllEquipments();
					copyItem.UnSetAllRunes();
					
					List<List<HiredSoldierEquip>> deckExhibition = GetEquipments(i);
					
					foreach(List<HiredSoldierEquip> deck in deckExhibition){
						if(deck == null){
							continue;
						}
						
						foreach(HiredSoldierEquip item in deck){
							if(item.deck_no != j){
								continue;
							}
							
							if(GameRule.instance.GetSaveSlotType(item.slot_no) == SavedSlotType.Equipment){
								InventoryEquipmentData equipData =
									InventoryEquipmentManager.instance.GetItem(item.equip_idx);
								
								if(equipData != null){
									copyItem.SetSavedEquipment(equipData, false);
								}
							}
							else if(GameRule.instance.GetSaveSlotType(item.slot_no) == SavedSlotType.Rune){
								InventoryRuneData runeData =
									InventoryRuneManager.instance.GetItem(item.equip_idx);
								
								if(runeData != null){
									copyItem.SetSavedRune(runeData, false);
								}
							}
						}
					}

					// Every owned costume and soul gear that counts as the same creature is
					// attached, regardless of what the preset saved.
					GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering(copyItem.dataId);

					foreach(InventoryCostumeData costume in InventoryCostumeManager.instance.items){
						GameRule.CreatureNumberingInfo costumeNumberingInfo = GameRule.GetCreatureNumbering(costume.data.creatureId);

						if(!numberingInfo.IsSameCreature(costumeNumberingInfo)){
							continue;
						}

						copyItem.AddRetentionCostumes(costume);
					}


					foreach(InventorySoulGearData gearData in InventorySoulGearManager.instance.items){
						GameRule.CreatureNumberingInfo gearNumberingInfo = GameRule.GetCreatureNumbering(gearData.data.creatureId);

						if(!numberingInfo.IsSameCreature(gearNumberingInfo)){
							continue;
						}

						copyItem.AddRetentionSoulGear(gearData);
					}

					// The flag on InventoryCreatureManager is raised before UpdateDynamicData
					// recomputes the copy with its new gear.
					InventoryCreatureManager.instance.updateDynamicPotentialData = true;

					copyItem.UpdateDynamicData();
					
					creatureDatas.Add(copyItem);
				}
			}
			
			// A team list is added even when empty, so _presetCreatureDatas stays indexed by team.
			_presetCreatureDatas.Add(creatureDatas);
		}
	}

	/// <summary>
	/// Pads missing entries with "-1" until index exists. For example, index 2 on an empty list
	/// adds three entries, then overwrites the last.
	/// </summary>
	public void SetTeamName(int index, string name){
		for(int i = presetNameList.Count; i <= index; ++i) {
			presetNameList.Add("-1");
		}

		presetNameList[index] = name;
	}

	/// <summary>
	/// An out-of-range index returns the same "-1" placeholder used for padding.
	/// </summary>
	public string GetTeamName(int index){
		if(presetNameList.Count <= index) {
			return "-1";
		}

		return presetNameList[index];
	}

}
