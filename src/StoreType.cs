/// <summary>
/// Three store kinds: data 0, google 1, apple 2.
/// </summary>
public enum StoreType
{
	data,
	google,
	apple
}
