/// <summary>
/// A row of the view list of the achievement reward reply; the client reads nothing of it.
/// </summary>
public class AchievementAllView
{
}
