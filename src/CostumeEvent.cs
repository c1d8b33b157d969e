/// <summary>
/// Costume list and server events, SelectCostumeListItem 0 to PurchasedCostume 4.
/// </summary>
public enum CostumeEvent
{
	SelectCostumeListItem,
	PutCostumeOnServer,
	PutCostumeOffServer,
	TryPurchasedCostume,
	PurchasedCostume
}
