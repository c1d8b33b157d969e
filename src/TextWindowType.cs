/// <summary>
/// Byte enum with MiniDialogue at 0 and EmptyDialogue at 1.
/// </summary>
public enum TextWindowType : byte
{
	MiniDialogue,
	EmptyDialogue
}
