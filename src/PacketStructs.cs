/// <summary>
/// Plain data shapes for the chat connection: request bodies for login and room join/leave, message
/// and info payloads, shared equipment, soul gear and lord data, and result types that all extend
/// ChatResult_Base's integer error code and message. InventoryEquipmentDataForChat mirrors
/// InventoryEquipmentData field for field and converts in both directions. String fields mostly
/// start as empty strings rather than null, and numeric identifiers start at -1 or other nonzero
/// defaults until assigned.
/// </summary>
internal class ChatPacket_Login
{
	public long lord_idx;
	/// <summary>
	/// Starts empty rather than null, so it can be read before it is set.
	/// </summary>
	public string access_code = string.Empty;
}

internal class ChatPacket_JoinRoom
{
	public int room_no;
	public long lrd;
}

internal class ChatPacket_LeaveRoom
{
}

public class ChatPacket_Chat
{
	public string from_who = string.Empty;
	public string socket_id = string.Empty;
	public string chat_msg = string.Empty;
	public string chat_time = string.Empty;
	public string chat_idx = string.Empty;
	/// <summary>
	/// Starts at -1 rather than 0 until assigned.
	/// </summary>
	public short user_permission = -1;
}

public class ChatPacket_ChatInfo
{
	public ChatType type;
	public bool isGM;
	public ChatTabType tab_type;
	public long guild_idx;
	public string json_data = string.Empty;
	public string chat_msg = string.Empty;
	/// <summary>
	/// Starts at -1, as do the instance identifiers in the equipment and soul gear payloads.
	/// </summary>
	public long instanceId = -1;
	public string random = string.Empty;
	public GuildEvent guild_event = GuildEvent.None;
	/// <summary>
	/// Starts at -3, which differs from both 0 and the -1 used by other defaults here.
	/// </summary>
	public int is_master = -3;
}

/// <summary>
/// Flat copy of an equipment's stats for embedding in a chat message. Any field added to
/// InventoryEquipmentData must be added here and in both conversion methods, or it is silently
/// dropped.
/// </summary>
public class InventoryEquipmentDataForChat
{
	public EquipTable data;
	public float	hpEquipBonus;		// 장비 착용시의 HP 보너스
	public float	apEquipBonus;		// 장비 착용시의 AP 보너스
	public float	masteryEquipBonus;
	public float	crEquipBonus;		// 장비 착용시의 CR 보너스
	public float	drEquipBonus;		// 장비 착용시의 DR 보너스
	public float	dgrEquipBonus;		// 장비 착용시의 DGR 보너스
	public float	hrEquipBonus;		// 장비 착용시의 HR 보너스
	public float	carEquipBonus;		// 장비 착용시의 CAR 보너스
	public float	cadrEquipBonus;		// 장비 착용시의 CADR 보너스
	
	/// <summary>
	/// The -1 default passes unchanged into InventoryEquipmentData if it is never set.
	/// </summary>
	public int		enchantCount = -1;
	
	public int		randomSpecialOption;	// 특수 랜덤 옵션(CoolTimeDown), 스킬이름, 소환수 이름
	public string	specialOptionSkillName;
	public string	specialOptionSkillCreautureName;

	/// <summary>
	/// Arrays are reference types, so both conversion methods share this array with the other
	/// object instead of copying it.
	/// </summary>
	public PotentialData[] potentials;
	
	public int mpConstUpFromHP;
	public float apConstUpFromHP;
	public int hpConstUpFromMP;
	public float apConstUpFromMP;
	public float crConstUpFromDR;
	public float dgrConstUpFromDR;
	public float hrConstUpFromCR;
	public float carConstUpFromHR;
	public float cadrConstUpFromCAR;
	
