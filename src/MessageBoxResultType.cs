/// <summary>
/// The button that closed a message box, handed back to its caller in MessageBoxResult.
/// </summary>
public enum MessageBoxResultType
{
	OK,
	Cancel,
	Close,
}
