/// <summary>
/// Two values: Affect at 0 and Remove at 1.
/// </summary>
public enum StatusEffectEventType
{
	Affect,
	Remove
}
