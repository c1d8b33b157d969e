/// <summary>
/// Whether the account is a guest one or registered with a sign-in.
/// </summary>
public enum AccountType
{
	GUEST,
	REGISTERED,
}
