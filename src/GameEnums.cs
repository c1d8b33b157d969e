/// <summary>
/// Game-side enums covering UI touch sounds, gene kinds, skill invocation timing, upgrade stats,
/// video results, visit modes, voice languages, wave missions, world boss state and events,
/// tile-search options and ad placement. Several start at -1 for None or at 1, so default(T), which
/// is 0, is often a real member or no member at all; check each before relying on a
/// zero-initialised field.
/// </summary>
public enum UITouchSoundType : int
{
    ButtonOK = 0,
    ButtonCancel = 1,
    Popup = 2,
    WorldBossShipTouch = 3,
}

/// <summary>
/// No member is 0, so a zero-initialised UnknownGeneType holds an unnamed value.
/// </summary>
public enum UnknownGeneType : int
{
    CommonUnknownGene = 1,
    BlueUnknownGene = 2,
    AllUnknownGene = 3,
}

/// <summary>
/// Byte-backed; StartPhaseTurn (8) sits between the two InovateWhileActiveSkillCastOnly values (7
/// and 9), so numeric order does not group related timings.
/// </summary>
public enum UpdatingInvocationTiming : byte
{
    Cast = 0,
    CastOther = 1,
    StartTurn = 2,
    EndTurn = 3,
    Update = 4,
    EnvironmentChanged = 5,
    ConditionCount = 6,
    InovateWhileActiveSkillCastOnlyForCaster = 7,
    StartPhaseTurn = 8,
    InovateWhileActiveSkillCastOnlyForTarget = 9,
}

public enum UpgradeChallengeStat : byte
{
    NONE = 0,
    AP = 1,
    MP_REGEN = 2,
    MOVE_POINT = 3,
    DR = 4,
    DGR = 5,
    MASTERY = 6,
    CR = 7,
    HR = 8,
    CAR = 9,
    CADR = 10,
}

/// <summary>
/// None is -1, so an unset (0) field reads as Finished, not None.
/// </summary>
public enum VideoPlayerResult : int
{
    None = -1,
    Finished = 0,
    Skipped = 1,
    Error = 2,
}

/// <summary>
/// None is the last value (6); the default 0 is Friend.
/// </summary>
public enum VisitMode : int
{
    Friend = 0,
    PVP = 1,
    PVPResult = 2,
    ChattingFriend = 3,
    InfinityRanking = 4,
    VisitGuildMember = 5,
    None = 6,
}

public enum VoiceLanguageType : int
{
    None = -1,
    Korean = 0,
    English = 1,
    Japanese = 2,
    Chinese = 3,
    Chinese_CN = 4,
    /// <summary>
    /// Max (5) equals the count of languages Korean (0) through Chinese_CN (4); Invalid (6) lies
    /// past it.
    /// </summary>
    Max = 5,
    Invalid = 6,
}

public enum WaveMissionType : int
{
    None = -1,
    KillAll = 0,
    KillTargets = 1,
    KillObjects = 2,
}

public enum WaveStatus : int
{
    None = -1,
    HoldOnLastTurn = 0,
    FinishLastTurn = 1,
}

public enum WideScoprSkillIconType : byte
{
    LordMenu = 0,
    GuildMenu = 1,
}

/// <summary>
/// Closing is -1, so default(WorldBossCycleState) is Preparation.
/// </summary>
public enum WorldBossCycleState : int
{
    Closing = -1,
    Preparation = 0,
    Battle = 1,
}

public enum WorldBossDistressState : int
{
    None = -1,
    Destroyed = 0,
    WaitingRescue = 1,
    Wrecked = 2,
}

public enum WorldBossEndingState : int
{
    EndingNone = -1,
    EndingNotCompleted = 0,
    EndingLose = 1,
    EndingWin = 2,
}

/// <summary>
/// Values run without gaps from 0 to 26 after None, so a zero-initialised field is
/// WorldBossGetTeamEvent.
/// </summary>
public enum WorldBossEvent : int
{
    None = -1,
    WorldBossGetTeamEvent = 0,
    WorldBossSetTeamSucceededEvent = 1,
    WorldBossSetTeamFailedEvent = 2,
    WorldBossGetWorldBossInfo = 3,
    WorldBossEnterWorldBossLobbySuccessedEvent = 4,
    WorldBossEnterWorldBossLobbyFailedEvent = 5,
    WorldBossStartGameSuccessedEvent = 6,
    WorldBossStartGameFailedEvent = 7,
    WorldBossContributeSuccessedEvent = 8,
    WorldBossContributeFailEvent = 9,
    WorldBossGetWorldBossEventInfo = 10,
    WorldBossGetWorldBossRescueResult = 11,
    WorldBossGetWorldBossRankInfo = 12,
    WorldBossGetWorldBossTrophyInfo = 13,
    WorldBossGameResultEvent = 14,
    WorldBossInfoNotAvailableEvent = 15,
    SHIP_INFO = 16,
    SHIP_REPAIR_USE_TIME = 17,
    SHIP_REPAIR_USE_CASH = 18,
    CrystalSkill_UP_COMPLETE = 19,
    CrystalSkill_UP_FAIL = 20,
    FlyingShipPartLevelUp = 21,
    WorldBossRequestRescue = 22,
    WorldBossCancelRequestRescue = 23,
    WorldBossReviveRepair = 24,
    WorldBossResultRowing = 25,
    WorldBossRequestVoyageFull = 26,
}

public enum WorldBossLeaderBoardTab : int
{
    RANK = 0,
    TROPHY = 1,
}

public enum WorldBossLobbyEventState : int
{
    Incompletion = 0,
    Completion = 1,
    Event_ActionComplete = 2,
}

/// <summary>
/// Starts at 1; 0 names no event type.
/// </summary>
public enum WorldBossLobbyEventType : int
{
    WorldBoss = 1,
    RepairShop = 2,
    Island = 3,
    Box = 4,
}

public enum WorldBossMyState : int
{
    None = -1,
    Preparation = 0,
    Voyage = 1,
    Distress = 2,
    Rowing = 3,
    Rescued = 4,
}

public enum WorldBossRewardType : int
{
    None = -1,
    WeeklyStampReward = 0,
    WeeklyRankReward = 1,
    WeeklyRankRewardPercent = 2,
    WeeklyScoreReward = 3,
    ContributeActivityReward = 4,
    WeeklyRenewalScoreReward = 5,
    DailyRenewalScoreReward = 6,
}

/// <summary>
/// Members ascend through b, a, s and ss tiers of three steps each, from 0 to 11.
/// </summary>
public enum WorldBossScoreGradeType : int
{
    None = -1,
    b1 = 0,
    b2 = 1,
    b3 = 2,
    a1 = 3,
    a2 = 4,
    a3 = 5,
    s1 = 6,
    s2 = 7,
    s3 = 8,
    ss1 = 9,
    ss2 = 10,
    ss3 = 11,
    /// <summary>
    /// Max (12) equals the number of grades from b1 to ss3.
    /// </summary>
    Max = 12,
}

/// <summary>
/// Byte-backed selector for which tiles a range search keeps (see AIManager.GetTypeTiles): the
/// plain shape for a user's view, the effect area for a character, the skill range around a
/// point, only tiles on the map, or a character's castable range.
/// </summary>
public enum findTileOptions : byte
{
    ByUser = 0,
    ByCharacter = 1,
    ByUserForSkillRange = 2,
    OnlyEnableTileRange = 3,
    ByCharacterForSkillRange = 4,
}

public enum iAdGravity : int
{
    TOP = 0,
    BOTTOM = 1,
}
