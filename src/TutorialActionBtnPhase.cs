/// <summary>
/// Byte enum: values 0 to 10 in declaration order, then FullScreen at 200 with the two
/// AllActionUIButtons entries at 201 and 202.
/// </summary>
public enum TutorialActionBtnPhase : byte
{
	None,
	Move,
	SkillFirst,
	SkillSec,
	SkillThird,
	End,
	NormalCenter,
	CloseDetailCreatureInfo,
	UseLordSkillButton,
	MercenaryButton,
	SkillAwakening = 10,
	FullScreen = 200,
	AllActionUIButtonsInActive,
	AllActionUIButtonsActive
}
