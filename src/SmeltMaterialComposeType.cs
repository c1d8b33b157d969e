/// <summary>
/// Values start at 1, so a zeroed field holds no named value, and None is 3 rather than 0.
/// </summary>
public enum SmeltMaterialComposeType
{
	SmeltMaterialMix = 1,
	SmeltMaterialDismantle = 2,
	None = 3
}
