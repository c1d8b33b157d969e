/// <summary>
/// Monday is 0 and Sunday 6, unlike System.DayOfWeek, so direct casts shift a day.
/// </summary>
public enum DailyNameType
{
	Monday,
	TuseDay,
	Wednesday,
	Thursday,
	Friday,
	Saturday,
	Sunday
}
