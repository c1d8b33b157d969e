/// <summary>
/// Byte enum with None at 0 and InclusionAlly at 1.
/// </summary>
public enum SpawnAttackType : byte
{
	None,
	InclusionAlly
}
