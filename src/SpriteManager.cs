/*
 * Maps game enums, ranks, grades and table rows to sprite names for UI icons, backgrounds and
 * illustrations. Nearly every method is a static switch that returns a fixed name and falls back
 * to an empty string when the input has no case, so callers must treat empty as "no sprite". A few
 * methods read item, creature or expedition tables. Several shop and expedition methods cut an
 * "ATLAS#SPRITE" display string down through GetSpriteAsAtlasTableDisplay, and those paths can
 * also return null. The class has no fields, so results depend only on the arguments and the
 * shared singletons or tables that are read.
 */
using UnityEngine;

public class SpriteManager
{
    #region BattleResultService
    /// <summary>
    /// Returns the HUD crystal sprite for a battle advantage kind; any other value yields an empty
    /// string.
    /// </summary>
    public static string GetHUDCrystal(BattleAdvantageKind type)
    {
        switch (type)
        {
            case BattleAdvantageKind.Normal: return "UI_Battle_Hud_04_0004";
            case BattleAdvantageKind.DamageRateBonus: return "UI_Battle_Hud_04_0005";
            case BattleAdvantageKind.MovingBonus: return "UI_Battle_Hud_04_0006";
            case BattleAdvantageKind.Damaged: return "UI_Battle_Hud_04_0007";
            default: return string.Empty;
        }
    }
    /// <summary>
    /// Job icons follow the case order, so Rock, Scissors, Paper and Max take suffixes 0001 to
    /// 0004; other values give an empty string.
    /// </summary>
    public static string GetJobType(JobType type)
    {
        switch (type)
        {
            case JobType.Rock: return "UI_Icon_01_0001";
            case JobType.Scissors: return "UI_Icon_01_0002";
            case JobType.Paper: return "UI_Icon_01_0003";
            case JobType.Max: return "UI_Icon_01_0004";
            default: return string.Empty;
        }
    }
    /// <summary>
    /// Defense maps to the 0001 sprite and Normal to 0002; any other stance returns empty.
    /// </summary>
    public static string GetBattleStanceType(BattleStanceType type)
    {
        switch (type)
        {
            case BattleStanceType.Normal: return "UI_Battle_Hud_02_0002";
            case BattleStanceType.Defense: return "UI_Battle_Hud_02_0001";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Combat types map one-to-one onto consecutive sprites 0101 to 0105, in the order Defense,
    /// Offense, Balance, Scope, Support.
    /// </summary>
    public static string GetCombatType(CombatType type)
    {
        switch (type)
        {
            case CombatType.Defense: return "UI_Battle_02_0101";
            case CombatType.Offense: return "UI_Battle_02_0102";
            case CombatType.Balance: return "UI_Battle_02_0103";
            case CombatType.Scope: return "UI_Battle_02_0104";
            case CombatType.Support: return "UI_Battle_02_0105";
            default: return string.Empty;
        }
    }
    #endregion

    /// <summary>
    /// Resolves a reward icon in three ways: fixed sprite names, helper methods for diamonds and
    /// divert tickets, and live lookups in the item table or the event manager. RealCash shares the
    /// RedRuby sprite, and PVPStamina shares the PVPStaminaPotion sprite. Any reward type not
    /// listed, including RevivalStone, falls through to the empty string at the end.
    /// </summary>
    public static string GetRewardType(RewardType type)
    {
        switch (type)
        {
            case RewardType.ManaStone: return "UI_Icon_02_0005";
            case RewardType.Gold: return "UI_Icon_02_0002";
            case RewardType.RedRuby: return "UI_Icon_02_0003";
            case RewardType.LordEXP: return "UI_Icon_02_0007";
            case RewardType.FriendshipPoint: return "UI_Icon_02_0004";
            case RewardType.Stamina: return "UI_Icon_02_0001";
            case RewardType.Coin: return "UI_Icon_02_0014";
            case RewardType.PVPStaminaPotion: return "UI_Icon_02_0016";
            case RewardType.DimensionStaminaPoint: return "UI_Icon_02_0015";
            case RewardType.HeroEXP: return "UI_Icon_02_0018";
            case RewardType.Gene: return "UI_Icon_04_0001";
            case RewardType.PerpectGene: return "UI_Icon_02_0009";
            case RewardType.UnknownGene: return "Icon_DNA_1_1";
            case RewardType.HonorCoin: return "UI_Icon_02_0008";
            case RewardType.PVPStamina: return "UI_Icon_02_0016";
            case RewardType.RealCash: return "UI_Icon_02_0003";
            // Reads the current coin event display string from the event manager singleton and
            // strips its atlas prefix, so a null or unsplittable value ends as an empty string
            // rather than an exception.
            case RewardType.CoinEvent: return GetSpriteAsAtlasTableDisplay(EventManager.instance.coinEventSprite);
            case RewardType.Diamond: return GetDiamondItemImageName();
            case RewardType.PerpectDivert: return GetPerpectDivertItemImageName();
            // Divert grades 1 to 5 pass their grade number to GetDivertItemImageName, which maps
            // it to the matching ticket icon.
            case RewardType.Divert1Grade: return GetDivertItemImageName(1);
            case RewardType.Divert2Grade: return GetDivertItemImageName(2);
            case RewardType.Divert3Grade: return GetDivertItemImageName(3);
            case RewardType.Divert4Grade: return GetDivertItemImageName(4);
            case RewardType.Divert5Grade: return GetDivertItemImageName(5);
            case RewardType.SoulStone: return "Icon_SoulStone_01";
            case RewardType.SoulGearChangePiece: return "Icon_SoulPrint_00";
            case RewardType.SoulGearChange: return "Icon_SoulBook_00";
            case RewardType.SoulGearChangeForMark: return "Icon_SoulBook_01";
            case RewardType.GuildRaidKey: return "UI_Icon_02_0100";
            // Defense and world boss coins take their icon from the item table by a fixed id, so
            // the sprite follows table data; a missing item gives an empty string instead of a
            // null dereference.
            case RewardType.DefenseCoin1: 
                Item defenseCoin01 = ItemManager.GetItem(2097153);
                if (defenseCoin01 == null) return string.Empty;
                return defenseCoin01.itemImage;
            case RewardType.DefenseCoin2:
                Item defenseCoin02 = ItemManager.GetItem(2097154);
                if (defenseCoin02 == null) return string.Empty;
                return defenseCoin02.itemImage;
            case RewardType.DefenseCoin3:
                Item defenseCoin03 = ItemManager.GetItem(2097155);
                if (defenseCoin03 == null) return string.Empty;
                return defenseCoin03.itemImage;
            case RewardType.SweepItem: return "Icon_ClearTicket_00";
            case RewardType.NightMareStamina: return "UI_Table_02_001";
            case RewardType.CapsuleKey:  return "Icon_CapsuleKey_01";
            case RewardType.CostumeVoucher: return "Icon_CostumeVoucher_01";
            case RewardType.BingoTicket: return "UI_75_0015";
            case RewardType.WorldBossCoin:
                Item worldBossCoin = ItemManager.GetItem(2621441);
                if (worldBossCoin == null) return string.Empty;
                return worldBossCoin.itemImage;
            case RewardType.WorldBossTube: return "Icon_RescueTube_01";
        }
        // Reached by every reward type that has no case above.
        return string.Empty;
    }

    /// <summary>
    /// Smelting materials form four families of five tiers. The family picks the first digit of the
    /// icon name and the tier picks the second, e.g. MediumMithril is family 3, tier 2, giving
    /// "Icon_Equip_3-2"; the generic Low to Special set uses family 0.
    /// </summary>
    public static string GetSmeltMaterialType(SmeltMaterialType type)
    {
        switch (type)
        {
            case SmeltMaterialType.RowOrichalcon: return "Icon_Equip_1-1";
            case SmeltMaterialType.MediumOrichalcon: return "Icon_Equip_1-2";
            case SmeltMaterialType.HighOrichaIcon: return "Icon_Equip_1-3";
            case SmeltMaterialType.BestHighOrichalcon: return "Icon_Equip_1-4";
            case SmeltMaterialType.SpecialHighOrichalcon: return "Icon_Equip_1-5";

            case SmeltMaterialType.RowAdamantium: return "Icon_Equip_2-1";
            case SmeltMaterialType.MediumAdamantium: return "Icon_Equip_2-2";
            case SmeltMaterialType.HighAdamantium: return "Icon_Equip_2-3";
            case SmeltMaterialType.BestHighAdamantium: return "Icon_Equip_2-4";
            case SmeltMaterialType.SpecialAdamantium: return "Icon_Equip_2-5";

            case SmeltMaterialType.RowMithril: return "Icon_Equip_3-1";
            case SmeltMaterialType.MediumMithril: return "Icon_Equip_3-2";
            case SmeltMaterialType.HighMithril: return "Icon_Equip_3-3";
            case SmeltMaterialType.BestHighMithril: return "Icon_Equip_3-4";
            case SmeltMaterialType.SpecialMithril: return "Icon_Equip_3-5";

            case SmeltMaterialType.Low: return "Icon_Equip_0-1";
            case SmeltMaterialType.Medium: return "Icon_Equip_0-2";
            case SmeltMaterialType.High: return "Icon_Equip_0-3";
            case SmeltMaterialType.Best: return "Icon_Equip_0-4";
            case SmeltMaterialType.Special: return "Icon_Equip_0-5";
        }
        return string.Empty;
    }

    /// <summary>
    /// Option change stones continue the same naming as family 4, with tiers 1 to 5 running from
    /// Row to SpecialHigh.
    /// </summary>
    public static string GetOptionChangeStoneType(OptionChangeStoneType type)
    {
        switch (type)
        {
            case OptionChangeStoneType.RowOptionChangeStone : return "Icon_Equip_4-1";
            case OptionChangeStoneType.MediumOptionChangeStone: return "Icon_Equip_4-2";
            case OptionChangeStoneType.HighOptionChangeStone: return "Icon_Equip_4-3";
            case OptionChangeStoneType.BestHighOptionChangeStone: return "Icon_Equip_4-4";
            case OptionChangeStoneType.SpecialHighOptionChangeStone: return "Icon_Equip_4-5";
        }
        return string.Empty;
    }

    /// <summary>
    /// Differs from GetRewardType for shop prices: Stamina uses the 0099 sprite instead of 0001,
    /// RealCash returns empty, and RevivalStone has an icon here although GetRewardType has no case
    /// for it.
    /// </summary>
    public static string GetShopMoneyIconName(RewardType type)
    {
        switch( type )
        {
            case RewardType.Gold: return "UI_Icon_02_0002";
            case RewardType.ManaStone: return "UI_Icon_02_0005";
            case RewardType.RealCash: return string.Empty; 
            case RewardType.RedRuby: return "UI_Icon_02_0003";
            case RewardType.Coin: return "UI_Icon_02_0014";
            case RewardType.Stamina: return "UI_Icon_02_0099";
            case RewardType.FriendshipPoint: return "UI_Icon_02_0004";
            case RewardType.PVPStaminaPotion: return "UI_Icon_02_0016";
            case RewardType.RevivalStone: return "UI_75_0001";
            case RewardType.HonorCoin: return "UI_Icon_02_0008";
            case RewardType.SoulStone: return "Icon_SoulStone_01";
            case RewardType.SoulGearChangePiece:  return "Icon_SoulPrint_00";
            case RewardType.GuildRaidKey: return "UI_Icon_02_0100";
            case RewardType.CapsuleKey :  return "Icon_CapsuleKey_01";
            case RewardType.CostumeVoucher: return "Icon_CostumeVoucher_01";
        }
        return string.Empty;
    }

    #region ArtifactGetService
    /// <summary>
    /// Each expedition artifact maps to a UI_75 sprite; GiantGemstone shares its name with the
    /// RevivalStone shop icon.
    /// </summary>
    public static string GetArtifactSpriteName( ExpeditionArtifactType expeditionArtifactType )
    {
        switch( expeditionArtifactType )
        {
            case ExpeditionArtifactType.GiantGemstone: return "UI_75_0001";
            case ExpeditionArtifactType.GoldenPeerie: return "UI_75_0002";
            case ExpeditionArtifactType.OldSword: return "UI_75_0003";
            case ExpeditionArtifactType.SealedMagicBoock: return "UI_75_0004";
            case ExpeditionArtifactType.OldCoin: return "UI_75_0005";
        }
        return string.Empty;
    }
    #endregion

    /// <summary>
    /// The transcend flag is checked before the quality switch, so a transcended item always gets
    /// the 06 background whatever its quality; otherwise Normal to Legend map to 01 to 05.
    /// </summary>
    public static string GetEquipBackgroundAsQuality( EquipQuality quality , bool isTranscend )
    {
        if( isTranscend == true ) return "UI_Table_Item_06";
        
        switch (quality)
        {
            case EquipQuality.Normal: return "UI_Table_Item_01";
            case EquipQuality.Rare: return "UI_Table_Item_02";
            case EquipQuality.Epic: return "UI_Table_Item_03";
            case EquipQuality.Unique: return "UI_Table_Item_04";
            case EquipQuality.Legend: return "UI_Table_Item_05";
        }
        return string.Empty;
    }

    /// <summary>
    /// Same mapping as the equipment background, applied to rune quality, so equal qualities share
    /// the same sprite names.
    /// </summary>
    public static string GetRuneBackgroundAsQuality(RuneQuality quality, bool isTranscend)
    {
        if (isTranscend == true) return "UI_Table_Item_06";

        switch (quality)
        {
            case RuneQuality.Normal: return "UI_Table_Item_01";
            case RuneQuality.Rare: return "UI_Table_Item_02";
            case RuneQuality.Epic: return "UI_Table_Item_03";
            case RuneQuality.Unique: return "UI_Table_Item_04";
            case RuneQuality.Legend: return "UI_Table_Item_05";
        }
        return string.Empty;
    }

    /// <summary>
    /// Only slots 1 to 3 have a background; slot 0, negatives and anything above 3 return empty.
    /// </summary>
    public static string GetRuneBackgroundAsSlot(int RuneSlot)
    {
        switch (RuneSlot)
        {
            case 1: return "UI_Table_Rune_01";//Lv3
            case 2: return "UI_Table_Rune_02";//Lv5
            case 3: return "UI_Table_Rune_03";//Lv10
        }
        return string.Empty;
    }

    /// <summary>
    /// Grades 1 to 6 map to item table sprites in a non-sequential order; grades 3, 4, 5 and 6
    /// share their names with the set grade icons B, A, S and SS returned by GetEquipSetGradeIcon.
    /// </summary>
    public static string GetRuneGradeSprite(int RuneGrade)
    {
        switch (RuneGrade)
        {
            case 1: return "UI_Table_Item_26";//초급
            case 2: return "UI_Table_Item_25";//중급
            case 3: return "UI_Table_Item_24";//상급
            case 4: return "UI_Table_Item_21";//특상
            case 5: return "UI_Table_Item_22";//초월 일반
            case 6: return "UI_Table_Item_23";//초월 특수
        }
        return string.Empty;
    }

    /// <summary>
    /// Platinum backgrounds use the 30 to 34 range. Normal quality has no platinum background and
    /// returns empty, the same as an unknown quality, while the transcend flag is still checked
    /// first.
    /// </summary>
    public static string GetPlatinumEquipBackgroundAsQuality( EquipQuality quality, bool isTranscend )
    {
        if( isTranscend == true ) return "UI_Table_Item_34";

        switch( quality )
        {
            case EquipQuality.Normal: return string.Empty;
            case EquipQuality.Rare: return "UI_Table_Item_30";
            case EquipQuality.Epic: return "UI_Table_Item_31";
            case EquipQuality.Unique: return "UI_Table_Item_32";
            case EquipQuality.Legend: return "UI_Table_Item_33";
        }
        return string.Empty;
    }

    /// <summary>
    /// Set equipment backgrounds use the 11 to 16 range, with the same transcend-first rule as the
    /// plain equipment background.
    /// </summary>
    public static string GetEquipSetBackgroundAsQuality( EquipQuality quality, bool isTranscend )
    {
        if( isTranscend == true ) return "UI_Table_Item_16";

        switch( quality )
        {
            case EquipQuality.Normal: return "UI_Table_Item_11";
            case EquipQuality.Rare: return "UI_Table_Item_12";
            case EquipQuality.Epic: return "UI_Table_Item_13";
            case EquipQuality.Unique: return "UI_Table_Item_14";
            case EquipQuality.Legend: return "UI_Table_Item_15";
        }
        return string.Empty;
    }

    /// <summary>
    /// Reuses four rune grade sprites, so B, A, S and SS look the same as rune grades 3, 4, 5 and
    /// 6.
    /// </summary>
    public static string GetEquipSetGradeIcon( EquipmentSetSecreteGrade grade )
    {
        switch( grade )
        {
            case EquipmentSetSecreteGrade.B: return "UI_Table_Item_24";
            case EquipmentSetSecreteGrade.A: return "UI_Table_Item_21";
            case EquipmentSetSecreteGrade.S: return "UI_Table_Item_22";
            case EquipmentSetSecreteGrade.SS: return "UI_Table_Item_23";
        }

        return string.Empty;
    }

    /// <summary>
    /// Picks one of two fixed sprites; there is no empty fallback, since every input has a result.
    /// </summary>
    public static string GetEquipSpecialGrade( bool isSpecial )
    {
        if( isSpecial == true ) return "UI_70_0106";
        return "UI_70_0104";
    }

    /// <summary>
    /// Each emoticon sprite is the enum name with an "Emoti_" prefix, written out case by case, so
    /// a member without a case here returns empty.
    /// </summary>
    public static string GetEmoticonType( EmoticonType type )
    {
        switch( type )
        {
            case EmoticonType.Happy: return "Emoti_Happy";
            case EmoticonType.Angry: return "Emoti_Angry";
            case EmoticonType.Gloomy: return "Emoti_Gloomy";
            case EmoticonType.Nonsense: return "Emoti_Nonsense";
            case EmoticonType.Bling: return "Emoti_Bling";
            case EmoticonType.Surprise: return "Emoti_Surprise";
            case EmoticonType.Question: return "Emoti_Question";
            case EmoticonType.Annoy: return "Emoti_Annoy";
            case EmoticonType.Ellipsis: return "Emoti_Ellipsis";
            case EmoticonType.Enjoy: return "Emoti_Enjoy";
            case EmoticonType.Fear: return "Emoti_Fear";
            case EmoticonType.Heart: return "Emoti_Heart";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the member's own name as the sprite name for the two known values, and empty for
    /// anything else.
    /// </summary>
    public static string GetEmptyIllustSpriteName( EmptyIllust type )
    {
        switch (type)
        {
            case EmptyIllust.Lord: return "Lord";
            case EmptyIllust.Empty: return "Empty";
        }
        return string.Empty;
    }

    /// <summary>
    /// Collects the name in a local that starts empty, so an unmatched moving type returns empty;
    /// SuddenDeath reuses the poison tile sprite.
    /// </summary>
    public static string GetMoveTypeSpriteName(MovingType type)
    {
        string sprite = string.Empty;
        switch(type)
        {
            case MovingType.Land: sprite = "Tile_land"; break;
            case MovingType.Plain: sprite = "Tile_plain"; break;
            case MovingType.Water: sprite = "Tile_water"; break;
            case MovingType.Swamp: sprite = "Tile_swamp"; break;
            case MovingType.Glacier: sprite = "Tile_glacier"; break;
            case MovingType.Thornbush: sprite = "Tile_thornbush"; break;
            case MovingType.Lava: sprite = "Tile_lava"; break;
            case MovingType.Poison: sprite = "Tile_poison"; break;
            case MovingType.Sky: sprite = "Tile_sky"; break;
            case MovingType.SuddenDeath: sprite = "Tile_poison"; break;
            case MovingType.DeepWater: sprite = "Tile_deepwater"; break;
        }

        return sprite;
    }

    /// <summary>
    /// SS down to B map to score sprites 0005 down to 0002. None and any other value return empty,
    /// unlike the guild raid and world boss graders, which fall back to 0001.
    /// </summary>
    public static string GetScoreGradeSprite(ScoreGradeType type)
    {
        string resource = string.Empty;
        switch (type)
        {
            case ScoreGradeType.SS: resource = "UI_Score_01_0005"; break;
            case ScoreGradeType.S: resource = "UI_Score_01_0004"; break;
            case ScoreGradeType.A: resource = "UI_Score_01_0003"; break;
            case ScoreGradeType.B: resource = "UI_Score_01_0002"; break;
            case ScoreGradeType.None: resource = string.Empty; break;
            default: break;
        }
        return resource;
    }

    /// <summary>
    /// Two background kinds map to SubScene_BG_01 and 02; anything else returns empty.
    /// </summary>
    public static string GetSubScenarioBackground(SubScenarioBackgroundType type)
    {
        switch (type)
        {
            case SubScenarioBackgroundType.OutsideBackground: return "SubScene_BG_01";
            case SubScenarioBackgroundType.InteriorBackground: return "SubScene_BG_02";
        }

        return string.Empty;
    }

    /// <summary>
    /// Appends the region number without padding or range checks, e.g. region 3 gives
    /// "UI_game_WorldMap_3" and region 12 gives "UI_game_WorldMap_12".
    /// </summary>
    public static string GetWorldRegionSprite(int regionNo)
    {
        return "UI_game_WorldMap_" + regionNo;
    }

    /// <summary>
    /// Chooses the title logo from the configured language. Japanese and any language without a
    /// case use the English logo, so this never returns empty.
    /// </summary>
    public static string GetTitleLogoSprite()
    {
        switch (GameConfig.instance.language)
        {
            case VALRITOLanguage.Korean: return "GUI_Title_BI_K";
            case VALRITOLanguage.English: return "GUI_Title_BI_E";
            case VALRITOLanguage.Japanese: return "GUI_Title_BI_E";
            case VALRITOLanguage.Chinese_CN: return "GUI_Title_BI_Cn";
            case VALRITOLanguage.Chinese: return "GUI_Title_BI_C";
            case VALRITOLanguage.Thai: return "GUI_Title_BI_TH";
        }
        return "GUI_Title_BI_E";
    }

    /// <summary>
    /// Ranks 1 to 20 get the 0010 trophy and 21 to 50 get the 0011 trophy. The third test is only
    /// reached for ranks 51 to 200, because 50 already matched the second. Rank 0, negatives and
    /// ranks above 200 get no trophy.
    /// </summary>
    public static string GetInfinityRankTrophy(int rank)
    {
        if (rank >= 1 && rank <= 20)
            return "UI_Icon_02_0010";
        else if (rank >= 21 && rank <= 50)
            return "UI_Icon_02_0011";
        else if (rank >= 50 && rank <= 200)
            return "UI_Icon_02_0012";

        return string.Empty;
    }

    /// <summary>
    /// Maps set grades to set item sprites: B uses 04, while A, S and SS use 01 to 03.
    /// </summary>
    public static string GetSetEquipSecretGrade(EquipmentSetSecreteGrade type)
    {
        switch (type)
        {
            case EquipmentSetSecreteGrade.B: return "UI_Set_Item_04";
            case EquipmentSetSecreteGrade.A: return "UI_Set_Item_01";
            case EquipmentSetSecreteGrade.S: return "UI_Set_Item_02";
            case EquipmentSetSecreteGrade.SS: return "UI_Set_Item_03";
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns a fixed name; GetRewardType routes Diamond rewards through here.
    /// </summary>
    public static string GetDiamondItemImageName()
    {
        return "Icon_Diamond_01";
    }

    /// <summary>
    /// Fixed icon for the PerpectDivert reward, reached from GetRewardType.
    /// </summary>
    public static string GetPerpectDivertItemImageName()
    {
        return "Icon_ChangeTicket_00";
    }


    /// <summary>
    /// Grades 1 to 5 map to ticket icons 01 to 05, e.g. grade 3 gives "Icon_ChangeTicket_03"; grade
    /// 0, negatives and grades above 5 return empty.
    /// </summary>
    public static string GetDivertItemImageName(int equipGrade)
    {
        switch(equipGrade)
        {
            case 1: return "Icon_ChangeTicket_01";
            case 2: return "Icon_ChangeTicket_02";
            case 3: return "Icon_ChangeTicket_03";
            case 4: return "Icon_ChangeTicket_04";
            case 5: return "Icon_ChangeTicket_05";
        }
        return string.Empty;
    }

    public static string GetDefenseRegionSpriteName(bool isRegion, string number)
    {
        // isRegion : 지역 / 지도
        if (isRegion) return string.Format("GUI_Defense_Icon_{0}", number);
        // The number string is inserted exactly as given, so "05" and "5" produce different names,
        // e.g. "GUI_Defense_Map_05" versus "GUI_Defense_Map_5".
        return string.Format("GUI_Defense_Map_{0}", number);
    }


    public static string GetShopCategory(ShopData shopdata)
    {
        // The raw category number is cast to ShopCategory before the switch; a number with no
        // named member matches no case and returns empty.
        ShopCategory shopCategory = (ShopCategory)shopdata.category;
        switch(shopCategory)
        {
            case ShopCategory.Jewel:return "UI_Icon_02_0003";
            case ShopCategory.StaminaPotionItem: return "UI_Icon_02_0099";
            case ShopCategory.Gold: return "UI_Icon_02_0002";
            case ShopCategory.ManaStone: return "UI_Icon_02_0005";
            case ShopCategory.FunctionalItem:
                // Functional items show the icon of the item whose id the shop row holds; a
                // missing item gives empty.
                Item item = ItemManager.GetItem(shopdata.itemId);
                if (item == null) return string.Empty;
                return item.itemImage;
            // 다른 이미지가 사용되는 상점 아이템
            case ShopCategory.RandomPickItem:
            // Both random pick categories go through GetSpriteAsShopData, which returns null
            // rather than empty when the row has no valid display string, so this method can
            // return null too.
            case ShopCategory.Random3PickSetItem:
                return GetSpriteAsShopData(shopdata);

        }

        return string.Empty;
    }
    
    /// <summary>
    ///  크리쳐의 스프라이트 이름을 가져온다.( 로드 유저, 크리처 데이터, 크리쳐 등급에 따른 스프라이트 이름)
    /// </summary>
    /// <param name="invenCreatureData">유저 데이터</param>
    /// <param name="creatureData">크리쳐 데이터</param>
    /// <param name="grade">계산할 크리쳐 등급</param>
    /// <returns></returns>
    public static string CreatureSpriteName(InventoryCreatureData invenCreatureData, CreatureData creatureData, int grade = 1)
    {
        // Resolves the icon in priority order: an owned creature's stored icon name, then the
        // lord's gender icon for a lord table id, then the grade-adjusted creature row, then the
        // base creature's icon when grade is 0.
        string returnSpriteName = string.Empty;

        // NPC 일때..
        if (invenCreatureData == null)
        {
            // 로드 체크.
            if (creatureData != null && GameRule.instance.IsLordTableID(creatureData.creatureId) == true)
            {
                // Lord entries ignore grade and take the icon from the current lord's gender data.
                returnSpriteName = LordUserManager.instance.lordData.lordGenderData.creatureIcon;
            }
            else
            {
                // When both the inventory entry and creatureData are null, the result stays empty.
                if(creatureData != null)
                {
                    if (grade != 0)
                    {
                        // GameRule derives the creature id for the requested grade from the base
                        // id. If no table row exists for that id, the result stays empty instead
                        // of falling back to the base icon.
                        int CreatureID = GameRule.GetCreatureID(creatureData.creatureId, grade);
                        CreatureData tempData = CreatureDataManager.GetData(CreatureID);
                        if (tempData == null)
                            returnSpriteName = string.Empty;
                        else
                        {
                             returnSpriteName = tempData.creatureIcon; 
                        }
                    }
                    else
                        returnSpriteName = creatureData.creatureIcon; 
                }
            }
        }
        // 일반 유저 일때..
        else
        {
           // For owned creatures the stored icon name is used as is; creatureData and grade are
           // not read.
           returnSpriteName = invenCreatureData.iconName; 
        }

        return returnSpriteName;
    }

    #region ShopData


    /// <summary>
    /// 샵 데이터를 스프라이트 전용 스트링으로 바꾼다. 
    /// ATLAS_RESOURCE#SPRITE_NAME -> SPRITE_NAME
    /// </summary>
    /// <param name="data">아이템 데이터(이름 확인를 위한 데드라인 체크용)</param>
    /// <returns>스프라이트 전용 스트링 값</returns>
    public static string GetSpriteAsShopData(ShopData data)
    {
     
        // Returns null, not an empty string, for a null row or an invalid display value, while a
        // valid display without '#' ends as empty in the splitter, so callers can see two
        // different "no sprite" results.
        if (data == null || Global.IsInvalidValue(data.display) == true)
        {
            return null;
        }

        return GetSpriteAsAtlasTableDisplay(data.display, data.name);
    }

    /// <summary>
    /// ATLAS_RESOURCE#SPRITE_NAME -> SPRITE_NAME
    /// 스프라이트에서 가져오는 이유는 이브잔지처럼 온오프 시간동안만 아틀라스에 넣어주기 위해서임(180101)
    /// </summary>
    /// <param name="shopDisplay"></param>
    /// <returns></returns>
    public static string GetSpriteAsAtlasTableDisplay(string shopDisplay, string shopDataName = "")
    {
        try
        {
            string baseString = shopDisplay;
            // Splits on '#' and keeps the second part, e.g. "AtlasA#Icon_X" gives "Icon_X" and
            // "A#B#C" gives "B". A string without '#' leaves index 1 out of range and a null input
            // fails in Split; the catch turns both into an empty string.
            string[] devideString = baseString.Split("#"[0]);
            return devideString[1];
        }
        catch
        {
            return string.Empty;
        }

    }


    /// <summary>
    /// Overload for shop contents rows that repeats the atlas split inline: null for a null row or
    /// an invalid display, and empty for a display without '#'.
    /// </summary>
    public static string GetSpriteAsShopData(ShopContentsData data)
    {

        if (data == null || Global.IsInvalidValue(data.display) == true)
        {
            return null;
        }

        try
        {
            string baseString = data.display;
            string[] devideString = baseString.Split("#"[0]);
            return devideString[1];
        }
        catch
        {
            return string.Empty;
        }
    }
    #endregion


    #region GuildRaid
    /// <summary>
    /// The boss icon for each raid day uses suffixes 01 to 07, starting from Monday.
    /// </summary>
    public static string GetSpriteAsGuildRaidTodayIcon(GuildRaidDay day)
    {
        switch(day)
        {
            case GuildRaidDay.Monday:return "GUI_GuildBoss_Icon_01";
            case GuildRaidDay.TuseDay:return "GUI_GuildBoss_Icon_02";
            case GuildRaidDay.Wednesday:return "GUI_GuildBoss_Icon_03";
            case GuildRaidDay.Thursday:return "GUI_GuildBoss_Icon_04";
            case GuildRaidDay.Friday:return "GUI_GuildBoss_Icon_05";
            case GuildRaidDay.Saturday:return "GUI_GuildBoss_Icon_06";
            case GuildRaidDay.Sunday:return "GUI_GuildBoss_Icon_07";
        }
        return string.Empty;
    }

    /// <summary>
    /// Last-day icons use the same day order with suffixes 21 to 27.
    /// </summary>
    public static string GetSpriteAsGuildraidLastDayIcon(GuildRaidDay day)
    {
        switch(day)
        {
            case GuildRaidDay.Monday: return "GUI_GuildBoss_Icon_21";
            case GuildRaidDay.TuseDay: return "GUI_GuildBoss_Icon_22";
            case GuildRaidDay.Wednesday: return "GUI_GuildBoss_Icon_23";
            case GuildRaidDay.Thursday: return "GUI_GuildBoss_Icon_24";
            case GuildRaidDay.Friday: return "GUI_GuildBoss_Icon_25";
            case GuildRaidDay.Saturday: return "GUI_GuildBoss_Icon_26";
            case GuildRaidDay.Sunday: return "GUI_GuildBoss_Icon_27";
        }
        return string.Empty;
    }

    /// <summary>
    /// Boss portraits number Monday to Saturday as 1 to 6 and Sunday as 0.
    /// </summary>
    public static string GetSpriteAsGuildRaidClearInfoBossIcon(GuildRaidDay day)
    {
        switch(day)
        {
            case GuildRaidDay.Monday: return "Mob_30_1";
            case GuildRaidDay.TuseDay: return "Mob_30_2";
            case GuildRaidDay.Wednesday: return "Mob_30_3";
            case GuildRaidDay.Thursday: return "Mob_30_4";
            case GuildRaidDay.Friday: return "Mob_30_5";
            case GuildRaidDay.Saturday: return "Mob_30_6";
            case GuildRaidDay.Sunday: return "Mob_30_0";
        }
        return string.Empty;
    }

    /// <summary>
    /// Boss illustrations use suffixes 01 to 07 from Monday to Sunday.
    /// </summary>
    public static string GetSpriteAsGuildRaidBossIllust(GuildRaidDay day)
    {
        switch(day)
        {
            case GuildRaidDay.Monday: return "GUI_Guild_BossIllust_01";
            case GuildRaidDay.TuseDay: return "GUI_Guild_BossIllust_02";
            case GuildRaidDay.Wednesday: return "GUI_Guild_BossIllust_03";
            case GuildRaidDay.Thursday: return "GUI_Guild_BossIllust_04";
            case GuildRaidDay.Friday: return "GUI_Guild_BossIllust_05";
            case GuildRaidDay.Saturday: return "GUI_Guild_BossIllust_06";
            case GuildRaidDay.Sunday: return "GUI_Guild_BossIllust_07";
        }
        return string.Empty;
    }

    /// <summary>
    /// Takes a zero-based index rather than a GuildRaidDay and maps 0 to 6 onto backgrounds 11 to
    /// 17; any index outside 0 to 6 returns empty.
    /// </summary>
    public static string GetSpriteAsGuildRaidDayBackground(int index)
    {
        switch (index)
        {
            case 0: return "GUI_GuildBoss_Icon_11";
            case 1: return "GUI_GuildBoss_Icon_12";
            case 2: return "GUI_GuildBoss_Icon_13";
            case 3: return "GUI_GuildBoss_Icon_14";
            case 4: return "GUI_GuildBoss_Icon_15";
            case 5: return "GUI_GuildBoss_Icon_16";
            case 6: return "GUI_GuildBoss_Icon_17";
        }
        return string.Empty;
    }

    /// <summary>
    /// Collapses the three sub-grades of each letter into one letter sprite, e.g. s1, s2 and s3 all
    /// give 0004. Every other value gets the lowest sprite, 0001, so this never returns empty.
    /// </summary>
    public static string GetSpriteAsGuildRaidScoreGrade(GuildRaidScoreGradeType gradeType)
    {
        switch(gradeType)
        {
            case GuildRaidScoreGradeType.ss1:
            case GuildRaidScoreGradeType.ss2:
            case GuildRaidScoreGradeType.ss3:
                return "UI_Score_01_0005";
            case GuildRaidScoreGradeType.s1:
            case GuildRaidScoreGradeType.s2:
            case GuildRaidScoreGradeType.s3:
                return "UI_Score_01_0004";
            case GuildRaidScoreGradeType.a1:
            case GuildRaidScoreGradeType.a2:
            case GuildRaidScoreGradeType.a3:
                return "UI_Score_01_0003";
            case GuildRaidScoreGradeType.b1:
            case GuildRaidScoreGradeType.b2:
            case GuildRaidScoreGradeType.b3:
                return "UI_Score_01_0002";
            default:
                return "UI_Score_01_0001";
        }
    }

    /// <summary>
    /// Only ranks 1 to 3 have a rank icon; every other rank returns empty.
    /// </summary>
    public static string GetSpriteAsGuildRaidRank(int rank)
    {
        switch(rank)
        {
            case 1: return "GUI_GuildRank_Icon_01";
            case 2: return "GUI_GuildRank_Icon_02";
            case 3: return "GUI_GuildRank_Icon_03";
        }
        return string.Empty;
    }

    /// <summary>
    /// Sub-grade 3 of any letter gives 0001, sub-grade 1 gives 0002, and sub-grade 2 or any other
    /// value gives 0000.
    /// </summary>
    public static string GetSpriteAsGuildRaideScoreGradePlus( GuildRaidScoreGradeType gradeType )
    {
        switch( gradeType )
        {
            case GuildRaidScoreGradeType.b3:
            case GuildRaidScoreGradeType.a3:
            case GuildRaidScoreGradeType.s3:
            case GuildRaidScoreGradeType.ss3:
                return "UI_Score_00_0001";
            case GuildRaidScoreGradeType.b1:
            case GuildRaidScoreGradeType.a1:
            case GuildRaidScoreGradeType.s1:
            case GuildRaidScoreGradeType.ss1:
                return "UI_Score_00_0002";
            default:
                return "UI_Score_00_0000";
        }
    }
    #endregion

    #region WorldBoss
    /// <summary>
    /// Preparation and Battle have their own icons; every other cycle state shares the 22 icon.
    /// </summary>
    public static string GetSpriteAsWorldBossCycleIcon(WorldBossCycleState cycleState)
    {
        switch(cycleState)
        {
            case WorldBossCycleState.Preparation:return "UI_SubIcon_07";
            case WorldBossCycleState.Battle: return "UI_SubIcon_23";
            default: return "UI_SubIcon_22";
        }
    }

    /// <summary>
    /// Returns the same illustration for every input, since the only case matches the fallback.
    /// </summary>
    public static string GetSpriteAsWorldBossType(int worldBossType)
    {
        switch( worldBossType)
        {
            case 1: return "GUI_WorldBoss_illust_01";
        }
        return "GUI_WorldBoss_illust_01";
    }

    /// <summary>
    /// Same letter grouping and 0001 fallback as the guild raid score grade, applied to world boss
    /// grades.
    /// </summary>
    public static string GetSpriteAsWorldBossScoreGrade( WorldBossScoreGradeType gradeType )
    {
        switch( gradeType )
        {
            case WorldBossScoreGradeType.ss1:
            case WorldBossScoreGradeType.ss2:
            case WorldBossScoreGradeType.ss3:
                return "UI_Score_01_0005";
            case WorldBossScoreGradeType.s1:
            case WorldBossScoreGradeType.s2:
            case WorldBossScoreGradeType.s3:
                return "UI_Score_01_0004";
            case WorldBossScoreGradeType.a1:
            case WorldBossScoreGradeType.a2:
            case WorldBossScoreGradeType.a3:
                return "UI_Score_01_0003";
            case WorldBossScoreGradeType.b1:
            case WorldBossScoreGradeType.b2:
            case WorldBossScoreGradeType.b3:
                return "UI_Score_01_0002";
            default:
                return "UI_Score_01_0001";
        }
    }

    /// <summary>
    /// Mirrors the guild raid plus mapping: sub-grade 3 gives 0001, sub-grade 1 gives 0002, and
    /// anything else gives 0000.
    /// </summary>
    public static string GetSpriteAsWorldBossScoreGradePlus(WorldBossScoreGradeType gradeType)
    {
        switch( gradeType )
        {
            case WorldBossScoreGradeType.b3:
            case WorldBossScoreGradeType.a3:
            case WorldBossScoreGradeType.s3:
            case WorldBossScoreGradeType.ss3:
                return "UI_Score_00_0001";
            case WorldBossScoreGradeType.b1:
            case WorldBossScoreGradeType.a1:
            case WorldBossScoreGradeType.s1:
            case WorldBossScoreGradeType.ss1:
                return "UI_Score_00_0002";
            default:
                return "UI_Score_00_0000";
        }
    }

    /// <summary>
    /// Like GetSpriteAsWorldBossType, this returns the same illustration for every input.
    /// </summary>
    public static string GetSpriteAsWorldBossTypePopupImage(int worldType)
    {
        switch(worldType)
        {
            case 1: return "GUI_WorldBoss_illust_01";
        }
        return "GUI_WorldBoss_illust_01";
    }
    #endregion 

    public static string GetSpriteAsExpeditionLevel(int expeditionLv)
    {
        // Looks up the expedition level row whose level column equals the given level and returns
        // null if there is none; otherwise the row's icon display string is reduced to its sprite
        // part.
        ExpeditionLevelTable data = ExpeditionLevelTableManager.GetDataWithValue((int)TableKeys.ExpedLv, expeditionLv);

        if (data == null)
        {
            return null;
        }

        return GetSpriteAsAtlasTableDisplay(data.icon);
    }

    public static string GetSpriteAsExpeditionRegion(int regionID)
    {
        // Same pattern, keyed by region id in the expedition reward table: a missing row gives
        // null and an icon without '#' gives empty.
        ExpeditionReward data = ExpeditionRewardManager.GetDataWithValue((int)TableKeys.RegionID, regionID);
        if (data == null)
        {
            return null;
        }
        return GetSpriteAsAtlasTableDisplay(data.icon);
    }
}
