/// <summary>
/// Draw-cuts content of the laboratory; indexes the laboratory widget arrays.
/// </summary>
public enum GoodsDrawCutsType
{
	ManaStone,
}
