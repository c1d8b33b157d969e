/// <summary>
/// Byte enum: None at 0, then five skip steps numbered 1 to 5.
/// </summary>
public enum TutorialSkipStep : byte
{
	None,
	SubStoryRead,
	Equipment,
	PotentialChanged,
	ExpedtionStart,
	ExpedtionFinish
}
