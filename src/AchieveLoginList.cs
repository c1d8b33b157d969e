public class AchieveLoginList
{
}
