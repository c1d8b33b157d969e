public class AchieveEventSchedule
{
}
