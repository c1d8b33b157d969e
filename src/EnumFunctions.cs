/*
 * Singleton of conversions between game enums, strings and table indexes. Language lookups use
 * enum names and a culture-name table indexed by the enum value. Equipment, rune and growth
 * indexes are zero-based offsets from enums that start at 1. Resource and shop mappings are
 * switches that fall back to None, and the string parsers compare lower-cased names and fall back
 * to a default value.
 */
using UnityEngine;

public class EnumFunctions
{
	#region [== Instance]

	/// <summary>
	/// The constructor is private, so _instance is the only object.
	/// </summary>
	EnumFunctions() {}

	private static readonly EnumFunctions _instance = new EnumFunctions();
	
	public static EnumFunctions instance
	{
		get
		{
			return _instance;
		}
	}
	#endregion

	/// <summary>
	/// An int with no matching enum member comes back as its number in text form.
	/// </summary>
	public string GetLanguage(int index)
	{
		return ((VALRITOLanguage)index).ToString();
	}

	/// <summary>
	/// The match is exact and case-sensitive against the names of values 0 to Max-1, and lan must
	/// not be null. An unknown string falls back to English.
	/// </summary>
	public VALRITOLanguage GetLanguage(string lan)
	{
		for (int i = 0; i < (int)VALRITOLanguage.Max; i++)
		{
			if (lan.Equals(GetLanguage(i)))
				return (VALRITOLanguage)i;
		}
		return VALRITOLanguage.English;
	}

	public string GetLanguageCultureName( VALRITOLanguage language )
	{
		// Max maps to the table's trailing null, and values above Max are out of range.
		return VALRITOLanguageCultureInfo.name[(int)language];
	}

	public int GetIndex(EquipCategory category, int equipGrade)
	{
		// Each grade spans three slots. For example, a category with value 2 at grade 3 gives 1 +
		// 2*3 = 7.
		int index = (int)category - 1;

		index += ((equipGrade - 1) * 3);

		return index;
	}

	public int GetIndex(RuneCategory category, int equipGrade)
	{
		// The grade is ignored, so only the category position counts.
		int index = (int)category - 1;

		return index;
	}
	
	public EquipCategory GetEquipCategory(int index)
	{
		// Only the -1 offset is reversed, so the grade term that GetIndex adds is not removed. For
		// example, index 7 gives value 8.
		return (EquipCategory)(index + 1);
	}
	
	public int GetIndex(GrowthType growthType)
	{
		// This method and GetGrowthType are exact inverses of each other.
		return (int)growthType - 1;
	}

	public GrowthType GetGrowthType(int index)
	{
		return (GrowthType)(index + 1);
	}

	public RewardType GetRewardType(ServerResourceType serverResourceType)
	{
		switch (serverResourceType)
		{
			case ServerResourceType.Cash:			return RewardType.RedRuby;
			case ServerResourceType.Gold:			return RewardType.Gold;
			case ServerResourceType.FriendShipPoint:return RewardType.FriendshipPoint;
			case ServerResourceType.Manastone:		return RewardType.ManaStone;
			case ServerResourceType.Coin:			return RewardType.Coin;
			case ServerResourceType.Stamina:		return RewardType.Stamina;
			case ServerResourceType.Stamina_pvp:	return RewardType.PVPStaminaPotion;
			case ServerResourceType.Equipment:		return RewardType.Equipment;
			case ServerResourceType.Monster:		return RewardType.Monster;
			case ServerResourceType.Costume:		return RewardType.Costume;
			case ServerResourceType.Item:			return RewardType.Item;
			case ServerResourceType.Gene:			return RewardType.Gene;
			case ServerResourceType.Gacha:			return RewardType.Gacha;
            // Gacha, GachaSet and GuildGacha all map to Gacha, so the source cannot be recovered
            // from the result. Cash gives RedRuby and Cash_jewelry gives RealCash.
            case ServerResourceType.GachaSet:       return RewardType.Gacha;
            case ServerResourceType.GuildGacha:     return RewardType.Gacha;
			case ServerResourceType.Creature:		return RewardType.Creature;
			case ServerResourceType.Cash_jewelry:	return RewardType.RealCash;
			case ServerResourceType.LordEXP:		return RewardType.LordEXP;
			case ServerResourceType.EventCoin:		return RewardType.CoinEvent;
			case ServerResourceType.Rune:			return RewardType.Rune;
			case ServerResourceType.GachaRune:		return RewardType.GachaRune;
			case ServerResourceType.SoulGear:		return RewardType.SoulGear;
			case ServerResourceType.Select_Equip:	return RewardType.SelectEquip;
			case ServerResourceType.NightMareStamina:	return RewardType.NightMareStamina;
			case ServerResourceType.TicketDungeonTicket:	return RewardType.TicketDungeonTicket;
			case ServerResourceType.SpecialAwakening:	return RewardType.SpecialAwakening;

			default:								return RewardType.None;
		}
	}

