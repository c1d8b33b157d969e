/// <summary>
/// Four execution kinds: Manual 0, Reserved 1, TurnOver 2, Die 3.
/// </summary>
public enum TagExecutionType
{
	Manual,
	Reserved,
	TurnOver,
	Die
}
