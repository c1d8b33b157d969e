/// <summary>
/// Byte enum with arrowUp at 0 and arrowDown at 1.
/// </summary>
public enum TutorialActionShowIcon : byte
{
	arrowUp,
	arrowDown
}