	public int GetArtifactValue(ExpeditionArtifactType expeditionArtifactType)
	{
		switch(expeditionArtifactType)
		{
			// GiantGemstone is worth 50, the other four listed types are worth 2, and any other
			// type is worth 0.
			case ExpeditionArtifactType.GiantGemstone:		return 50;
			case ExpeditionArtifactType.GoldenPeerie:		return 2;
			case ExpeditionArtifactType.OldSword:			return 2;
			case ExpeditionArtifactType.SealedMagicBoock:	return 2;
			case ExpeditionArtifactType.OldCoin:			return 2;
		}
		return 0;
	}

    public MovingType GetMovingType(string typeName)
    {
        // The match is case-insensitive and each branch lower-cases both sides again; typeName
        // must not be null. A name with no match returns None.
        if ( MovingType.Land.ToString().ToLower().Equals(typeName.ToLower()) )
        {
            return MovingType.Land;
        }
        else if (MovingType.Plain.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.Plain;
        }
        else if (MovingType.Water.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.Water;
        }
        else if (MovingType.Swamp.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.Swamp;
        }
        else if (MovingType.Glacier.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.Glacier;
        }
        else if (MovingType.Thornbush.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.Thornbush;
        }
        else if (MovingType.Lava.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.Lava;
        }
        else if (MovingType.Poison.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.Poison;
        }
        else if (MovingType.Sky.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.Sky;
        }
        else if (MovingType.SuddenDeath.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.SuddenDeath;
        }
       
        else if (MovingType.DeepWater.ToString().ToLower().Equals(typeName.ToLower()))
        {
            return MovingType.DeepWater;
        }
        return MovingType.None;
    }

    public ChatType GetChatType(string typeName)
    {
        // The input is lower-cased once. An unknown name also returns Message, so it cannot be
        // told apart from "message".
        string type = typeName.ToLower();
        if (ChatType.Message.ToString().ToLower().Equals(type))
        {
            return ChatType.Message;
        }
        else if (ChatType.Equipment.ToString().ToLower().Equals(type))
        {
            return ChatType.Equipment;
        }
        else if (ChatType.Rebirth.ToString().ToLower().Equals(type))
        {
            return ChatType.Rebirth;
        }
        else if (ChatType.DungeonClear.ToString().ToLower().Equals(type))
        {
            return ChatType.DungeonClear;
        }
        else if (ChatType.CreatureLevelUP.ToString().ToLower().Equals(type))
        {
            return ChatType.CreatureLevelUP;
        }        
        else if (ChatType.LordLevelUP.ToString().ToLower().Equals(type))
        {
            return ChatType.LordLevelUP;
        }

        return ChatType.Message;
    }

	public ServerResourceType GetServerResourceType( ShopItemCategory shopItemCategory )
	{
		// Some names differ between the enums, such as RuneGacha to GachaRune and SelectEquip to
		// Select_Equip. An unlisted category gives None.
		switch(shopItemCategory)
		{
		case ShopItemCategory.Equipment:	return ServerResourceType.Equipment;
		case ShopItemCategory.Monster:		return ServerResourceType.Monster;
		case ShopItemCategory.Costume:		return ServerResourceType.Costume;
		case ShopItemCategory.Item:			return ServerResourceType.Item;
		case ShopItemCategory.Gene:			return ServerResourceType.Gene;
		case ShopItemCategory.SoulGear:		return ServerResourceType.SoulGear;
		case ShopItemCategory.SelectEquip:	return ServerResourceType.Select_Equip;
		case ShopItemCategory.TicketGacha:	return ServerResourceType.TicketGacha;
		case ShopItemCategory.RuneGacha:	return ServerResourceType.GachaRune;
		default:							return ServerResourceType.None;
		}
	}
}

public class VALRITOLanguageCultureInfo
{
	/// <summary>
	/// Indexed by VALRITOLanguage value, with one extra slot so Max maps to null. A new language
	/// needs Max raised and an entry placed at its numeric position.
	/// </summary>
	public static readonly string[] name = new string[(int)VALRITOLanguage.Max + 1]
	{
		 "ko-KR",		// Korean
		 "en-US",		// English
		 "ja-JP",		// Japan
		 "zh-TW",		// Taiwan
		 "th-TH",		// Thai
		 "de-DE",		// German
		 "es-ES",		// Spanish
		 "zh-CN",		// China
		 null
	};
}
