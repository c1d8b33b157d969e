/// <summary>
/// Weapon starts at 1, so Count equals Accessory at 3; loops from 1 to Count include it.
/// </summary>
public enum SoulGearParts : byte
{
	Weapon = 1,
	Wing,
	Accessory,
	/// <summary>
	/// Count shares the value 3 with Accessory.
	/// </summary>
	Count = 3
}
