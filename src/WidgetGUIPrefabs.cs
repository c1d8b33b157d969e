/*
 * Serves UI prefabs through typed read-only properties, each of which passes one WidgetType key to
 * ResourceManager.LoadGUIPrefab. Each property returns either the loaded GameObject or a single
 * component taken from its root with GetComponent. No property has a setter or a backing field, so
 * every read repeats the load call and this object keeps nothing between reads; whether repeated
 * loads are cheap is up to ResourceManager. Five getters also reset the root's localScale to
 * Vector3.one before returning. The key written in each getter, not the property name, decides
 * which asset comes back, and several keys resolve to the same component type.
 */
using UnityEngine;

/// <summary>
/// The class derives from WindowGUI, so it can be used wherever that base type is expected, but its
/// own members are only lookups. To add an entry, add a WidgetType key and a getter that pairs it
/// with the component on that prefab's root. If the pair does not match, GetComponent finds nothing
/// and the property yields null.
/// </summary>
public class WidgetGUIPrefabs : WindowGUI
{
    public LoadingGUI loadingGUI
    {
        get
        {
            // GetComponent searches only the root GameObject, not its children, so LoadingGUI must
            // sit on the prefab root. If it does not, this property yields null and the caller's
            // first use of the result fails. If the loader itself returns null, the GetComponent
            // call throws here instead.
            return ResourceManager.LoadGUIPrefab(WidgetType.LoadingGUI).GetComponent<LoadingGUI>();
        }
    }

    public LootingIconGUI lootingIcon
    {
        get
        {
            // Every read calls LoadGUIPrefab again. A caller that needs the looting icon
            // repeatedly can keep the returned reference rather than reading this property inside
            // a loop.
            return ResourceManager.LoadGUIPrefab(WidgetType.LootingIconGUI).GetComponent<LootingIconGUI>();
        }
    }

    public ScenarioSkipButton scenarioSkipPrefab
    {
        get
        {
            // The scenario, awakening-skill and tutorial skip buttons each read their own
            // WidgetType key and component type. Changing one of those prefab entries does not
            // affect the other two getters.
            return ResourceManager.LoadGUIPrefab(WidgetType.ScenarioSkipButton).GetComponent<ScenarioSkipButton>();
        }
    }

    public AwakeningSkillSkipButton awakeningSkillSkipPrefab
    {
        get
        {
            // Works the same way as the scenario skip getter above but uses a separate key, so a
            // missing AwakeningSkillSkipButton on its root yields null without affecting the other
            // skip buttons.
            return ResourceManager.LoadGUIPrefab(WidgetType.AwakeningSkillSkipButton).GetComponent<AwakeningSkillSkipButton>();
        }
    }

    public TutorialKeepProcessButton tutorialKeepProcessButton
    {
        get
        {
            // There is no scale reset or other setup here; the caller receives the component
            // exactly as it sits on the loaded root.
            return ResourceManager.LoadGUIPrefab(WidgetType.TutorialKeepProcessButton).GetComponent<TutorialKeepProcessButton>();
        }
    }

