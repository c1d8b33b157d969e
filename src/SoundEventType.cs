/// <summary>
/// Byte enum with BGM at 0 and EFFECT at 1; a zeroed field reads BGM.
/// </summary>
public enum SoundEventType : byte
{
	BGM,
	EFFECT
}
