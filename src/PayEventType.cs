/// <summary>
/// Two payment event kinds, where First is 0 and VIP is 1.
/// </summary>
public enum PayEventType
{
	First,
	VIP
}
