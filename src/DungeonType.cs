/// <summary>
/// Max is 5 for the base kinds; the infinity kinds run 20 to 28, with InfinityMax at 28. EventCopy
/// (an event dungeon, paying event coins) and Shadow follow WorldBoss.
/// </summary>
public enum DungeonType : byte
{
    Normal,
    Boss,
    Scenario,
    Material,
    HideScenario,
    Max,
    InfinityNormal = 20,
    InfinityMiddleBoss,
    InfinityBoss,
    InfinityNormalBoss,
    InfinityHardBoss,
    InfinityScenario,
    InfinitySubStage,
    InfinityHellBoss,
    InfinityMax,
    GuildRaid = 30,
    FiniteWave = 40,
    InfiniteWave,
    RecruitScenario,
    WorldBoss = 50,
    EventCopy,
    Shadow,
    TOGTestRoom = 80,
    TicketDUngeon = 95,
    None = 96,
    // The names the route table's filters give the hidden scenario and the infinity sub-stage.
    Hide = HideScenario,
    InfinitySub = InfinitySubStage,
    // The tower event's test rooms, type 80.
    TOGEvent80 = TOGTestRoom
}
