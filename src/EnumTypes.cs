/// <summary>
/// Declares the game's named constants and a few plain data structs, for pivots, platforms,
/// potentials, presets, purchases, ranges, regions, rewards, runes, countries, languages, save
/// data, scores, shops and skills; it holds no logic and no shared state. Several enums use byte as
/// their underlying type, so their values must fit 0 to 255. Many reserve sentinel members such as
/// None, Count, Max or MaxNum, placed at -1, just past the last real member, or at 254 or 255. Some
/// members are aliases that share another member's value, and many value sets have gaps, so code
/// should compare by value and never rely on position. An unassigned enum field holds 0, which is a
/// real member in some of these enums and matches no name in others.
/// </summary>
public enum PivotHType : byte
{
    /// <summary>
    /// The column index 0 to 2, used as the second factor of PivotType's row × 3 + column
    /// numbering.
    /// </summary>
    Left = 0,
    Center = 1,
    Right = 2,
}
/// <summary>
/// Numbered as a 3×3 grid in row-major order, so each value is PivotVType × 3 + PivotHType:
/// BottomCenter is Bottom 2 × 3 + Center 1 = 7, and Center is 1 × 3 + 1 = 4.
/// </summary>
public enum PivotType : byte
{
    TopLeft = 0,
    TopCenter = 1,
    TopRight = 2,
    Left = 3,
    Center = 4,
    Right = 5,
    BottomLeft = 6,
    BottomCenter = 7,
    BottomRight = 8,
}
public enum PivotVType : byte
{
    /// <summary>
    /// The row index 0 to 2, used as the first factor of PivotType's numbering.
    /// </summary>
    Top = 0,
    Center = 1,
    Bottom = 2,
}
/// <summary>
/// Values are not contiguous and not in declaration order: Unknown is 9 while Melrevan is 12.
/// Compare by value, never by position, and do not loop from the first to the last member.
/// </summary>
public enum PlatformType
{
    /// <summary>
    /// No member is 0, so a zero-initialised PlatformType field names no platform at all.
    /// </summary>
    Cyletix = 1,
    Kakao = 2,
    Facebook = 3,
    Guest = 4,
    GooglePlus = 5,
    Melrevan = 12,
    Unknown = 9,
}
/// <summary>
/// A default instance has null names, beforeOccurTurn 0, both flags false, a zero adjustPos and
/// adjustScale 0. Because this is a struct, each assignment copies every field.
/// </summary>
public struct PortentEffect
{
    public string effectName;
    public string mapTileName;
    public int beforeOccurTurn;
    public bool isCameraMove;
    public bool isRepeatEffect;
    public UnityEngine.Vector3 adjustPos;
    public float adjustScale;
}
public enum PotentialGrade
{
    /// <summary>
    /// Grade1 to Grade5 equal their grade number, so (int)Grade3 is 3, while None 0 stands for no
    /// grade.
    /// </summary>
    None = 0,
    Grade1 = 1,
    Grade2 = 2,
    Grade3 = 3,
    Grade4 = 4,
    Grade5 = 5,
    // The lowest and highest grades by their quality names.
    Normal = Grade1,
    Legend = Grade5,
}
/// <summary>
/// None is 3 and Max is 4, so a loop that stops below None visits only UnLock, Perfect and Lock.
/// </summary>
public enum PotentialGradeType
{
    UnLock = 0,
    Perfect = 1,
    Lock = 2,
    None = 3,
    Max = 4,
}
public enum PotentialPopupEventType
{
    None = 0,
    ClosePopup = 1,
    ResultGrade1Ready = 2,
    ResultGrade10Ready = 3,
    ResultGrade1Show = 4,
    ResultGrade10Show = 5,
    ShowReady = 6,
}
public enum PotentialRestoreResultType
{
    RestoreNonExist = 0,
    RestoreExist = 1,
}
/// <summary>
/// None is -1 and no member is 0, so default(PotentialType) names nothing and is not equal to None.
/// The real kinds run from 1 to 67 without gaps.
/// </summary>
public enum PotentialType
{
    None = -1,
    HPConstUp = 1,
    MPConstUp = 2,
    APConstUp = 3,
    DGRConstUp = 4,
    DRConstUp = 5,
    CRConstUp = 6,
    HPRateUp = 7,
    MPRateUp = 8,
    APRateUp = 9,
    DGRRateUp = 10,
    DRRateUp = 11,
    CRRateUp = 12,
    ReduceSkillMPConst = 13,
    ReduceSkillCoolTime = 14,
    MPConstUpFromHP = 15,
    APConstUpFromHP = 16,
    HPConstUpFromMP = 17,
    APConstUpFromMP = 18,
    CRConstUpFromDR = 19,
    DGRConstUpFromDR = 20,
    DamageConstUp = 21,
    DamageRateUp = 22,
    DamageConstDown = 23,
    DamageRateDown = 24,
    HPConstRecovery = 25,
    MPConstRecovery = 26,
    HPRateRecovery = 27,
    MPRateRecovery = 28,
    DMRRateUpToBoss = 29,
    DMRRateUpToNormalMob = 30,
    DMRRateUpInEventDungeon = 31,
    ReduceSkillMPRate = 32,
    DamageRateUpInCR = 33,
    MoveRangeUp = 34,
    ImmuneStune = 35,
    ImmuneCharmed = 36,
    ImmuneConfuse = 37,
    HPRateRecoveryFromDot = 38,
    HRConstUp = 39,
    HRRateUp = 40,
    CARConstUp = 41,
    CARRateUp = 42,
    CADRConstUp = 43,
    CADRRateUp = 44,
    HRConstUpFromCR = 45,
    CARConstUpFromHR = 46,
    CADRConstUpFromCAR = 47,
    DrainHp = 48,
    DMRRateUpToRock = 49,
    DMRRateUpToScissor = 50,
    DMRRateUpToPaper = 51,
    DMRRateUpWithNoMove = 52,
    APRateUpWithSpecificCreatue = 53,
    DamageRateDownFromRock = 54,
    DamageRateDownFromScissor = 55,
    DamageRateDownFromPaper = 56,
    DCRateUp = 57,
    DRRateUpWithSpecificCreature = 58,
    HPRateRecoveryWhenDefence = 59,
    MPRateRecoveryWhenDefence = 60,
    MoveTypePlain = 61,
    MoveTypeWatar = 62,
    MoveTypeSwamp = 63,
    MoveTypeGlacier = 64,
    MoveTypeThornbush = 65,
    MoveTypeLava = 66,
    MoveTypePoison = 67,
}
public enum PresetListPopupEventType
{
    PresetGetInfo = 0,
    PresetSave = 1,
    PresetLoad = 2,
    PresetExtend = 3,
    MoveShop = 4,
    ChangePresetName = 5,
}
/// <summary>
/// Save is 0, so an unassigned field reads as Save, not None.
/// </summary>
public enum PresetListPopupType
{
    None = -1,
    Save = 0,
    Load = 1,
    PVPLoad = 2,
    PVPDefenseLoad = 3,
}
/// <summary>
/// The six members share names and the values 0 to 5 with RestorationPurchaseState, so a cast
/// between the two keeps its meaning for those values. Count and None exist only in that other
/// enum.
/// </summary>
public enum PurchaseRestorationEvent
{
    Checking = 0,
    FoundPurchased = 1,
    NotFoundPurchased = 2,
    ProceedRestore = 3,
    Complete = 4,
    Fail = 5,
}
/// <summary>
/// The _Self forms are scattered over 9–11, 13, 15–17 and 19–20 instead of one block, so no single
/// range test picks them all out.
/// </summary>
public enum RangeType : byte
{
    Normal = 0,
    Square = 1,
    All = 2,
    Vertical = 3,
    Horizontal = 4,
    Cross = 5,
    Sector = 6,
    Piercing1 = 7,
    Piercing3 = 8,
    Normal_Self = 9,
    Square_Self = 10,
    Cross_Self = 11,
    Bearing = 12,
    Bearing_Self = 13,
    XCross = 14,
    XCross_Self = 15,
    Piercing1_Self = 16,
    Piercing3_Self = 17,
    Piercing5 = 18,
    Piercing1_Cross_Self = 19,
    Half_Squre_Self = 20,
    // The movement range shape: tiles within the distance, as Normal.
    Diamond = Normal,
}
/// <summary>
/// A default instance has a null crs_code and a now_grade of 0.
/// </summary>
public struct Rebirth
{
    public string crs_code;
    public int now_grade;
}
/// <summary>
/// Scenario is 0, so default(RecruitType) is Scenario, not None.
/// </summary>
public enum RecruitType
{
    None = -1,
    Scenario = 0,
    DNA = 1,
    Expedition = 2,
}
/// <summary>
/// Count is 15, the number of regions numbered 0 to 14. None and every value above it fall outside
/// those fifteen.
/// </summary>
public enum RegionType : byte
{
    Normal = 0,
    Tutorial = 1,
    Dimension = 2,
    DailyDungeon = 3,
    LostIsland = 4,
    InfinityDungeon = 5,
    PVP = 6,
    GuildRaid = 7,
    Defense = 8,
    DefenseNormal = 9,
    ArcadeDungeon = 10,
    NightmareDungeon = 11,
    WorldBossDungeon = 12,
    TicketDungeon = 13,
    TOGEventDungeon = 14,
    Count = 15,
    None = 16,
    // The lobby's walkable map; past Count, so no per-region table has a slot for it.
    Lobby = 17,
    // The expedition's regions; past Count too, as no dungeon of the per-region tables is one.
    Expedition = 18,
    // The names the stage checks give these region types (the ticket dungeons, the normal and
    // hard regions of the tower event).
    Ticket = TicketDungeon,
    /// <summary>
    /// TOGEventNormal and TOGEventHard both equal TOGEventDungeon (14), so a value cannot tell
    /// normal from hard. A switch also cannot use two of these three names as separate cases.
    /// </summary>
    TOGEventNormal = TOGEventDungeon,
    TOGEventHard = TOGEventDungeon,
}
public enum RepeatPlayEvent
{
    StartRepeat = 0,
    StopRepeat = 1,
    NextStep = 2,
    ChangeRepeatCount = 3,
    ShowBackground = 4,
    EnableControlButton = 5,
    DisableControlButton = 6,
    BackButtonOnRepeat = 7,
    RegisterBackButtonToTheTop = 8,
    ChangeAutoSelectMercenary = 9,
}
public enum RepeatPlayStopReason
{
    None = 0,
    SystemError = 1,
    UserRequest = 2,
    Tutorial = 3,
    DungeonAnnihilation = 4,
    ServerResponse = 5,
    DungeonFail = 6,
    CompleteRepeat = 7,
}
/// <summary>
/// Count 6 is the number of states 0 to 5, and None 7 lies past it.
/// </summary>
public enum RestorationPurchaseState
{
    Checking = 0,
    FoundPurchased = 1,
    NotFoundPurchased = 2,
    ProceedRestore = 3,
    Complete = 4,
    Fail = 5,
    Count = 6,
    None = 7,
}
public enum RestorationPurchaseType
{
    Auto = 0,
    UserRequest = 1,
    None = 2,
}
/// <summary>
/// None 4 follows the four results, so it also equals their count.
/// </summary>
public enum ResultType
{
    Fail = 0,
    Good = 1,
    Great = 2,
    Perpect = 3,
    None = 4,
}
public struct ResurrectionCharacter
{
    public int dataId;
    public GameMapTile spawnTile;
    public DirectionType directionType;
    public float spawningScale;
    public string tagName;
    public InventoryCreatureData creatureItemData;
}
/// <summary>
/// Reward data held through this interface exposes only its RewardType; reaching any other member
/// needs a cast to the concrete type.
/// </summary>
public interface RewardPopupData
{
    RewardType GetRewardType();
}
/// <summary>
/// All is 7, one past the seven kinds numbered 0 to 6.
/// </summary>
public enum RewardPopupDirectionType
{
    DungeonChallenge = 0,
    ExpeditionArtifact = 1,
    DungeonScoreGrade = 2,
    LordLevelUP = 3,
    CreatureOpenSkill = 4,
    CreatureFriendly = 5,
    AttackTeamSlot = 6,
    All = 7,
}
/// <summary>
/// None is 20, with real kinds on both sides of it, so a range check against None does not separate
/// real rewards from no reward.
/// </summary>
public enum RewardType : byte
{
    Gold = 0,
    RedRuby = 1,
    LordEXP = 2,
    ManaStone = 3,
    Creature = 4,
    Equipment = 5,
    Monster = 6,
    FriendshipPoint = 7,
    Stamina = 8,
    Gacha = 9,
    Coin = 10,
    Gene = 11,
    RealCash = 12,
    PVPStaminaPotion = 13,
    DimensionStaminaPoint = 14,
    Costume = 15,
    Item = 16,
    SmeltMaterial = 17,
    RevivalStone = 18,
    HeroEXP = 19,
    None = 20,
    LordSkill = 21,
    UnknownGene = 22,
    HonorCoin = 23,
    PVPStamina = 24,
    OptionChangeSton = 25,
    PerpectGene = 26,
    CoinEvent = 27,
    Diamond = 28,
    PerpectDivert = 29,
    Divert1Grade = 30,
    Divert2Grade = 31,
    Divert3Grade = 32,
    Divert4Grade = 33,
    Divert5Grade = 34,
    SoulStone = 35,
    SoulGearChangePiece = 36,
    SoulGearChange = 37,
    SoulGear = 38,
    GuildRaidKey = 39,
    GachaSet = 40,
    InstantlyRebith1to2Grade = 41,
    InstantlyRebith2to3Grade = 42,
    InstantlyRebith3to4Grade = 43,
    InstantlyRebith4to5Grade = 44,
    DefenseCoin1 = 45,
    DefenseCoin2 = 46,
    DefenseCoin3 = 47,
    SelectEquip = 48,
    Rune = 49,
    GachaRune = 50,
    SweepItem = 51,
    HeroPackage = 52,
    SoulGearChangeForMark = 53,
    NightMareStamina = 54,
    CapsuleKey = 55,
    CostumeVoucher = 56,
    BingoTicket = 57,
    WorldBossCoin = 58,
    WorldBossTube = 59,
    SpecialAwakening = 60,
    TicketDungeonTicket = 61,
    Proof = 62,
}
/// <summary>
/// Numbering starts at 1, so Count is 4 although only three categories exist, and the value 0 names
/// nothing.
/// </summary>
public enum RuneCategory
{
    Weapon = 1,
    Shield = 2,
    Accessory = 3,
    Count = 4,
    None = 5,
}
public enum RuneInventoryEventType
{
    Upgrade = 0,
    Smelt = 1,
    OptionChange = 2,
    SetRune = 3,
    CancelAlchemyRune = 4,
    RuneSell = 5,
    InventoryExtend = 6,
    SmeltMaterialMix = 7,
    SmeltMaterialDismantle = 8,
    DisAssembly = 9,
    DisAssemblyLock = 10,
    InitAlchemy = 11,
    StartAlchemy = 12,
    CloseDisassemblyResult = 13,
    OpenMessageBox = 14,
    CloseMessageBox = 15,
    HeroButtonExpanded = 16,
}
public enum RuneKind
{
    /// <summary>
    /// Numbered 1 to 9 in three groups of three; no member is 0.
    /// </summary>
    ATK_01 = 1,
    ATK_02 = 2,
    ATK_03 = 3,
    DEF_01 = 4,
    DEF_02 = 5,
    DEF_03 = 6,
    HP_01 = 7,
    HP_02 = 8,
    HP_03 = 9,
}
public enum RuneMenuType
{
    Set = 0,
    GradeUP = 1,
    Smelt = 2,
    OptionChange = 3,
    DisAssembly = 4,
    Transcend = 5,
    None = 6,
}
public enum RuneNormalDictionarySortType
{
    Kind = 0,
    Quality = 1,
    Grade = 2,
}
/// <summary>
/// Max 6 is one past Legend 5, and None 0 comes before Normal 1.
/// </summary>
public enum RuneQuality
{
    None = 0,
    Normal = 1,
    Rare = 2,
    Epic = 3,
    Unique = 4,
    Legend = 5,
    Max = 6,
}
public enum RuneType : byte
{
    /// <summary>
    /// Normal is the only member. A zero-initialised RuneType field therefore holds 0, which
    /// matches no name.
    /// </summary>
    Normal = 255,
}
/// <summary>
/// ETC is -1 and the countries run from 0 to 116 without gaps, so Count 117 equals their number.
/// </summary>
public enum VALRITOCountry
{
    ETC = -1,
    Australia = 0,
    Brunei = 1,
    China = 2,
    Guam = 3,
    HongKong = 4,
    Indonesia = 5,
    Japan = 6,
    Korea = 7,
    Macau = 8,
    Malaysia = 9,
    Mongolia = 10,
    NewZealand = 11,
    Philippines = 12,
    Singapore = 13,
    SriLanka = 14,
    Taiwan = 15,
    Thailand = 16,
    Vietnam = 17,
    Albania = 18,
    Belgium = 19,
    Cyprus = 20,
    CzechRepublic = 21,
    Denmark = 22,
    Germany = 23,
    Spain = 24,
    France = 25,
    Iceland = 26,
    Ireland = 27,
    Italy = 28,
    Liechtenstein = 29,
    Luxembourg = 30,
    Macedonia = 31,
    Hungary = 32,
    Malta = 33,
    Moldova = 34,
    Montenegro = 35,
    Nederland = 36,
    Norway = 37,
    Austria = 38,
    Poland = 39,
    Portugal = 40,
    Russia = 41,
    Switzerland = 42,
    Finland = 43,
    Sweden = 44,
    Turkey = 45,
    UK = 46,
    Anguilla = 47,
    AntiguaAndBarbuda = 48,
    Argentina = 49,
    Barbados = 50,
    Belize = 51,
    Bermuda = 52,
    Bolivia = 53,
    Brazil = 54,
    BritishVirginIslands = 55,
    CaymanIslands = 56,
    Chile = 57,
    Colombia = 58,
    CostaRica = 59,
    Dominica = 60,
    Dominican = 61,
    Ecuador = 62,
    ElSalvador = 63,
    Grenada = 64,
    Guatemala = 65,
    Guyana = 66,
    Honduras = 67,
    Jamaica = 68,
    Mexico = 69,
    Montserrat = 70,
    Nicaragua = 71,
    Panama = 72,
    Paraguay = 73,
    Peru = 74,
    SaintKittsAndNevis = 75,
    SaintLucia = 76,
    SaintVincentAndTheGrenadines = 77,
    Suriname = 78,
    Bahamas = 79,
    TrinidadAndTobago = 80,
    TurksAndCaicosIslands = 81,
    Uruguay = 82,
    Venezuela = 83,
    Canada = 84,
    PuertoRico = 85,
    UnitedStates = 86,
    Armenia = 87,
    Bahrain = 88,
    Botswana = 89,
    Cameroon = 90,
    IvoryCoast = 91,
    Egypt = 92,
    GuineaBissau = 93,
    Guinea = 94,
    EquatorialGuinea = 95,
    India = 96,
    Israel = 97,
    Jordan = 98,
    Kenya = 99,
    Kuwait = 100,
    Lebanon = 101,
    Madagascar = 102,
    Mali = 103,
    Morocco = 104,
    Mauritius = 105,
    Mozambique = 106,
    Niger = 107,
    Nigeria = 108,
    Oman = 109,
    Qatar = 110,
    CentralAfricanRepublic = 111,
    SaudiArabia = 112,
    Senegal = 113,
    SouthAfrica = 114,
    Tunisia = 115,
    UnitedArabEmirates = 116,
    Count = 117,
}
/// <summary>
/// Max and NotUse share 8, so a loop with i &lt; Max visits the eight languages 0 to 7, and
/// ToString on 8 may return either name. None is 254, inside the byte range.
/// </summary>
public enum VALRITOLanguage : byte
{
    Korean = 0,
    English = 1,
    Japanese = 2,
    Chinese = 3,
    Thai = 4,
    German = 5,
    Spanish = 6,
    Chinese_CN = 7,
    NotUse = 8,
    Max = 8,
    None = 254,
}
/// <summary>
/// The values run 0 to 8 with no gaps and fit the byte type.
/// </summary>
public enum VALRITOSaveDataType : byte
{
    VALRITOUserData = 0,
    VALRITOOptionData = 1,
    VALRITOSystemData = 2,
    VALRITOInfinityDungeon = 3,
    VALRITOGuildUserData = 4,
    VALRITOEventCoin = 5,
    VALRITOGuideQuest = 6,
    VALRITOArcadeDungeon = 7,
    VALRITOBuffEvent = 8,
}
/// <summary>
/// MaxNum 5 is the count of nodes 0 to 4. None is -1, so an unassigned field reads as Global.
/// </summary>
public enum VALRITOServerNode
{
    None = -1,
    Global = 0,
    Asia = 1,
    Korea = 2,
    Frontier = 3,
    Japan = 4,
    MaxNum = 5,
}
/// <summary>
/// Equipment is 0, so an unassigned field reads as Equipment, not None.
/// </summary>
public enum SavedSlotType
{
    None = -1,
    Equipment = 0,
    Rune = 1,
}
/// <summary>
/// The grades run SS 1 to B 4 with None at 0, so MaxNum 5 is one past the last grade.
/// </summary>
public enum ScoreGradeType : byte
{
    None = 0,
    SS = 1,
    S = 2,
    A = 3,
    B = 4,
    MaxNum = 5,
}
public enum ScoreTableType : byte
{
    Score = 0,
    EXP = 1,
    Gold = 2,
    Equipment = 3,
    Monster = 4,
    Manastone = 5,
    Gene = 6,
    None = 7,
}
/// <summary>
/// Each non-zero member is a distinct bit, so scores combine with |: Topography | Direction is 1 +
/// 4 = 5. Test a flag with (value &amp; flag) != 0; HasFlag(None) is true for any value because
/// None is 0.
/// </summary>
[System.FlagsAttribute]
public enum ScoreType
{
    None = 0,
    Topography = 1,
    Cooperation = 2,
    Direction = 4,
    Synastry = 8,
    NormalKill = 16,
    OverKill = 32,
    OneKill = 64,
    LordSkill = 128,
}
/// <summary>
/// This uses the same 3×3 row-major numbering as PivotType, row × 3 + column, e.g. LowerRight is 2
/// × 3 + 2 = 8.
/// </summary>
public enum ScreenPosition
{
    UpperLeft = 0,
    UpperMiddle = 1,
    UpperRight = 2,
    Left = 3,
    Middle = 4,
    Right = 5,
    LowerLeft = 6,
    LowerMiddle = 7,
    LowerRight = 8,
}
/// <summary>
/// Slot1 to Slot5 equal their slot numbers. All is 0, so an unassigned filter reads as All.
/// </summary>
public enum SelectEquipmentFilterType
{
    All = 0,
    Slot1 = 1,
    Slot2 = 2,
    Slot3 = 3,
    Slot4 = 4,
    Slot5 = 5,
    None = 6,
}
/// <summary>
/// The names are lowercase, so ToString yields "mon", "equip" and "rune" exactly as written.
/// </summary>
public enum SellItemType
{
    None = 0,
    mon = 1,
    equip = 2,
    rune = 3,
}
public enum SequenceType : byte
{
    Random = 0,
    Ascending = 1,
    Descending = 2,
    PingPong = 3,
    All = 4,
}
/// <summary>
/// The values are sparse: 25, 26 and 34 are unused, and the numbering jumps to 50, 98, 100 and 201.
/// Casting an int succeeds for unlisted values too, so Enum.IsDefined is what tells them apart.
/// </summary>
public enum ServerResourceType
{
    None = -1,
    Cash = 1,
    Gold = 2,
    FriendShipPoint = 3,
    Manastone = 4,
    Coin = 5,
    Stamina = 6,
    Stamina_pvp = 7,
    Mastery_battle = 8,
    Mastery_util = 9,
    Friend_max = 10,
    Monster_max = 11,
    Equipment_max = 12,
    Stamina_max = 13,
    Equipment = 14,
    Monster = 15,
    Costume = 16,
    Item = 17,
    Gene = 18,
    Gacha = 19,
    Shop = 20,
    Creature = 21,
    StaminaPotion = 22,
    PVPPotion = 23,
    MonthlyDelivery = 24,
    GachaSet = 27,
    EventCoin = 28,
    SoulGear = 29,
    SoulStone = 30,
    GuildGacha = 31,
    Rune = 32,
    GachaRune = 33,
    SpecialRebirth = 35,
    SpecialAwakening = 36,
    Select_Equip = 50,
    HeroPackage = 51,
    NightMareStamina = 53,
    TicketDungeonTicket = 55,
    TicketGacha = 56,
    Mail = 98,
    String = 99,
    Cash_jewelry = 100,
    LordEXP = 201,
}
/// <summary>
/// Numbering starts at 1, so a zero-initialised ServerState field names no state.
/// </summary>
public enum ServerState
{
    Success = 1,
    Maintenance = 2,
    FinishCBT = 3,
    AllowUser = 4,
}
public struct SetCrsExp
{
    public long crs_idx;
    public int crs_exp;
}
public struct SetFindTarget
{
    public int skillIdx;
    public GameMapTile moveToTile;
    public Character targetCreature;
}
/// <summary>
/// Numbering starts at 1, so 0 matches no member.
/// </summary>
public enum ShipYard : byte
{
    BASE_TIME = 1,
    BASE_IMMEDIATLY = 2,
    TRAVEL_IMMEDIATLY = 3,
    REVIVE = 4,
}
public enum ShopCategory
{
    None = 0,
    Jewel = 1,
    Gold = 2,
    ManaStone = 3,
    RandomPickItem = 4,
    StaminaPotionItem = 5,
    FunctionalItem = 6,
    PackageItem = 7,
    ExpandEquipInven = 8,
    ExpandMonInven = 9,
    StaminaQuickRecovery = 10,
    Gene = 11,
    ExpeditionQuickComplete = 12,
    ExpandFriendSlot = 16,
    Costume = 22,
    RechageRegionClearCount = 28,
    MonthlyDelivery = 31,
    Equipment = 34,
    RedPickItem = 35,
    Random3PickSetItem = 37,
    NickName = 38,
    Diamond = 39,
    GachaRune = 47,
    ExpandPresetSlot = 50,
}
/// <summary>
/// None is -1 and no member is 0, so an unassigned field names nothing and is not equal to None.
/// </summary>
public enum ShopContentCoinEventTabType
{
    None = -1,
    Daily = 1,
    LimitedCount = 2,
    Etc = 3,
}
public enum ShopContentHornorTabType
{
    None = -1,
    Honor = 1,
}
/// <summary>
/// None is -1 and no member is 0. The values are sparse, with Costume at 15.
/// </summary>
public enum ShopContentMenuType
{
    None = -1,
    Honor = 1,
    CoinEvent = 2,
    Guild = 3,
    Normal = 4,
    Gold = 5,
    WorldBoss = 6,
    Costume = 15,
}
/// <summary>
/// This shares names with ShopUITabMenu but not values: Jewel is 0 here and 4 there, and Equip is 3
/// here and 0 there. A numeric cast between the two therefore changes the tab.
/// </summary>
public enum ShopDataTabMenu
{
    None = -1,
    Jewel = 0,
    Gold = 1,
    ManaStone = 2,
    Equip = 3,
    Special = 4,
    Coin = 5,
    Costume = 6,
    Recommned = 7,
    Functionality = 8,
    EquipUnSet = 21,
}
public enum ShopEvent
{
    RequstUpdateShopItem = 0,
}
/// <summary>
/// None is 255, even though it is declared first; 0 matches no member, so an unassigned field is
/// not None.
/// </summary>
public enum ShopIconTag : byte
{
    None = 255,
    New = 1,
    Hot = 2,
    Event = 3,
}
/// <summary>
/// Many values coincide with ServerResourceType values (Gold 2, Equipment 14, SelectEquip with
/// Select_Equip at 50). Cash, however, is 100 here while ServerResourceType.Cash is 1. Nont 255 is
/// the top of the byte range.
/// </summary>
public enum ShopItemCategory : byte
{
    Gold = 2,
    FriendSlot = 10,
    MonsterSlot = 11,
    EquipmentSlot = 12,
    Equipment = 14,
    Monster = 15,
    Costume = 16,
    Item = 17,
    Gene = 18,
    Gacha = 19,
    SoulGear = 29,
    RuneGacha = 33,
    RuneSlot = 34,
    SelectEquip = 50,
    TicketGacha = 56,
    Cash = 100,
    Nont = 255,
}
public enum ShopPopupMessage
{
    None = 0,
    DoYouBuyStamina = 1,
    BuyItem = 2,
    BuyCostumeWithoutFitInHero = 3,
    CompletedItemBuy = 4,
    CompletedItemBuyWithMail = 5,
    BuyJewerlyFirst = 6,
    BuyDailyLimitCount = 7,
    BuyPeriodLimitCount = 8,
    BuyMonthlyLimitCount = 9,
    BuyRebirthMaterialMonster = 10,
    CompletedCostumePutOn = 11,
    BuyPromotionItem = 12,
    DoYouBuyCash = 13,
    NotEnoughFriendPoint = 14,
    AddJewerly = 15,
    ItemNationalCount = 16,
    ItemNationalPrice = 17,
    ItemJewelPrice = 18,
    StaminaRechargeComplete = 19,
    CompleteSellItem = 20,
    FailSelectedItems = 21,
    ExtendEquipInventory = 22,
    ExtendRuneInventory = 23,
    ExtendMonInventory = 24,
    CompleteExtendInventory = 25,
    CompleteExtendFriendSlot = 26,
    CurrentCountDesc = 27,
    ItemPriceSale = 28,
    ConfirmBuyStaminPotionDesc = 29,
    DoYouBuyGold = 30,
    DoYouBuyManastone = 31,
    DoYouBuyPVPStamina = 32,
    PVPStaminaChargeCompleted = 33,
    CurrentPurchableCountDesc = 34,
    DoBuyCashToEnterDungeon = 35,
    DailyPurchasedItem = 36,
    MonthlyPurchasedItem = 37,
    LaboratoryPaidCollectionGold = 38,
    LaboratoryPaidReceiptEnergy = 39,
    LaboratoryPaidDrawManastone = 40,
    GeneCompleteBuy = 41,
    AddFristBonus = 42,
    LaboratoryPaidGeneCultureCharge = 43,
    CapsuleKeyIsNotEnough = 44,
}
/// <summary>
/// The values run consecutively from ExpeditionLevel to LordMenuBattleMastery, then skip six values
/// to LordMenuSupportMastgery. Compare by value, not by offset from the first member.
/// </summary>
public enum ShopRecommendMoveMenu
{
    ExpeditionLevel = 458752,
    FriendAddShop = 458753,
    ShopCostume = 458754,
    LordCostume = 458755,
    CooCoo1 = 458756,
    CooCoo2 = 458757,
    CooCoo3 = 458758,
    CooCoo4 = 458759,
    CooCoo5 = 458760,
    LordMenuBattleMastery = 458761,
    LordMenuSupportMastgery = 458768,
    Equipment = 458769,
}
public enum ShopSellEventType
{
    None = 0,
    ContentsShop = 1,
    Shop = 2,
    Payment = 3,
}
public enum ShopSpot : byte
{
    Shop = 1,
    Promotion = 2,
    Package = 3,
    NotSell = 4,
    PromoDesc = 5,
    Event = 7,
    Recommand = 8,
    CoinEvent = 9,
}
public enum ShopType : byte
{
    PackageShop = 0,
    EventShop = 1,
    NormalShop = 2,
    IntegratedShop = 3,
    GachaShop = 4,
    SpecialPackageShop = 5,
    None = 255,
}
/// <summary>
/// Count 8 is the number of tabs numbered 0 to 7. None is -1, so an unassigned field reads as
/// Equip.
/// </summary>
public enum ShopUITabMenu
{
    None = -1,
    Equip = 0,
    Coin = 1,
    Costume = 2,
    Special = 3,
    Jewel = 4,
    Gold = 5,
    Functionality = 6,
    Recommend = 7,
    Count = 8,
}
/// <summary>
/// Each value equals the number of days in its name, so (int)fourDayType is 4. Neither member is 0.
/// </summary>
public enum ShortAttendanceType
{
    eightDayType = 8,
    fourDayType = 4,
}
public enum ShowGuildMessageType : byte
{
    None = 0,
    EliminateMember = 1,
}
public enum SkillAffectedType : byte
{
    Damage = 0,
    Heal = 1,
    DamageNHeal = 2,
    Buff = 3,
    Debuff = 4,
    Utility = 5,
}
public enum SkillAttackType
{
    Normal = 0,
    CoOperative = 1,
    Passive = 2,
    Counter = 3,
    LordSkill = 4,
    PassiveNotAttack = 5,
}
/// <summary>
/// None is 255 although declared first, and the real parameters run 0 to 16. An unassigned field
/// therefore reads as APConst, not None.
/// </summary>
public enum SkillEffectParamType : byte
{
    None = 255,
    APConst = 0,
    RegenMp = 1,
    MovingRange = 2,
    DefenceConst = 3,
    CriticalRate = 4,
    DodgeRate = 5,
    Mastery = 6,
    MaxHp = 7,
    MaxMp = 8,
    SkillCostPoint = 9,
    CriticalDamageRate = 10,
    Aggro = 11,
    APRate = 12,
    HRConst = 13,
    CARConst = 14,
    CADRConst = 15,
    DefenceRate = 16,
}
/// <summary>
/// The caster forms fill 1 to 6 and the target forms 7 to 12 in the same order, so each target form
/// is its caster form plus 6, e.g. CasterAllyRock 5 and TargetAllyRock 11. Members 13 to 15 do not
/// follow this pairing.
/// </summary>
public enum SkillEffectTargetType : byte
{
    SameAsSkillTarget = 0,
    Caster = 1,
    CasterAlly = 2,
    CasterEnemy = 3,
    CasterAllyScissors = 4,
    CasterAllyRock = 5,
    CasterAllyPaper = 6,
    Target = 7,
    TargetAlly = 8,
    TargetEnemy = 9,
    TargetAllyScissors = 10,
    TargetAllyRock = 11,
    TargetAllyPaper = 12,
    CasterAllyWithoutCaster = 13,
    CasteePlayer = 14,
    CasteeOpponent = 15,
}
