/// <summary>
/// The native platform's options, read by GameConfig once from the JSON file at
/// GameDefs.nativePlatformOptionFilePath (a new one when the file is missing). The game reads none
/// of its settings yet, so it carries none.
/// </summary>
public class NativePlatformOption
{
}
