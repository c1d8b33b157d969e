public class AchieveEventScheduleInfo
{
}
