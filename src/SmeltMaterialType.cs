/// <summary>
/// Byte values grouped by tens, each group five grades: 11 to 15, 21 to 25, 31 to 35 and 41 to 45;
/// None follows at 46, and 0 names nothing.
/// </summary>
public enum SmeltMaterialType : byte
{
	RowOrichalcon = 11,
	MediumOrichalcon,
	HighOrichaIcon,
	BestHighOrichalcon,
	SpecialHighOrichalcon,
	RowAdamantium = 21,
	MediumAdamantium,
	HighAdamantium,
	BestHighAdamantium,
	SpecialAdamantium,
	RowMithril = 31,
	MediumMithril,
	HighMithril,
	BestHighMithril,
	SpecialMithril,
	Low = 41,
	Medium,
	High,
	Best,
	Special,
	None
}
