/// <summary>
/// Three limit kinds valued 0 to 2, and no Max sentinel member.
/// </summary>
public enum PackageShopPopupLimitType
{
	DailyLimit,
	MonthlyLimit,
	LifelyLimit
}
