/// <summary>
/// Gacha events sent through EventGenerator.
/// </summary>
public enum GachaEvent
{
}
