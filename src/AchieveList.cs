public class AchieveList
{
}
