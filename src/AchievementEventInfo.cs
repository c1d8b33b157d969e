public class AchievementEventInfo
{
}
