/// <summary>
/// The window group an EventGenerator.UpdateGUIPrefabsCMD command is for.
/// </summary>
public enum GUIPrefabType
{
}