	/// <summary>
	/// Builds a new InventoryEquipmentData through an object initializer; fields not listed keep
	/// that type's defaults.
	/// </summary>
	public InventoryEquipmentData SetEquipDataFromChat()
	{
		return new InventoryEquipmentData()
		{
			data = this.data,
			hpEquipBonus = hpEquipBonus,
			apEquipBonus = apEquipBonus,
			masteryEquipBonus = masteryEquipBonus,
			crEquipBonus = crEquipBonus,
			drEquipBonus = drEquipBonus,
			dgrEquipBonus = dgrEquipBonus,
			hrEquipBonus = hrEquipBonus,
			carEquipBonus = carEquipBonus,
			cadrEquipBonus = cadrEquipBonus,

			enchantCount = this.enchantCount,

			randomSpecialOption = this.randomSpecialOption,
			specialOptionSkillName = this.specialOptionSkillName,
			specialOptionSkillCreautureName = this.specialOptionSkillCreautureName,

			potentials = this.potentials,

			mpConstUpFromHP = this.mpConstUpFromHP,
			apConstUpFromHP = this.apConstUpFromHP,
			hpConstUpFromMP = this.hpConstUpFromMP,
			apConstUpFromMP = this.apConstUpFromMP,
			crConstUpFromDR = this.crConstUpFromDR,
			dgrConstUpFromDR = this.dgrConstUpFromDR,
			hrConstUpFromCR = this.hrConstUpFromCR,
			carConstUpFromHR = this.carConstUpFromHR,
			cadrConstUpFromCAR = this.cadrConstUpFromCAR,
		};
		
	}
	
	/// <summary>
	/// Overwrites every field of this instance in place. A null argument throws
	/// NullReferenceException on the first read.
	/// </summary>
	public void SetChatFromEquipData(InventoryEquipmentData equipData)
	{
		data = equipData.data;
		hpEquipBonus = equipData.hpEquipBonus;
		apEquipBonus = equipData.apEquipBonus;
		masteryEquipBonus = equipData.masteryEquipBonus;
		crEquipBonus = equipData.crEquipBonus;
		drEquipBonus = equipData.drEquipBonus;
		dgrEquipBonus = equipData.dgrEquipBonus;
		hrEquipBonus = equipData.hrEquipBonus;
		carEquipBonus = equipData.carEquipBonus;
		cadrEquipBonus = equipData.cadrEquipBonus;
		
		enchantCount = equipData.enchantCount;
		
		randomSpecialOption = equipData.randomSpecialOption;
		specialOptionSkillName = equipData.specialOptionSkillName;
		specialOptionSkillCreautureName = equipData.specialOptionSkillCreautureName;

		potentials = equipData.potentials;
		
		mpConstUpFromHP = equipData.mpConstUpFromHP;
		apConstUpFromHP = equipData.apConstUpFromHP;
		hpConstUpFromMP = equipData.hpConstUpFromMP;
		apConstUpFromMP = equipData.apConstUpFromMP;
		crConstUpFromDR = equipData.crConstUpFromDR;
		dgrConstUpFromDR = equipData.dgrConstUpFromDR;
		hrConstUpFromCR = equipData.hrConstUpFromCR;
		carConstUpFromHR = equipData.carConstUpFromHR;
		cadrConstUpFromCAR = equipData.cadrConstUpFromCAR;
	}
}

public class ChatPacket_Equipment
{
	/// <summary>
	/// Null until assigned; the acquisition identifiers below start at -1.
	/// </summary>
	public InventoryEquipmentDataForChat equipChatData;
	public EquipGoodsGetType getType = EquipGoodsGetType.None;
	public int getDungeonID = -1;
	public int getRegionID = -1;
	public int shopDataID = -1;
	public long instanceID = -1;
}

public class ChatPacket_SoulGear
{
	public InventorySoulGearData soulGearData;
	public SoulGearGoodsGetType getType = SoulGearGoodsGetType.None;
	public long instanceID = -1;
	public int dataID = -1;
}

public class ChatPacket_Lord
{
	public CreatureInfo creatureData;
	public string lord_nick = string.Empty;
	public int lord_level = -1;
}

internal class ChatPacket_JoinMessage
{
	public string nick_name;
}

internal class ChatPacket_LeaveMessage
{
	public string nick_name;
}

/// <summary>
/// ERROR is a plain int here, unlike the ErrorCodes enum used by the game's ResultPacket.
/// </summary>
internal class ChatResult_Base
{
	public int ERROR;
	public string ERROR_MSG;
}

/// <summary>
/// Adds the nick name to the shared error fields; the join, leave and error results add nothing.
/// </summary>
internal class ChatResult_Login : ChatResult_Base
{
	public string nick_name;
}

internal class ChatResult_JoinRoom : ChatResult_Base
{
}

internal class ChatResult_LeaveRoom : ChatResult_Base
{
}

internal class ChatResult_Error : ChatResult_Base
{
}

/// <summary>
/// cmd, data and message have no defaults, so the strings start as null.
/// </summary>
public class ChatPacket_Alert
{
	public long lord_idx;
	public int cmd;
	public string data;
	public string message;
}
