/// <summary>
/// Byte enum with Buff at 0 and Debuff at 1.
/// </summary>
public enum StatusEffectType : byte
{
	Buff,
	Debuff
}
