/// <summary>
/// Which buttons a message box shows: OK alone, OK and Cancel, all three, or a text input with OK
/// (and Cancel).
/// </summary>
public enum MessageBoxShowType
{
	OK,
	OK_CANCEL,
	OK_CANCEL_CLOSE,
	INPUT,
	INPUT_CANCEL,
}
