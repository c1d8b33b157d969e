/// <summary>
/// The enum is byte-backed, and its four kinds are numbered 0 to 3.
/// </summary>
public enum MovingTypeStringType : byte
{
	Normal = 0,
	Damage = 1,
	WithBuff = 2,
	WithDebuff = 3
}
