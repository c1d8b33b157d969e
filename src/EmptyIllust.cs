/// <summary>
/// Two-value enum where Lord is 0 and Empty is 1.
/// </summary>
public enum EmptyIllust
{
	Lord,
	Empty
}
