public class AchievementAllView
{
}