    public TutorialSkipButton tutorialSkipPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.TutorialSkipButton).GetComponent<TutorialSkipButton>();
        }
    }

    public ScenarioTitleGUI ScenarioTitleGUI
    {
        get
        {
            // The property has the same name as the type it returns, which C# allows. Inside this
            // class, the identifier resolves to the property in value positions and to the type in
            // type positions.
            return ResourceManager.LoadGUIPrefab(WidgetType.ScenarioTitleGUI).GetComponent<ScenarioTitleGUI>();
        }
    }

    public TurnMessageGUI turnMessagePrefab
    {
        get
        {
            // The key and the component both use the TurnMessageGUI name, so a rename on either
            // side must be made in both places for this line to compile.
            return ResourceManager.LoadGUIPrefab(WidgetType.TurnMessageGUI).GetComponent<TurnMessageGUI>();
        }
    }

    public CharacterHUDGUI hudGUIPrefab
    {
        get
        {
            // This getter pairs the HudGUI key with CharacterHUDGUI. The world boss HUD below has
            // its own key and type, so the two HUDs resolve to separate assets.
            return ResourceManager.LoadGUIPrefab(WidgetType.HudGUI).GetComponent<CharacterHUDGUI>();
        }
    }

    public WorldBossHUDGUI hudWorldBossGUIPrefab
    {
        get
        {
            // Returns WorldBossHUDGUI from the WorldBossHudGUI key. The result is null if that
            // prefab's root carries only a CharacterHUDGUI.
            return ResourceManager.LoadGUIPrefab(WidgetType.WorldBossHudGUI).GetComponent<WorldBossHUDGUI>();
        }
    }

    public GameObject criticalDamagedPrefab
    {
        get
        {
            // GameObject.gameObject returns the object itself, so this yields the loaded object
            // unchanged. No component type is checked, so any prefab stored under
            // CriticalDamagedGUI is accepted.
            return ResourceManager.LoadGUIPrefab(WidgetType.CriticalDamagedGUI).gameObject;
        }
    }

    public GameObject ClearRegionLordCharacter
    {
        get
        {
           // The loader's result is returned directly, which shows that LoadGUIPrefab already
           // produces a GameObject. A null from the loader passes straight through here, whereas
           // the GetComponent getters would throw on it.
           return ResourceManager.LoadGUIPrefab(WidgetType.ClearRegionLordCharacter);
        }
    }

    public EffectStringPopupGUI buffTilePopupGUIPrefab
    {
        get
        {
            // Both the key and the component are EffectStringPopupGUI; only the property name
            // links this entry to buff tiles.
            return ResourceManager.LoadGUIPrefab(WidgetType.EffectStringPopupGUI).GetComponent<EffectStringPopupGUI>();
        }
    }

    public StatRiseDirect statRiseDirect
    {
        get
        {
            // StatRiseDirect is read from its own key. As with the other plain getters, the caller
            // must check for null if the prefab root might lack the script.
            return ResourceManager.LoadGUIPrefab(WidgetType.StatRiseDirect).GetComponent<StatRiseDirect>();
        }
    }

    public TweenPosition levelUpDirect
    {
        get
        {
            // Returns the TweenPosition component of the LevelUpDirect prefab rather than a
            // dedicated script, so callers control that prefab through the tween's own members. If
            // the root has no TweenPosition, the result is null.
            return ResourceManager.LoadGUIPrefab(WidgetType.LevelUpDirect).GetComponent<TweenPosition>();
        }
    }

    public ExpeditionStartGUI expeditionStartGUI
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ExpeditionStart).GetComponent<ExpeditionStartGUI>();
        }
    }


    public EffectStringBossDirectingGUI effectBossDirectingGUI
    {
        get
        {
            // The boss directing popup has its own key and type, separate from the
            // EffectStringPopupGUI entry, even though both names begin with EffectString.
            return ResourceManager.LoadGUIPrefab(WidgetType.EffectStringBossDirectingGUI).GetComponent<EffectStringBossDirectingGUI>();
        }
    }

    public PortraitIconAsPlayer playerIconPrefab
    {
        get
        {
            // The component is fetched into a local first so the next line can change its
            // transform. If PortraitIconAsPlayer is missing from the root, the
            // NullReferenceException is thrown here rather than at the caller.
            PortraitIconAsPlayer icon_ = ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsPlayer).GetComponent<PortraitIconAsPlayer>();
            // The root scale is reset on every read, so the caller always receives the object at
            // (1, 1, 1) whatever scale is stored in the asset. The change is made on the object
            // LoadGUIPrefab returned, not on a copy made here.
            icon_.gameObject.transform.localScale = Vector3.one;
            return icon_;
        }
    }

    public PortraitIconAsPlayerInven playerInvenIconPrefab
    {
        get
        {
            // The inventory portrait uses its own key and gets no scale reset, so it keeps
            // whatever localScale its asset carries.
            return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsPlayerInven).GetComponent<PortraitIconAsPlayerInven>();
        }
    }

    public PortraitIconAsMonster monsterIconPrefab
    {
        get
        {
            // The monster portrait also skips the scale reset, unlike the player, equip, rune and
            // soul gear portraits.
            return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsMonster).GetComponent<PortraitIconAsMonster>();
        }
    }

    public PortraitIconAsEquip equipIconPrefab
    {
        get
        {
            PortraitIconAsEquip icon_ = ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsEquip).GetComponent<PortraitIconAsEquip>();
            // This goes through icon_.transform rather than icon_.gameObject.transform. For a
            // component both reach the same Transform, so the reset matches the player portrait's.
            icon_.transform.localScale = Vector3.one;
            return icon_;
        }
    }

    public PortraitIconAsRune RuneIconPrefab
    {
        get
        {
            PortraitIconAsRune icon_ = ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsRune).GetComponent<PortraitIconAsRune>();
            // The rune icon gets the same (1, 1, 1) reset, so a rune prefab stored at any other
            // scale still arrives at unit scale on each read.
            icon_.transform.localScale = Vector3.one;
            return icon_;
        }
    }


    public PortraitIconAsItem itemIconPrefab
    {
        get
        {
            // The item portrait has no scale reset; compare the equip and rune getters if
            // consistent sizing across icon kinds matters.
            return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsItem).GetComponent<PortraitIconAsItem>();
        }
    }

    public PortraitIconAsGacha gachaIconPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsGacha).GetComponent<PortraitIconAsGacha>();
        }
    }

    public PortraitIconAsConstume constumeIconPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsCostume).GetComponent<PortraitIconAsConstume>();
        }
    }

    public PortraitIconAsSoulGear soulGearIconPrefab
    {
        get
        {
            PortraitIconAsSoulGear icon_ = ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsSoulGear).GetComponent<PortraitIconAsSoulGear>();
            // The soul gear portrait is the fifth getter that resets localScale; the reset happens
            // only after GetComponent has succeeded.
            icon_.transform.localScale = Vector3.one;
            return icon_;
        }
    }

    public ModelCreatureAsPlayer modelCreaturePrefab
    {
        get
        {
            // ModelCreatureAsPlayer is loaded through the same GUI prefab path as the flat icons.
            // A creature model prefab must therefore be registered under a WidgetType key to be
            // found here.
            return ResourceManager.LoadGUIPrefab(WidgetType.ModelCreatureAsPlayer).GetComponent<ModelCreatureAsPlayer>();
        }
    }

    public InventoryCreatureSmallItem creatureSmallItemPrefab
    {
        get
        {
            // The key is CreatureSmallItem and the component is InventoryCreatureSmallItem; this
            // getter is what ties the two together.
            return ResourceManager.LoadGUIPrefab(WidgetType.CreatureSmallItem).GetComponent<InventoryCreatureSmallItem>();
        }
    }
 
    public RewardIcon rewardIconPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.RewardIcon).GetComponent<RewardIcon>();
        }
    }

    public BuffInfoElement buffInfoElementPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.BuffInfoElement).GetComponent<BuffInfoElement>();
        }
    }

    public CreatureSkillIcon creatureSkillIconPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.CreatureSkillIcon).GetComponent<CreatureSkillIcon>();
        }
    }

    public SkillInfoElement creatureSkillElementPrefab
    {
        get
        {
            // This returns SkillInfoElement from the SkillInfoElement key, while
            // creatureSkillIconPrefab returns CreatureSkillIcon. They are two distinct prefabs
            // even though both property names start with creatureSkill.
            return ResourceManager.LoadGUIPrefab(WidgetType.SkillInfoElement).GetComponent<SkillInfoElement>();
        }
    }

    public SkillTargetTileIcon skillTargetTileIconPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.SkillTargetTileIcon).GetComponent<SkillTargetTileIcon>();
        }
    }


    public BuffDebuffIcon buffDebuffGUIPrefab
    {
        get
        {
            // The key and component are BuffDebuffIcon; only the property name says GUI.
            return ResourceManager.LoadGUIPrefab(WidgetType.BuffDebuffIcon).GetComponent<BuffDebuffIcon>();
        }
    }

    public LordSkillIcon lordSkillIconPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.LordSkillIcon).GetComponent<LordSkillIcon>();
        }
    }

    public LordMasteryIcon lordMasteryIconPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.LordMasteryIcon).GetComponent<LordMasteryIcon>();
        }
    }

    public FlyingShipExpPartsIcon flyingShipExpPartsIconPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.FlyingShipExpPartsIcon).GetComponent<FlyingShipExpPartsIcon>();
        }
    }

    public EmoticonIcon emoticonGUIPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.EmoticonIcon).GetComponent<EmoticonIcon>();
        }
    }

    public SpeechBubble speechBubbleGUIPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.SpeechBubble).GetComponent<SpeechBubble>();
        }
    }

    public SubSceneElement subSceneElementPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.SubSceneElement).GetComponent<SubSceneElement>();
        }
    }

    public DungeonElement dungeonElementPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.DungeonElement).GetComponent<DungeonElement>();
        }
    }

    public DungeonGuildRaidElement dungeonGuildRaidElementPrefab
    {
        get
        {
            // The key is GuildRaidDungeonElement and the component is DungeonGuildRaidElement, the
            // same words in a different order; keep both as written when editing.
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidDungeonElement).GetComponent<DungeonGuildRaidElement>();
        }
    }

    public DungeonInfinityElement dungeonInfinityElementPrefab
    {
        get
        {
            // The infinity dungeon element has its own key. Its reward and ranking elements
            // further down use InfinityDungeon-prefixed keys instead.
            return ResourceManager.LoadGUIPrefab(WidgetType.DungeonInfinityElement).GetComponent<DungeonInfinityElement>();
        }
    }

    public WorldDungeonListItem worldDungeonListItemPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.WorldDungeonListItem).GetComponent<WorldDungeonListItem>();
        }
    }

    public DungeonEventTowerElement dungeonEventTowerElementPrefab 
    {
        get
        {
             // Like its neighbours, this getter has no null check, so a missing
             // DungeonEventTowerElement on the root comes back as null.
             return ResourceManager.LoadGUIPrefab(WidgetType.DungeonEventTowerElement).GetComponent<DungeonEventTowerElement>();
        }
    }

    public FriendListItem friendListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.FriendListItem).GetComponent<FriendListItem>();
        }
    }

    public ShopListItem shopListItem
    {
        get
        {

            // This pairs the ShopListItem key with the ShopListItem component; miniShopListItem
            // below returns the same component type from a different prefab.
            return ResourceManager.LoadGUIPrefab(WidgetType.ShopListItem).GetComponent<ShopListItem>();
        }
    }

    public NormalShopListItem normalShopListItem
    {
        get
        {

            return ResourceManager.LoadGUIPrefab(WidgetType.NormalShopListItem).GetComponent<NormalShopListItem>();
        }
    }
    #region Contents_PackageShop
    public PackageListItem newPackageListItem
    {
        get
        {
            // The key is NewPackageListItem but the component is PackageListItem, so the getter
            // works with any prefab under that key that carries the older-named script.
            return ResourceManager.LoadGUIPrefab(WidgetType.NewPackageListItem).GetComponent<PackageListItem>();
        }
    }

    public NewPackageShopListItem newPackageShopListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.NewPackageShopListItem).GetComponent<NewPackageShopListItem>();
        }
    }

    public PackageSubListItem newPackageSubListItem
    {
        get
        {
            // This pairs the NewPackageSubListItem key with the PackageSubListItem component,
            // following the same pattern as newPackageListItem.
            return ResourceManager.LoadGUIPrefab(WidgetType.NewPackageSubListItem).GetComponent<PackageSubListItem>();
        }
    }
