/// <summary>
/// The command of an EventGenerator.UpdateGUIPrefabsCMD for a window group.
/// </summary>
public enum GUIPrefabUpdateCMDType
{
}
