/// <summary>
/// Byte enum with LordSkillButton at 0 and MercenaryButton at 1.
/// </summary>
public enum TutorialSpecialButton : byte
{
	LordSkillButton,
	MercenaryButton
}
