public class AchievEventGuide
{
}
