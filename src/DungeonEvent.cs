/// <summary>
/// Dungeon event codes from ReadyDungeonResultData 0 to UpdateDungeonClearCount 3.
/// </summary>
public enum DungeonEvent
{
    ReadyDungeonResultData,
    FailDungeonResultData,
    UpdateRegionClearCount,
    UpdateDungeonClearCount
}
