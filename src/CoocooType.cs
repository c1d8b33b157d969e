/// <summary>
/// Kinds of coocoo gifts.
/// </summary>
public enum CoocooType
{
	Event,
}
