public class AchievementEventReward
{
}
