/// <summary>
/// Arcade dungeon events sent through EventGenerator.
/// </summary>
public enum ArcadeDungeonEvent
{
}
