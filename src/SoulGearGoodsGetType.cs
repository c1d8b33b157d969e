/// <summary>
/// Values run 0 to 3; None is last, at 3, so a zeroed field reads SummonSoulGear.
/// </summary>
public enum SoulGearGoodsGetType
{
	SummonSoulGear,
	GradeUpSoulGear,
	Package,
	None
}
