/// <summary>
/// Two shop event codes: PurchaseComplete 0, RequstUpdateShopItem 1.
/// </summary>
public enum ContentsShopEvent
{
	PurchaseComplete,
	RequstUpdateShopItem
}
