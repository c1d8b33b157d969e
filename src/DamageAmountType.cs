/// <summary>
/// Byte-backed kill kinds: NormalKill 0, OverKill 1, OneKill 2.
/// </summary>
public enum DamageAmountType : byte
{
	NormalKill,
	OverKill,
	OneKill
}
