/// <summary>
/// Values run 0 to 4 in declared order, so None is 0, the value of an unset field.
/// </summary>
public enum MonthlyDeliveryType
{
	None,
	Normal,
	Renew,
	Premium,
	PremiumRenew
}
