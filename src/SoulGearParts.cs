/// <summary>
/// Weapon starts at 1, so Count equals MarkOfHeroes at 3; loops from 1 to Count include it.
/// </summary>
public enum SoulGearParts : byte
{
	Weapon = 1,
	Wing,
	MarkOfHeroes,
	/// <summary>
	/// Count shares the value 3 with MarkOfHeroes.
	/// </summary>
	Count = 3
}
