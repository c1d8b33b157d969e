/// <summary>
/// Experience result kinds numbered from Success 0 to SpecificSpecialMob 5.
/// </summary>
public enum EXPSuccessType
{
	Success,
	Great,
	Awesome,
	EqualJob,
	SpecialMob,
	SpecificSpecialMob
}
