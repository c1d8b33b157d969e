/// <summary>
/// Shop tabs that a shop suggestion row can point to by its suggestion item id.
/// </summary>
public enum ShopTabType
{
	DailyCoocoo,
	Newbie,
	PayEvent,
}
