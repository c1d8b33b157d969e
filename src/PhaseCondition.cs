/// <summary>
/// Uses byte as its underlying type, so Over is stored as 0 and Under as 1, one byte each.
/// </summary>
public enum PhaseCondition : byte
{
	Over,
	Under
}
