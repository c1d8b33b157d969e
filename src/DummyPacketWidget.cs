/*
 * Builds packet-shaped info objects (hired creatures, monsters, expeditions, friend costumes,
 * equipment and a recommended friend) from the game's data tables. Instance ids come from static
 * counters shared by every instance of this class. Each builder steps its counter down, so ids
 * stay negative and distinct per kind. Potential codes come from a shared cursor over the
 * potential table that GeneratePotential moves forward, so the results depend on the order of
 * calls.
 */
using System.Collections.Generic;
using UnityEngine;


public class DummyPacketWidget
{
	private int potentialCount = UtilFunc.GetEnumCount(typeof(PotentialType));
	
	protected static long creatureInstanceID;
	protected static long PotentialInstanceID;
	protected static int potentialIndex;
	protected static long monsterInstanceID;
	protected static long expeditionInstanceID;
	protected static ExpeditionArtifactType expeditionArtifactType;
	protected static long costumeInstanceID;
	protected static long equipmentInstanceID;
	protected static long friendInstanceID;

	/// <summary>
	/// Runs once before first use. Most counters start at -2 and friendInstanceID at -3, while
	/// potentialIndex keeps its default 0, the potential table's first entry.
	/// </summary>
	static DummyPacketWidget()
	{
		expeditionInstanceID = -2;
		expeditionArtifactType = ExpeditionArtifactType.GiantGemstone;
		costumeInstanceID = -2;
		equipmentInstanceID = -2;
		friendInstanceID = -3;
		
		creatureInstanceID = -2;
		PotentialInstanceID = -2;
		monsterInstanceID = -2;
	}

	//DataBase용, 크리쳐 등급을 기준으로 잠재력 프리셋을 결정하자
	//임시적으로 등급과 레벨만으로 생성하게 함
	public HiredInfo CreatureDataFromTable(int code, int level = 1)
	{
		CreatureData creatureData = CreatureDataManager.GetData(code);
		
		if(creatureData == null)
		{
			return null;
		}
			
		GameRule.CreatureNumberingInfo numberInfo = GameRule.GetCreatureNumbering(code);

		HiredInfo newCreature = new HiredInfo();

		// The id is taken before the decrement at the end of the method, so the first creature
		// gets -2.
		newCreature.crs_idx = creatureInstanceID;
		// Codes are written as uppercase hex, for example 255 becomes "FF".
		newCreature.crs_code = code.ToString("X");
		// The byte cast wraps levels above 255.
		newCreature.crs_level = (byte)level;
		int remainExp;
		// Job level and level are both passed zero-based, and the remaining experience is
		// discarded.
		newCreature.experience = LevelTableManager.GetMaxExpAtLevel(numberInfo.jobLevel - 1, level - 1, (GrowthType)creatureData.levelType, out remainExp);
		newCreature.grade = numberInfo.jobLevel;
		newCreature.passive_level = 1;
		newCreature.mastery = 0f;

		//애완동물 외형 무조건 없음
		newCreature.costume_code = "-1";
	
		//창조된 계급 수만큼 잠재력 슬롯 생성, DataBase에 원하는 잠재력 호출시 수정 필요
		newCreature.potentials = new List<PotentialInfo>();
		// Creates one slot per job level, numbered from 1. On a first call, job level 3 gives
		// slots 1, 2 and 3 with ids -2, -3 and -4. A job level of 0 leaves the list empty.
		for (int i = 0; i < numberInfo.jobLevel; i++)
		{
			PotentialInfo newPotential = new PotentialInfo();

			newPotential.idx = PotentialInstanceID;
			newPotential.pt_no = i + 1;
			newPotential.pt_code = GeneratePotential().potentialId;
			newPotential.pt_phase = 1 ;
			newPotential.pt_level = 1;

			newCreature.potentials.Add(newPotential);
			PotentialInstanceID--;
		}
		
		creatureInstanceID--;

		return newCreature;
	}
	
