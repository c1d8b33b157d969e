/// <summary>
/// The picture a plain message box shows beside its text.
/// </summary>
public enum MessageBoxIconType
{
	None,
	Creature,
}
