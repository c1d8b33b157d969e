/// <summary>
/// A store type and two version strings, as plain public fields.
/// </summary>
public class VersionInfo
{
	public int storetype;
	public string inspect_verion;
	public string version;
}
