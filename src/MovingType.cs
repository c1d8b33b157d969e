public enum MovingType : byte
{
	Land = 0,
	Plain = 1,
	Water = 2,
	Swamp = 3,
	Glacier = 4,
	Thornbush = 5,
	Lava = 6,
	Poison = 7,
	Sky = 8,
	SuddenDeath = 9,
	DeepWater = 0xA,
	/// <summary>
	/// Plain ground, the terrain no effect condition singles out.
	/// </summary>
	Normal = Land,
	/// <summary>
	/// 255 is kept apart from the terrain values, which run from 0 to 10.
	/// </summary>
	None = byte.MaxValue
}
