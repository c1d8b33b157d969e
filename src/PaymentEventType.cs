/// <summary>
/// Two members, where FirstPayment is 0 and Accumlate is 1.
/// </summary>
public enum PaymentEventType
{
	FirstPayment,
	Accumlate
}
