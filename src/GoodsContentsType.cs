/// <summary>
/// The four contents of the laboratory window.
/// </summary>
public enum GoodsContentsType
{
	Collection,
	DrawCuts,
	Receipt,
	GeneCulture,
}
