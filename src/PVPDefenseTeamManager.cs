/*
 * Holds a single four-slot PVP defense team as creature instance IDs, sends new lineups to the
 * server, and builds Mercenary-type copies of those creatures with saved gear, costumes and soul
 * gear attached. UpdateDefenseTeam must run after the members and savedEquipmentDatas are in
 * place. GetCreatureDataAt and every team total read only the mercenaryCreatureDatas list that
 * UpdateDefenseTeam fills, never the inventory directly. Slot lookups go through playedTeamIndex,
 * which is clamped to zero because only one team exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPDefenseTeamManager : TeamManager
{
	#region Init
	/// <summary>
	/// Init runs here so the member array exists before any caller reads a slot.
	/// </summary>
	public PVPDefenseTeamManager()
	{
		Init();
	}
	
	public override int playedTeamIndex
	{
		get { return _playedTeamIndex; }
		// Clamped to the range 0 to maxTeamCount - 1; with maxTeamCount of 1, any assignment such
		// as 3 or -2 becomes 0.
		set { _playedTeamIndex = UtilFunc.MinMax<int>(0, value, maxTeamCount - 1); }
	}
	
	/// <summary>
	/// True only when all four slots hold valid IDs; a team of three counts as invalid.
	/// </summary>
	public virtual bool isValidTeamComposition
	{
		get
		{
			return GetMemberCount() == maxTeamMemberCount;
		}
	}
	
	protected virtual void Init()
	{
		maxTeamCount = 1;
		maxTeamMemberCount = 4;

		// members refers to the same array object as myMembers, not a copy, so a write through
		// either is visible through the other.
		myMembers = new long[maxTeamMemberCount];
		members = myMembers;

		Clear();
	}
	#endregion
	
	#region Set Member

	/// <summary>
	/// Copies the first members.Length entries of newMembers into a fresh array, so newMembers must
	/// have at least four entries or the copy throws IndexOutOfRangeException. The copy, not the
	/// caller's array, is sent to register the defense lineup, and the local members array is not
	/// written here.
	/// </summary>
	public override void SetMemebersAsync(long[] newMembers, int attackTeamIndex = -1)
	{
		long[] prev_member = new long[members.Length];
		for (int i = 0; i < members.Length; ++i)
			prev_member[i] = newMembers[i];

		float combatPower = 0;

		for (int i = 0; i < prev_member.Length; ++i)
		{
			// combatPower 측정 
			if (Global.IsInvalidValue(prev_member[i]))
				continue;

			InventoryCreatureData unit = InventoryCreatureManager.instance.GetItem(prev_member[i]);
			if (unit != null)
			{
				combatPower += GameRule.GetCombatPower(unit, false);
			}
		}

		NetworkManager.instance.SendReqRegisterPVPDefense(prev_member);
	}

	#endregion
	
	#region Member Info
	
	/// <summary>
	/// Counts slots holding a valid ID in the played team's block of members. The block starts at
	/// playedTeamIndex * maxTeamMemberCount, which is 0 * 4 = 0 here, so indexes 0 to 3 are
	/// checked.
	/// </summary>
	public int GetMemberCount()
	{
		int count = 0;
		for (int i = 0; i < maxTeamMemberCount; ++i)	// maxTeamCountMemeberCount를 사용해도 동일. 개념이 다른데 값이 같음. and 변경될 일도 없음
		{
			int index = playedTeamIndex * maxTeamMemberCount + i;
			if (Global.IsValidValue(members[index]))
				count++;
		}
		return count;
	}

	/// <summary>
	/// Read by UpdateDefenseTeam: each entry's deck_no picks the team slot, and slot_no decides
	/// whether equip_idx names equipment or a rune. Null inner lists are skipped.
	/// </summary>
	private List<List<HiredSoldierEquip>> _savedEquipmentDatas = new List<List<HiredSoldierEquip>>();
	public List<List<HiredSoldierEquip>> savedEquipmentDatas { get { return this._savedEquipmentDatas; } set { this._savedEquipmentDatas = value; } }
	
	/// <summary>
	/// Matches the slot's instance ID against mercenaryCreatureDatas, not the inventory. It returns
	/// null for an empty slot, for an ID with no copy, and for every slot until UpdateDefenseTeam
	/// has run.
	/// </summary>
	public InventoryCreatureData GetCreatureDataAt(int memberIndex)		// "tamer"
	{
		long creatureInstanceID = GetMember(playedTeamIndex, memberIndex);
		if (Global.IsInvalidValue(creatureInstanceID))
			return null;

		return mercenaryCreatureDatas.Find((InventoryCreatureData data) => { return data.instanceId == creatureInstanceID; });
	}
	
	/// <summary>
	/// Empty or unresolved slots are dropped, so the list can hold fewer than four entries and a
	/// position need not match a slot number.
	/// </summary>
	public List<InventoryCreatureData> GetAllCreatureDatas()
	{
		List<InventoryCreatureData> ret = new List<InventoryCreatureData>();
		
		for (int i = 0; i < maxTeamMemberCount; ++i)
		{
			InventoryCreatureData data = GetCreatureDataAt(i);
			if (data != null)
				ret.Add(data);
		}
		
		return ret;
	}
	#endregion
	
	#region CombatPower
	/// <summary>
	/// 팀의 전투력을 반환
	/// </summary>
	/// <returns></returns>
	public int GetTeamCP()
	{
		// Sums over the mercenary copies, so the equipment and runes applied in UpdateDefenseTeam
		// count; empty slots are skipped and an empty team gives 0.
		int cp = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;
			
			cp += GameRule.GetCombatPower(unitFigure, false);
		}
		return cp;
	}
	#endregion
	
	#region HPAP
	/// <summary>
	/// 팀의 HP, AP 반환
	/// </summary>
	/// <returns></returns>
	public float GetTeamHP()
	{
		// Adds each copy's CalculateMaxHp result, passing null for the remaining arguments;
		// GetTeamAP below does the same with CalculateAP.
		float hp = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;

			hp += StatContainer.CalculateMaxHp(unitFigure, null, null, null);
		}
		return hp;
	}
	
	public float GetTeamAP()
	{
		float ap = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;

			ap += StatContainer.CalculateAP(unitFigure, null, 0f, 0f, null, null);
		}
		return ap;
	}
	
	/// <summary>
	/// Uses the level-based GetBaseMaxHPAtLevel instead of the CalculateMaxHp that GetTeamHP uses;
	/// GetSimplicityTeamAP pairs the same way with GetBaseAPAtLevel.
	/// </summary>
	public float GetSimplicityTeamHP()
	{
		float hp = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;

			hp += StatContainer.GetBaseMaxHPAtLevel(unitFigure, null);
		}
		return hp;
	}
	
	public float GetSimplicityTeamAP()
	{
		float ap = 0;

		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData unitFigure = GetCreatureDataAt(i);
			if (unitFigure == null)
				continue;

			ap += StatContainer.GetBaseAPAtLevel(unitFigure, null);
		}
		return ap;
	}
	#endregion
	
	#region Tyep Check
	
	/// <summary>
	/// Stops at the first copy whose jobType matches; false for an empty team or before
	/// UpdateDefenseTeam has run.
	/// </summary>
	public bool HasMemberOfJobType( JobType jobType )
	{
		for (int i = 0; i < maxTeamMemberCount; ++i)
		{
			InventoryCreatureData data = GetCreatureDataAt(i);
			if (data != null && data.jobType == jobType)
				return true;
		}
		
		return false;
	}
	#endregion

	/// <summary>
	/// Rebuilt from scratch by each UpdateDefenseTeam call; it holds at most four copies in slot
	/// order, with empty slots omitted.
	/// </summary>
	private List<InventoryCreatureData> _mercenaryCreatureDatas = new List<InventoryCreatureData>();
	public List<InventoryCreatureData> mercenaryCreatureDatas { get {return this._mercenaryCreatureDatas; } }

	/// <summary>
	/// For each slot, looks up the inventory creature and builds a new Mercenary-type
	/// InventoryCreatureData from its converted data. All equipment and runes are removed from the
	/// copy, then refilled only from saved entries for that slot. Owned costumes and soul gear of
	/// the same creature numbering are attached, and dynamic data is recomputed last so it sees
	/// every attachment.
	/// </summary>
	public void UpdateDefenseTeam()
	{
		_mercenaryCreatureDatas.Clear();
		for (int i = 0; i < maxTeamMemberCount; i++)
		{
			InventoryCreatureData inventoryData = InventoryCreatureManager.instance.GetItem(GetMember(playedTeamIndex, i));
			if (inventoryData == null)
				continue;

			InventoryCreatureData dummyData = new InventoryCreatureData(inventoryData.ConvertCreatureData(), LordType.Mercenary);
			dummyData.UnSetAllEquipments();
			dummyData.UnSetAllRunes();			//< 넣을 이유가 없으니 일단 무조건 제거

			#region r981 - 장비와 룬 설정
			foreach (List<HiredSoldierEquip> list in this._savedEquipmentDatas)
			{
				if (list == null)
					continue;

				foreach (HiredSoldierEquip item in list)
				{
					// Matched against the slot index i: for example, an item with deck_no 2 goes
					// only to the creature in slot 2. Entries from every inner list are
					// considered.
					if (item.deck_no != i)
						continue;
					// Items whose slot type is neither Equipment nor Rune are ignored, as are IDs
					// not found in the inventory managers.
					if (GameRule.instance.GetSaveSlotType(item.slot_no) == SavedSlotType.Equipment)
					{
						InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(item.equip_idx);
						if (equipData != null)
							dummyData.SetSavedEquipment(equipData, false);
					}
					else if (GameRule.instance.GetSaveSlotType(item.slot_no) == SavedSlotType.Rune)
					{
						InventoryRuneData runeData = InventoryRuneManager.instance.GetItem(item.equip_idx);
						if (runeData != null)
							dummyData.SetSavedRune(runeData, false);
					}
				}
			}
			#endregion

			#region r1050 리뉴얼과 필드시즌에서 특이사항
			// Costumes and soul gear are matched by creature numbering, not exact dataId, so any
			// owned item whose creatureId IsSameCreature accepts is attached as retention data.
			GameRule.CreatureNumberingInfo creatureNumbering = GameRule.GetCreatureNumbering(dummyData.dataId);

			//  23.10.03 코스튬 동기화
			foreach (var costumeData in InventoryCostumeManager.instance.items)
			{
				var costomeCreatureNumbering = GameRule.GetCreatureNumbering(costumeData.data.creatureId);
				if (!creatureNumbering.IsSameCreature(costomeCreatureNumbering))
					continue;

				dummyData.AddRetentionCostumes(costumeData);
			}

			//  23.10.10 영혼의장신구 동기화
			foreach (var soulGearData in InventorySoulGearManager.instance.items)
			{
				var soulGearCreatureNumbering = GameRule.GetCreatureNumbering(soulGearData.data.creatureId);
				if (!creatureNumbering.IsSameCreature(soulGearCreatureNumbering))
					continue;

				dummyData.AddRetentionSoulGear(soulGearData);
			}
			#endregion

            // The flag is set to true before UpdateDynamicData runs. PVPMonsterManager shares this
            // flag and turns it off while loading.
            InventoryCreatureManager.instance.updateDynamicPotentialData = true;
			dummyData.UpdateDynamicData();

            _mercenaryCreatureDatas.Add(dummyData);
		}
	}

    /// <summary>
    /// PVP대전 시 캐쉬가 이미 존재하는지
    /// </summary>
    /// <param name="userId"></param>
    /// <returns></returns>
    public bool IsExistVisitCacheData(long userId)
    {
        // True when GetVisitCache returns a non-null entry for userId.
        if (GetVisitCache(userId) == null)
            return false;
        else
            return true;
    }
}
