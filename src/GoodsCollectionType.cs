/// <summary>
/// Collection content of the laboratory (goods gathered over time); indexes the laboratory widget arrays.
/// </summary>
public enum GoodsCollectionType
{
	Gold,
}
