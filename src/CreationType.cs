/// <summary>
/// Byte-backed creation flag: Create is 0, Destroy is 1.
/// </summary>
public enum CreationType : byte
{
	Create,
	Destroy
}