	/// <summary>
	/// Walks forward from the shared cursor, wrapping to index 0, to the first entry whose
	/// potential type differs from the entry at the cursor, and leaves the cursor there.
	/// Consecutive calls therefore never return the same type twice in a row. With types A, A, B, B
	/// and the cursor at 0, the call returns index 2; the next call skips index 3 and wraps to
	/// index 0. The loop ends only if the table holds at least two types.
	/// </summary>
	public PotentialTable GeneratePotential()
	{
		PotentialTable beforeData = PotentialTableManager.GetDataAtIndex(potentialIndex);

		while(true)
		{
			potentialIndex++;
			if(potentialIndex >= PotentialTableManager.instance.data.Length)
			{
				potentialIndex = 0;
			}

			PotentialTable data = PotentialTableManager.GetDataAtIndex(potentialIndex);

			if(beforeData.potentialtype != data.potentialtype)
			{
				beforeData = data;
				break;
			}
		}

		return beforeData;
	}
	
	/// <summary>
	/// Copies a client-side potential into the packet fields one to one, with no counter involved.
	/// </summary>
	public PotentialInfo GeneratePotential(PotentialData potentialData)
	{
		PotentialInfo newPotential = new PotentialInfo();

		newPotential.idx = potentialData.instanceID;
		newPotential.pt_no = potentialData.number;
		newPotential.pt_code = potentialData.dataID;
		newPotential.pt_phase = potentialData.potentialPhase;
		newPotential.pt_level = potentialData.potentialLevel;

		return newPotential;
	}

	//몬스터
	public MonsterInfo MonsterDataFromTable(int code, int level = 1)
	{
		CreatureData monster = CreatureDataManager.GetData(code);

		if(monster == null)
		{
			return null;
		}

		MonsterInfo newMonster = new MonsterInfo();

		// Unlike creatures, the counter drops before it is used, so the first monster gets -3.
		monsterInstanceID--;

		newMonster.mon_idx = monsterInstanceID;
		newMonster.mon_code = code.ToString("X");
		newMonster.mon_level = level;
		
		return newMonster;
	}

	/// <summary>
	/// Echoes the request's command and packet number so the reply pairs with that request, and
	/// marks the reply successful.
	/// </summary>
	public void SetDefaultResultPacketInfo(PacketCmd sendPacket, ResultPacket resultPacket)
	{
		resultPacket.CMD = sendPacket.CMD;
		resultPacket.packet_no = sendPacket.packet_no;
		resultPacket.ERROR = ErrorCodes.SUCCESS;
	}

	//원정대
	public ExpeditionGroupInfo CreateExpedition(byte index, string regionCode, long myMercenaryID, int myCreatureLevel, int myCreatureGrade, string myMercenayTableICode, long friendID, int friendCreatureLevel, int friendCreatureGrade, string friendMercenayTableICode, long friendID2, int friendCreatureLevel2, int friendCreatureGrade2, string friendMercenayTableICode2, bool isTuturial)
	{
		// The region code is hex text, parsed back to a number for the reward lookup.
		ExpeditionReward regionData = ExpeditionRewardManager.GetData(DataFunc.ConvertHexU32(regionCode));
		
		ExpeditionGroupInfo newExpedition = new ExpeditionGroupInfo();

		newExpedition.ex_idx = expeditionInstanceID;
		newExpedition.ex_slot = index;
		newExpedition.region_code = regionCode;
		newExpedition.ex_time = regionData.time;



		if(isTuturial)
		{
			newExpedition.artifact_type = -1;
		}
		else
		{
			newExpedition.artifact_type = (int)expeditionArtifactType;
		}

		newExpedition.my_crs_idx = myMercenaryID;
		newExpedition.my_crs_code = myMercenayTableICode;
		newExpedition.my_crs_level = myCreatureLevel;
		newExpedition.my_crs_grade = myCreatureGrade;

		newExpedition.friend_idx_1 = friendID;
		newExpedition.crs_code_1 = friendMercenayTableICode;
		newExpedition.crs_level_1 = friendCreatureLevel;
		newExpedition.crs_grade_1 = friendCreatureGrade;

		newExpedition.friend_idx_2 = friendID2;
		newExpedition.crs_code_2 = friendMercenayTableICode2;
		newExpedition.crs_level_2 = friendCreatureLevel2;
		newExpedition.crs_grade_2 = friendCreatureGrade2;

		// The region time is multiplied by 60 here, so a time of 30 gives 1800 left seconds.
		newExpedition.left_seconds = regionData.time * 60;

		expeditionInstanceID--;

		// The shared artifact type advances on every call, tutorial calls included, and returns to
		// GiantGemstone once the next value would be 6.
		if((int)expeditionArtifactType + 1 == 6)
		{
			expeditionArtifactType = ExpeditionArtifactType.GiantGemstone;
		}
		else
		{
			expeditionArtifactType = (ExpeditionArtifactType)((int)expeditionArtifactType + 1);
		}
		return newExpedition;
	}