#endregion
    public ShopListItem miniShopListItem
    {
        get
        {
            // Both this getter and shopListItem return ShopListItem, but from different keys.
            // Callers receive the same script type backed by two separate prefabs.
            return ResourceManager.LoadGUIPrefab(WidgetType.MiniShopListItem).GetComponent<ShopListItem>();
        }
    }

    public ShopEquipListItemBlack shopEquipListItemBlack
    {
        get
        {

            // The black and rainbow equipment shop entries each have their own key and type; a
            // list item and a popup list item are separate prefabs.
            return ResourceManager.LoadGUIPrefab(WidgetType.ShopEquipListItemBlack).GetComponent<ShopEquipListItemBlack>();
        }
    }

    public ShopEquipPopupBlackListItem shopEquipPopupBlackListItem
    {
        get
        {

            return ResourceManager.LoadGUIPrefab(WidgetType.ShopEquipPopupBlackListItem).GetComponent<ShopEquipPopupBlackListItem>();
        }
    }

    public ShopEquipPopupRainbowListItem shopEquipPopupRainbowListItem
    {
        get
        {

            return ResourceManager.LoadGUIPrefab(WidgetType.ShopEquipPopupRainbowListItem).GetComponent<ShopEquipPopupRainbowListItem>();
        }
    }

    public ShopEquipListItem shopEquipItem
    {
        get
        {

            return ResourceManager.LoadGUIPrefab(WidgetType.ShopEquipListItem).GetComponent<ShopEquipListItem>();
        }
    }

    public ShopCoinListItem shopCoinItem
    {
        get
        {
            // The coin shop item is loaded fresh on each read like every other entry here; nothing
            // stays cached on this object.
            return ResourceManager.LoadGUIPrefab(WidgetType.ShopCoinListItem).GetComponent<ShopCoinListItem>();
        }
    }

    public ShopCostumeListItem shopCostumeItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ShopCostumeListItem).GetComponent<ShopCostumeListItem>();
        }
    }

    /// <summary>
    /// The attribute does not change how the getter behaves: it still loads from ResourceManager on
    /// every read and keeps no value between reads.
    /// </summary>
    [SerializeField]
    public ExpeditionListItem expeditionListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ExpeditionListItem).GetComponent<ExpeditionListItem>();
        }
    }

    /// <summary>
    /// Like expeditionListItem above, this property carries the attribute but still performs the
    /// load on each read.
    /// </summary>
    [SerializeField]
    public ExpeditionOrganizerListItem expeditionOrganizerListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ExpeditionOrganizerListItem).GetComponent<ExpeditionOrganizerListItem>();
        }
    }

    public DimensionDungeonElement dimensionDungeonElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.DimensionDungeonElement).GetComponent<DimensionDungeonElement>();
        }
    }

    public DailyDungeonRegionItem dailyRegionItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.DailyRegionItem).GetComponent<DailyDungeonRegionItem>();
        }
    }

    public DailyDungeonListItem dailyDungeonItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.DailyDungeonItem).GetComponent<DailyDungeonListItem>();
        }
    }

    public CostumeListItem costumeListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.CostumeItem).GetComponent<CostumeListItem>();
        }
    }

    public GameObject activityListItem
    {
        get
        {
            // This reads the ActivityItem key and returns the loaded object itself. activcityItem
            // at the end of the class uses the same key in the same way, so the two are
            // interchangeable as far as this class is concerned.
            return ResourceManager.LoadGUIPrefab(WidgetType.ActivityItem).gameObject;
        }
    }

    public SoulGearListItem soulGearListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.SoulGearItem).GetComponent<SoulGearListItem>();
        }
    }

    public OverlapSkillDetailListItem overlapSkillDetailListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.OverlapSkillItem).GetComponent<OverlapSkillDetailListItem>();
        }
    }

    public HeroInfoEquipmentElement heroInfoEquipmentElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.HeroInfoEquipmentElement).GetComponent<HeroInfoEquipmentElement>();
        }
    }

    public HeroInfoRuneElement heroInfoRuneElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.HeroInfoRuneElement).GetComponent<HeroInfoRuneElement>();
        }
    }

    public EquipmentSetElement equipmentSetElement
    {
        get
        {
            // The key is read as EquipmentSetElemnt and the component as EquipmentSetElement; the
            // getter pairs them exactly as spelled.
            return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentSetElemnt).GetComponent<EquipmentSetElement>();
        }
    }

    public RuneSetElement runeSetElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.RuneSetElement).GetComponent<RuneSetElement>();
        }
    }
    
    public CreaturePairElement CreaturePairElementPrefab
    {
        get
        {
            // The component is fetched into a local so its scale can be reset before return; a
            // missing CreaturePairElement throws on the next line.
            CreaturePairElement creatureElement = ResourceManager.LoadGUIPrefab(WidgetType.CreaturePairElement).GetComponent<CreaturePairElement>();
            // This is the only non-portrait getter that forces localScale to (1, 1, 1), and it
            // does so on every read.
            creatureElement.gameObject.transform.localScale = Vector3.one;
            return creatureElement;
        }
    }
    
    public PVPMatchingListItem pvpMatchingListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PVPMatchingListItem).GetComponent<PVPMatchingListItem>();
        }
    }

    public PVPRankingListItem pvpRankingListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PVPRankingListItem).GetComponent<PVPRankingListItem>();
        }
    }

    public PVPRewardListItem pvpRewardListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PVPRewardListItem).GetComponent<PVPRewardListItem>();
        }
    }
	
	public PVPBattleHistoryListItem pvpBattleHistoryListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PVPBattleHistoryListItem).GetComponent<PVPBattleHistoryListItem>();
        }
    }

    public EquipmentSetBonusElement equipSetBonusElement
    {
        get
        {
            // The key is EquipmentSetBounusElement and the type is EquipmentSetBonusElement;
            // equipmentSetElement above is a different prefab.
            return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentSetBounusElement).GetComponent<EquipmentSetBonusElement>();
        }
    }

    public BoardListItem boardListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.BoardListItem).GetComponent<BoardListItem>();
        }
    }

    public AchievementListItem achievementListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.AchievementListItem).GetComponent<AchievementListItem>();
        }
    }

    public PackageShopListItem packageShopListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PackageShopListItem).GetComponent<PackageShopListItem>();
        }
    }

    public PackageShopNewListItem packageShopNewListItem
    {
            get
        {
            // This key starts with a lowercase letter, unlike most WidgetType members used here;
            // it must match the enum member exactly as declared.
            return ResourceManager.LoadGUIPrefab(WidgetType.packageShopNewListItem).GetComponent<PackageShopNewListItem>();
        }
    }

    public PackageShopNewMainElement packageShopNewMainElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.packageShopNewMainElement).GetComponent<PackageShopNewMainElement>();
        }
    }

    public PackageShopNewSubElement packageShopNewSubElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.packageShopNewSubElement).GetComponent<PackageShopNewSubElement>();
        }
    }

    public PackageItemDetailElement packageItemDetailElement
    {
        get
        {
            // packageItemDetailElement also uses a lowercase key; the packageShopNew entries above
            // follow the same pattern.
            return ResourceManager.LoadGUIPrefab(WidgetType.packageItemDetailElement).GetComponent<PackageItemDetailElement>();
        }
    }

    public EquipmentDictionaryElement equipmentDictionaryElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentDictionaryElement).GetComponent<EquipmentDictionaryElement>();
        }
    }

    public OwnPropertyListItem ownPropertyListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.OwnPropertyListItem).GetComponent<OwnPropertyListItem>();
        }
    }

    public DungeonInfinityRewardElement dungeonInfinityRewardelement
    {
        get
        {
            // The key is InfinityDungeonRewardElement, while the type begins with DungeonInfinity,
            // so the words appear in a different order on each side.
            return ResourceManager.LoadGUIPrefab(WidgetType.InfinityDungeonRewardElement).GetComponent<DungeonInfinityRewardElement>();
        }
    }

    public DungeonInfinityRankingElement dungeonInfinityRakingElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.InfinityDungeonRankingElement).GetComponent<DungeonInfinityRankingElement>();
        }
    }

    /// <summary>
    /// 현재 캐릭터 정보 
    /// </summary>
    public GuildRaidCharacterInfoElement guildRaidCharacterInfoElement
    {
        get
        {
            // This pairs the GuildRaidCharacterInfoElement key with the component of the same name
            // and applies no extra setup.
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidCharacterInfoElement).GetComponent<GuildRaidCharacterInfoElement>();
        }
    }

    /// <summary>
    /// 보너스ListElement 
    /// </summary>
    public GuildRaidMapBonusListElement guildRaidMapBonusListElement
    {
        get
        {
            // The component type here is also returned by mapBounsIcon from the MapBonusIcon key,
            // so one script is served from two different prefabs.
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidMapBonusListElement).GetComponent<GuildRaidMapBonusListElement>();
        }
    }
    /// <summary>
    /// rankingListElement 
    /// </summary>
    public GuildRaidRankingListElement guildRaidRankingListElemet
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidRankingListElement).GetComponent<GuildRaidRankingListElement>();
        }
    }

    /// <summary>
    /// 길드레이드 리워드
    /// </summary>
    public GuildRaidRewardListItem guildRaidRewardListItem
    {
        get
        {
            // The guild raid reward entry uses the GuildRaidRewardListItem key and component; it
            // is separate from the Arena and PVP reward entries.
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidRewardListItem).GetComponent<GuildRaidRewardListItem>();
        }
    }

    public ArenaRewardListItem ArenaRewardListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ArenaRewardListItem).GetComponent<ArenaRewardListItem>();
        }
    }

    public ArenaLeagueListItem ArenaLeagueListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ArenaLeagueListItem).GetComponent<ArenaLeagueListItem>();
        }
    }

    public GuildRaidMercenaryListItem guildRaidMyMercenaryListItem
    {
        get
        {
            // The key is GuildRaidMyMercenaryListElement but the component is
            // GuildRaidMercenaryListItem; this getter is the only place the two are linked.
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildRaidMyMercenaryListElement).GetComponent<GuildRaidMercenaryListItem>();
        }
    }

    public OptionLanguageListItem optionLanguageListItem
    {
        get
        {
            // optionLanguageListItem is another lowercase key, matched here exactly as written.
            return ResourceManager.LoadGUIPrefab(WidgetType.optionLanguageListItem).GetComponent<OptionLanguageListItem>();
        }
    }

    public DefenseRewardElement defenseRewardElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.DefenseRewardElement).GetComponent<DefenseRewardElement>();
        }
    }

    public DefenseRegionElement defenseRegionElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.DefenseRegionElement).GetComponent<DefenseRegionElement>();
        }
    }

    public DefenseDungeonElement defenseDungeonElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.DefenseDungeonElement).GetComponent<DefenseDungeonElement>();
        }
    }

    public PVPGradeRewardListItem pvpGradeRewardListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PVPGradeRewardListItem).GetComponent<PVPGradeRewardListItem>();
        }
    }

    public BattleStatusListItem battleStatusListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.BattleStatusListItem).GetComponent<BattleStatusListItem>();
        }
    }

    public BattleStatusHeaderItem battleStatusHeaderItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.BattleStatusHeaderItem).GetComponent<BattleStatusHeaderItem>();
        }
    }

    public InventoryUnifiedHeaderElement inventoryUnifiedHeaderElement
    {
        get
        {
            // The inventory header is resolved like the list items, with GetComponent on the root
            // only, so the script cannot sit on a child.
            return ResourceManager.LoadGUIPrefab(WidgetType.InventoryUnifiedHeaderElement).GetComponent<InventoryUnifiedHeaderElement>();
        }
    }

    public OnlineRewardListItem onlineRewardListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.OnlineRewardListItem).GetComponent<OnlineRewardListItem>();
        }
    }

    public WorldBossRewardListItem worldBossRewardListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.WorldBossRewardListItem).GetComponent<WorldBossRewardListItem>();
        }
    }

    public WorldBossPracticeModeListItem worldBossPracticeModeListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.WorldBossPracticeModeListItem).GetComponent<WorldBossPracticeModeListItem>();
        }
    }

    //  Direct
    #region Direct

    public FirstRewardPopupGUI firstRewardPrefab
    {
        get
        {
            // FirstRewardPopupGUI opens the Direct region's entries. The getters in that region
            // load from keys the same way as those above.
            return ResourceManager.LoadGUIPrefab(WidgetType.FirstRewardPopupGUI).GetComponent<FirstRewardPopupGUI>();
        }
    }

    public LevelUPRewardDirectOpenSkillElement getSkillElementPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.LevelUPRewardDirectOpenSkillElement).GetComponent<LevelUPRewardDirectOpenSkillElement>();
        }
    }

    public RebirthRewardDirectFriendlyElement getFriendlyElementPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.RebirthRewardDirectFriendlyElement).GetComponent<RebirthRewardDirectFriendlyElement>();
        }
    }

    public LevelUPRewardDirectLordElement getLordLevelUPElementPrefab
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.LevelUPRewardDirectLordElement).GetComponent<LevelUPRewardDirectLordElement>();
        }
    }

    public DungeonRewardDirectChallengeElement getDungeonRewardElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.DungeonRewardDirectChallengeElement).GetComponent<DungeonRewardDirectChallengeElement>();
        }
    }

    public AttackTeamSlotDirectElement getAttackTeamSlotElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.AttackTeamSlotDirectElement).GetComponent<AttackTeamSlotDirectElement>();
        }
    }

    public ComposeDirectRebirthGUI rebirthDirect
    {
        get
        {
            // The rebirth, awakening and limit break direct getters use separate keys, each paired
            // with its own ComposeDirect component type.
            return ResourceManager.LoadGUIPrefab(WidgetType.RebirthDirect).GetComponent<ComposeDirectRebirthGUI>();
        }
    }

    public ComposeDirectAwakeningGUI awakeningDirect
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.AwakeningDirect).GetComponent<ComposeDirectAwakeningGUI>();
        }
    }

    public ComposeDirectLimitBreakGUI limitBreakDirect
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.LimitBreakDirect).GetComponent<ComposeDirectLimitBreakGUI>();
        }
    }

    public ExpeditionArtifactDirectElement getExpeditionArtifactElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ExpeditionArtifactDirectElement).GetComponent<ExpeditionArtifactDirectElement>();
        }
    }

    public GameObject shopDirect2DCamera
    {
        get
        {
            // The 2D camera prefab is returned as a bare GameObject. Unlike the GetComponent
            // getters, a null from the loader reaches the caller without an exception.
            return ResourceManager.LoadGUIPrefab(WidgetType.ShopDirect2DCamera);
        }
    }

    public GachaIcon shopGachaIconNormal
    {
        get
        {
            // The three shop gacha icon getters share the GachaIcon component but read the Normal,
            // Gold and GoldUpgrade keys. The key alone picks which visual variant is returned.
            return ResourceManager.LoadGUIPrefab(WidgetType.ShopGachaEquipIconNormal).GetComponent<GachaIcon>();
        }
    }

    public GachaIcon shopGachaUniqueIcon
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ShopGachaEquipIconGold).GetComponent<GachaIcon>();
        }
    }

    public GachaIcon shopGachaLengend
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ShopGachaEquipIconGoldUpgrade).GetComponent<GachaIcon>();
        }
    }

    public GuildRaidMapBonusListElement mapBounsIcon
    {
        get
        {
            // This uses the MapBonusIcon key but returns GuildRaidMapBonusListElement, the same
            // type as guildRaidMapBonusListElement from a different prefab.
            return ResourceManager.LoadGUIPrefab(WidgetType.MapBonusIcon).GetComponent<GuildRaidMapBonusListElement>();
        }
    }

    public AttendanceCheckElement attendanceCheckElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.AttendanceCheckElement).GetComponent<AttendanceCheckElement>();
        }
    }

    public EquipmentDetailPopup equipmentDetailPopupInEquipMenu
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentDetailPopupInEquipMenu).GetComponent<EquipmentDetailPopup>();
        }
    }

    public RuneDetailPopup RuneDetailPopupInEquipMenu
    {
        get
        {
            // The property name says EquipMenu, but the key it reads is RuneDetailPopupInRuneMenu;
            // the key decides which asset is returned.
            return ResourceManager.LoadGUIPrefab(WidgetType.RuneDetailPopupInRuneMenu).GetComponent<RuneDetailPopup>();
        }
    }

    public EquipmentDetailWithSetPopup equipmentDetailSetPopupInEquipMenu
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentDetailSetPopupInEquipMenu).GetComponent<EquipmentDetailWithSetPopup>();
        }
    }
    public EquipmentDetailWithPlatinumPopup equipmentDetailPlatinumPopupInEquipMenu
    {
        get
        {
            // The plain, set and platinum equipment detail popups each have their own key and
            // component type, so each popup kind resolves to a separate prefab.
            return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentDetailPlatinumPopupInEquipMenu).GetComponent<EquipmentDetailWithPlatinumPopup>();
        }
    }

    public GuildNoMemberListItem guildNoMemberListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildNoMemberListItem).GetComponent<GuildNoMemberListItem>();
        }
    }

    public GuildMemberListItem guildMemberListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildMemberListItem).GetComponent<GuildMemberListItem>();
        }
    }

    public GuildMemberLobbyListItem guildMemberLobbyItem
    {
        get
        {
            // The key is read as GuildMemeberLobyItem and the component as
            // GuildMemberLobbyListItem, each spelled exactly as written.
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildMemeberLobyItem).GetComponent<GuildMemberLobbyListItem>();
        }
    }

    public GuildLogViewListItem guildLogViewItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildLogViewItem).GetComponent<GuildLogViewListItem>();
        }
    }

    public GuildAttendanceListItem guildAttandanceItem
    {
        get
        {
            // The key GuildAttendRewardListItem is paired here with GuildAttendanceListItem.
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildAttendRewardListItem).GetComponent<GuildAttendanceListItem>();
        }
    }

    public PortraitIconAsGuildFlagSmall guildPortraitFlagSmall
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PortraitIconAsGuildFlagSmall).GetComponent<PortraitIconAsGuildFlagSmall>();
        }
    }

    public IconGuildMarkElement guildMarkElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildMarkElement).GetComponent<IconGuildMarkElement>();
        }
    }

    public IconGuildMarkColorElement guildMarkColorElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.GuildColorMarkElement).GetComponent<IconGuildMarkColorElement>();
        }
    }

    public ContentsBtnElements contentsBtnElement
    {
        get
        {
            // The component type is ContentsBtnElements, plural, while the key is
            // ContentsBtnElement; both must match their declarations.
            return ResourceManager.LoadGUIPrefab(WidgetType.ContentsBtnElement).GetComponent<ContentsBtnElements>();
        }
    }

    public LobbyBannerElements lobbyBannerElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.LobbyBannerElement).GetComponent<LobbyBannerElements>();
        }
    }

    public IntegratedShopNormalItem integratedShopNormalItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.IntegratedShopNormalItem).GetComponent<IntegratedShopNormalItem>();
        }
    }

    public IntegratedShopBannerItem IntegratedShopBannerItem00
    {
        get
        {
            // IntegratedShopBannerItem00 and 01 return the same component type from two keys, so
            // the banner script is shared across two prefabs.
            return ResourceManager.LoadGUIPrefab(WidgetType.IntegratedShopBannerItem00).GetComponent<IntegratedShopBannerItem>();
        }
    }

    public IntegratedShopBannerItem IntegratedShopBannerItem01
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.IntegratedShopBannerItem01).GetComponent<IntegratedShopBannerItem>();
        }
    }

    public SetEquipRewardElement setEquipRewardElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.SetEquipRewardElement).GetComponent<SetEquipRewardElement>();
        }
    }

    public SelectEquipRewardElement selectEquipRewardElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.SelectEquipRewardElement).GetComponent<SelectEquipRewardElement>();
        }
    }

    public GachaShopBannerItem gachaShopBannerItem00
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.GachaShopBannerItem00).GetComponent<GachaShopBannerItem>();
        }
    }

    public NewGachaIcon shopGachaEquipIconSet
    {
        get
        {
            // This returns NewGachaIcon, not the GachaIcon type used by the other
            // ShopGachaEquipIcon keys, so it cannot be swapped in where a GachaIcon is expected.
            return ResourceManager.LoadGUIPrefab(WidgetType.ShopGachaEquipIconSet).GetComponent<NewGachaIcon>();
        }
    }

    public EquipIconSetElement equipIconSetElement
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.EquipIconSetElement).GetComponent<EquipIconSetElement>();
        }
    }

    public EquipmentViewListItem equipmentViewListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.EquipmentViewListItem).GetComponent<EquipmentViewListItem>();
        }
    }

    public PresetListItem presetListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.PresetListItem).GetComponent<PresetListItem>();
        }
    }

    public WorldBossPresetListItem worldBossPresetListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.WorldBossPresetListItem).GetComponent<WorldBossPresetListItem>();
        }
    }

    public GameObject vignetteGUI
    {
        get
        {
            // The vignette and the two scenario screens return the loaded object itself. Callers
            // work on the GameObject directly, with no component lookup done here.
            return ResourceManager.LoadGUIPrefab(WidgetType.VignetteGUI).gameObject;
        }
    }

    public GameObject scenarioFadeScreen
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ScenarioFadeScreen).gameObject;
        }
    }

    public GameObject scenarioHoleScreen
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ScenarioHoleScreen).gameObject;
        }
    }

    public AttendanceMissionListItem attendanceMissionListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.AttendanceMissionListItem).GetComponent<AttendanceMissionListItem>();
        }
    }
    public WorldBossLeaderBoardTrophyItem worldbossTrophyListItem
    {
        get
        {
            // The key WorldBossTrophyListItem is paired here with WorldBossLeaderBoardTrophyItem.
            return ResourceManager.LoadGUIPrefab(WidgetType.WorldBossTrophyListItem).GetComponent<WorldBossLeaderBoardTrophyItem>();
        }
    }

    public GameObject activityTableListItem
    {
        get
        {
            return ResourceManager.LoadGUIPrefab(WidgetType.ActivityTableListItem).gameObject;
        }
    }
    public GameObject activcityItem
    {
        get
        {
            // This is the same ActivityItem load as activityListItem, returned as the loaded
            // GameObject; either property gives the caller the same kind of result.
            return ResourceManager.LoadGUIPrefab(WidgetType.ActivityItem).gameObject;
        }
    }
    #endregion
}
