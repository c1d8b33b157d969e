/// <summary>
/// Ten int-backed soul gear events numbered 0 to 9 in declaration order.
/// </summary>
public enum SoulGearEvent
{
	ShowHero,
	HideHero,
	SelectSoulGear,
	PutSoulGearOnServer,
	PutSoulGearOffServer,
	SuccessGradeUp,
	FailGradeUp,
	TrySummonSoulGer,
	SummonSoulGear,
	SkipTutorial
}
