/// <summary>
/// Bit flags of the kinds a filter hides, saved as one number per filter.
/// </summary>
[System.Flags]
public enum InventoryFilterNotShow
{
	Rock = 1,
	Scissors = 2,
	Paper = 4,
	Defense = 8,
	Offense = 16,
	Balance = 32,
	Scope = 64,
	Support = 128,
	NotRecruit = 256,
	NotEnableAwake = 512
}
