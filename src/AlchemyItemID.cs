/// <summary>
/// Alchemy items of each equipment grade from NORMAL to LEGEND.
/// </summary>
public enum AlchemyItemID
{
	I_ALCHEMY_NORMAL,
	I_ALCHEMY_MAGIC,
	I_ALCHEMY_RARE,
	I_ALCHEMY_EPIC,
	I_ALCHEMY_LEGEND,
}
