/// <summary>
/// Achievement tab: the first hex digit of an achievement code and the tab number sent in the
/// permanent list packet. AchieveDataManager keeps six tabs, 0 to 5; Daily has its own packet.
/// </summary>
public enum AchievementType
{
	Daily = 1,
}
