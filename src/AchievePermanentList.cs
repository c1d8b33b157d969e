public class AchievePermanentList
{
}
