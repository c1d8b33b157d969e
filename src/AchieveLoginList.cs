/// <summary>
/// One daily achievement of the daily list update (sent at login and at the daily reset); its
/// fields are those of the daily list row.
/// </summary>
public class AchieveLoginList : AchieveList
{
}