	//코스튬
	public CostumeInfo_forFriend friendCostumeDataFromTable(int code, int friendCreatureDataID)
	{
		CostumeInfo_forFriend newCostume = new CostumeInfo_forFriend();

		// SetCostumeData reads costumeInstanceID before the decrement below, so the first costume
		// gets -2. The costume code is decimal text, while the creature code is hex.
		SetCostumeData(newCostume, code);
		newCostume.crs_code = friendCreatureDataID.ToString("X");
		costumeInstanceID--;

		return newCostume;
	}

	private void SetCostumeData(CostumeInfo costumeInfo, int code)
	{
		costumeInfo.costume_idx = costumeInstanceID;
		costumeInfo.crs_idx = -1;
		costumeInfo.costume_code = code.ToString();
	}
	
	public EquipmentInfo EquipmentDataFromTable(int code)
	{
		EquipmentInfo newEquipment = new EquipmentInfo();

		SetEquipmentData(code, newEquipment);
		
		return newEquipment;
	}

	private void SetEquipmentData(int code, EquipmentInfo equipmentInfo)
	{
		EquipTable itemData = EquipTableManager.GetData(code);

		// An unknown code leaves the object and the counter untouched, so EquipmentDataFromTable
		// returns an object with default fields.
		if(itemData == null)
		{
			return;
		}

		equipmentInstanceID--;

		equipmentInfo.equip_idx = equipmentInstanceID;
		equipmentInfo.crs_idx = -1;
		equipmentInfo.equip_code = code.ToString("X");
		equipmentInfo.max_enchant_cnt = 7;
		equipmentInfo.enchant_cnt = 0;
		equipmentInfo.belong_count = 0;

		equipmentInfo.options = new List<string>();
		// Adds rand option entries 0, 1 and onward while the quality exceeds the entry's position
		// plus one, up to four entries. Quality 3 adds entries 0 and 1; quality 1 or less adds
		// none.
		for(int i = 0;i < 4; i++)
		{
			RandOptionTable option = RandOptionTableManager.GetDataAtIndex(i);
			
			if(itemData.quality <= (i + 1))
			{
				break;
			}

			equipmentInfo.options.Add(option.randoptionId.ToString());
		}
	}
	
	public LordFriend CreateDungeonRecommendData()
	{
		//일시적으로 더미데이터를 생성, 친구정보 받을 서버 Packet이 생기면 수정 필요
		LordFriend friend = new LordFriend();
			
		friend.list_idx = 1;
		friend.friend_idx = -9999999;
		friend.friend_nick = StringTableManager.GetString(UIText.Mercanery);
		friend.lord_level = 1;
		friend.line = "I want to go travel";
		friend.last_play_date = UtilFunc.GetUtcNow();
		
		// Uses up creature and potential ids like any other creature, and hired_soldier stays null
		// if the code is not in the table.
		friend.hired_soldier = CreatureDataFromTable(1180933, 30);

		return friend;
	}
}
